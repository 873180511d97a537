/*
 * Sends email through Azure Communication Services with the given HTML body plus a plain-text
 * version derived from it. Body first strips style, script and xml blocks and replaces structural
 * tags with placeholders; CleanAll then turns line-break and closing block tags into newlines,
 * removes the remaining tags and tidies the whitespace.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Azure;
using Azure.Communication.Email;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Aura.Util.Services.Email
{
    /// <summary>
    /// Отправщик электронной почты через сервис Azure
    /// </summary>
    public class AzureEmailSender : IEmailSender
    {
        
        /// <summary>
        /// Строка соединения к сервису
        /// </summary>
        private readonly AzureEmailSenderSettings _settings;
        
        /// <summary>
        /// Клиент сервиса Azure
        /// </summary>
        private readonly EmailClient _client;
        
        private readonly ILogger<AzureEmailSender> _logger;
        
        /// <summary>
        /// Конструктор
        /// </summary>
        public AzureEmailSender(EmailClient client, IOptions<AzureEmailSenderSettings> settings, ILogger<AzureEmailSender> logger)
        {
            _settings = settings.Value;
            _client = client;
            _logger = logger;
        }

        /// <inheritdoc />
        public async Task SendAsync(string emailTo, string title, string body)
        {
            _logger.LogTrace("Отправка email:\nTitle: {Title}\nContent: {Content}", title, body);

            // HTML <br/> tags become newlines before conversion, while the Html part carries the
            // body unchanged.
            var content = new EmailContent(title)
            {
                PlainText = Body(body.Replace("<br/>", "\n")),
                Html = body,
            };


            var message = new EmailMessage(_settings.AuthorMail, emailTo, content);
            // WaitUntil.Completed makes this await last until the service reports the send
            // operation finished, not merely accepted.
            await _client.SendAsync(WaitUntil.Completed, message);
        }

        private string? Body(string? html)
        {
            //Для преобразования текста HTML 
            html = Regex.Replace(html, "<style([\\s\\S]+?)</style>", string.Empty);
            html = Regex.Replace(html, "<script([\\s\\S]+?)</script>", string.Empty);
            html = Regex.Replace(html, "<xml([\\s\\S]+?)</xml>", string.Empty);
            // Opening and closing tags of html, head, body, div, span, img, meta and the endif
            // marker are replaced by placeholders, the captured slash telling which form to use.
            html = Regex.Replace(html, "<(\\/?)(html|head|body|div|span|img|meta|!\\[endif])[^><]*>",
                m => string.IsNullOrEmpty(m.Groups[1].Value) ? "<{SP}{XMLNS}>" : "</{SP}>");

            return CleanAll(html);
        }

        private string? CleanAll(string? html)
        {
            // Line-break and closing div or p tags turn into newlines before tags are stripped, so
            // paragraph breaks survive; the spaced "<br />" form is matched here, while "<br/>"
            // was already handled by SendAsync.
            html = html.Replace("<br />", "\n").Replace("</div>", "\n").Replace("</p>", "\n");
            html = Regex.Replace(html, "<[^>]*>", string.Empty);
            html = html.Replace("<{SP}{XMLNS}>", "    ").Replace("</{SP}>", string.Empty);
            html = Regex.Replace(html, @"[\t]", string.Empty);
            html = Regex.Replace(html, @"^(\s*?(<p><br />)?(&nbsp;)?)+", string.Empty);
            html = Regex.Replace(html, @"\t", "        ");
            html = Regex.Replace(html, @"^((&nbsp;)*?(<p><br />)?)+(\w)", @"<p>$4", RegexOptions.Singleline);
            // A newline not preceded by > or the start of the text becomes a space, e.g. "Hello<br
            // />world" turns into "Hello\nworld" and then "Hello world"; after that, runs of
            // spaces shrink to one and three or more newlines to two.
            html = Regex.Replace(html, "(?<!(>|^))\n", " ");
            html = Regex.Replace(html, @" {2,}", @" ");
            html = Regex.Replace(html, "\n{3,}", "\n\n");

            return html.Trim();
        }
        
        
    }
}

using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Extensions.Options;
using SendGrid;
using SendGrid.Helpers.Mail;

namespace Aura.Util.Services.Email
{
    /// <summary>
    /// Отправщик электронной почты через сервис SendGrid
    /// </summary>
    public class SendGridEmailSender : IEmailSender
    {
        /// <summary>
        /// Регистрационный ключ отправщика данных
        /// </summary>
        private readonly SendGridEmailSenderSettings _settings;
        /// <summary>
        /// Встроенный клиент
        /// </summary>
        private readonly ISendGridClient _client;

        /// <summary>
        /// Конструктор
        /// </summary>
        public SendGridEmailSender(ISendGridClient client, IOptions<SendGridEmailSenderSettings> settings)
        {
            _settings = settings.Value;
            _client = client;
        }

        /// <inheritdoc />
        public Task SendAsync(string emailTo, string title, string body)
        {
            // The sender address comes from configuration and is the same for every message.
            var from = new EmailAddress(_settings.AuthorMail);
            var to = new EmailAddress(emailTo);

            // Plain text is the HTML with &nbsp; as spaces, <br> as line breaks and every other
            // tag removed.
            var plainTextBody = Regex.Replace(body.Replace("&nbsp;", " ").Replace("<br>", "\n"), "<.*?>", string.Empty);

            var message = MailHelper.CreateSingleEmail(from, to, title, plainTextBody, body);

            // The response is returned as is; an error status from the service is not checked
            // here.
            return _client.SendEmailAsync(message);
        }
    }
}

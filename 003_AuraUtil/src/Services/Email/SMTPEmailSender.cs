/*
 * SMTP-backed IEmailSender that wraps an EmailSender around the injected ISmtpClient and forwards
 * each send to it.
 */
using System.Threading.Tasks;
using Microsoft.Extensions.Options;

namespace Aura.Util.Services.Email
{
    /// <summary>
    /// Отправщик электронной почты через SMTP протокол
    /// </summary>
    public sealed class SMTPEmailSender : IEmailSender
    {
        private readonly EmailSender _sender;

        public SMTPEmailSender(ISmtpClient smtp)
        {
            _sender = new EmailSender(smtp);
        }
        
        /// <inheritdoc />
        public Task SendAsync(string email, string title, string body)
        {
            // Returns the inner task directly, so exceptions from the client surface when the
            // caller awaits it.
            return _sender.SendAsync(email, title, body);
        }
  
    }
}

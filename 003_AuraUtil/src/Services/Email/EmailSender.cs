/*
 * IEmailSender that passes each message unchanged to an injected ISmtpClient.
 */
using System;
using System.Threading.Tasks;
using Aura.Util.Services.Email;

namespace Aura.Util.Services.Email
{
    public class EmailSender : IEmailSender
    {
        /// <summary>
        /// Внедренный клиент SMTP
        /// </summary>
        private readonly ISmtpClient _smtp;
        
        /// <summary>
        /// Конструктор
        /// </summary>
        public EmailSender(ISmtpClient smtp)
        {
            // A null client is rejected at construction with a NullReferenceException, so
            // SendAsync never runs against a null client.
            _smtp = smtp ?? throw new NullReferenceException("Param smtp can't be null");
        }

        /// <inheritdoc />
        public async Task SendAsync(string to, string topic, string content)
        {
            await _smtp.SendAsync(to, topic, content);
        }
    }
}

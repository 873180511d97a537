using System;
using System.Net.Mail;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;

namespace Aura.Util.Services.Email
{
    /// <summary>
    /// Обертка SMTPClient
    /// </summary>
    public interface ISmtpClient : IDisposable
    {
        /// <summary>
        /// Отправить сообщение
        /// </summary>
        Task SendAsync(string to, string topic, string content);
    }
}

/*
 * Lets SMTP mail sending be abstracted behind an interface.
 */
namespace Aura.Util.Services.Email;

using System.Net.Mail;

public interface ISmtpClient
{
    Task SendMailAsync(MailMessage message);
}

/*
 * Sends one email described by an EmailData value.
 */
namespace Aura.Util.Services.Email;

public interface IEmailSender 
{
    Task SendEmailAsync(EmailData data);
}

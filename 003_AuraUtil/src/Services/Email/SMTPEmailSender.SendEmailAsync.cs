/*
 * Builds a MailMessage from EmailData and sends it through an ISmtpClient as HTML. The settings
 * class holds the values SmtpClientWrapper reads.
 */
using System.Net.Mail;
using System.Threading.Tasks;

namespace Aura.Util.Services.Email;

public class SMTPEmailSenderSettings
{
	public string Username { get; set; } = null!;

	public string Password { get; set; } = null!;

	public string Host { get; set; } = null!;

	public int Port { get; set; }
}

public class SMTPEmailSender : IEmailSender
{
	private readonly ISmtpClient _client;

	public SMTPEmailSender(ISmtpClient client)
	{
		_client = client;
	}

	public async Task SendEmailAsync(EmailData data)
	{
		// An invalid From address throws here, before any message exists to dispose.
		var message = new MailMessage
		{
			From = new MailAddress(data.FromAddress, data.FromName),
			Subject = data.Subject,
			IsBodyHtml = true
		};
		// The finally block disposes the message whether adding the recipient or sending succeeds
		// or throws.
		try
		{
			message.To.Add(new MailAddress(data.To));
			message.Body = data.HTML;
			await _client.SendMailAsync(message);
		}
		finally
		{
			message.Dispose();
		}
	}
}

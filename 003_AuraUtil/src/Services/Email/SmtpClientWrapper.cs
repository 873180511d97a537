/*
 * Adapts System.Net.Mail.SmtpClient to ISmtpClient. It is configured once from SMTP settings with
 * explicit username and password credentials and SSL turned on.
 */
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;

namespace Aura.Util.Services.Email;

public class SmtpClientWrapper : ISmtpClient
{
	private readonly SmtpClient _client;

	public SmtpClientWrapper(SMTPEmailSenderSettings settings)
	{
		// UseDefaultCredentials is off so the NetworkCredential assigned below is used rather than
		// the process's own credentials.
		_client = new SmtpClient
		{
			UseDefaultCredentials = false
		};
		var cred = new NetworkCredential
		{
			UserName = settings.Username,
			Password = settings.Password
		};
		_client.Credentials = cred;
		_client.Host = settings.Host;
		_client.Port = settings.Port;
		_client.Timeout = 500000;
		_client.EnableSsl = true;
	}

	public async Task SendMailAsync(MailMessage message)
	{
		await _client.SendMailAsync(message);
	}
}

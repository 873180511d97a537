/*
 * Sends an HTML email through a SendGrid client and turns any non-success HTTP status into an
 * EmailSenderException. The settings class holds the API key.
 */
using Aura.Util.Exceptions;
using SendGrid;
using SendGrid.Helpers.Mail;
using System.Threading.Tasks;

namespace Aura.Util.Services.Email;

public class SendGridEmailSenderSettings
{
	public string ApiKey { get; set; } = null!;
}

public class SendGridEmailSender : IEmailSender
{
	private readonly ISendGridClient _client;

	public SendGridEmailSender(ISendGridClient client)
	{
		_client = client;
	}

	public async Task SendEmailAsync(EmailData data)
	{
		var from = new EmailAddress(data.FromAddress, data.FromName);
		var to = new EmailAddress(data.To);
		var msg = MailHelper.CreateSingleEmail(from: from, to: to, 
			subject: data.Subject, plainTextContent: default, htmlContent: data.HTML);
		var response = await _client.SendEmailAsync(msg);
		if (!response.IsSuccessStatusCode)
		{
			// The response body is read before throwing, so the service's own error text ends up
			// in the exception message.
			throw new EmailSenderException("Could not send email via SendGrid. Message: " + await response.Body.ReadAsStringAsync());
		}
	}
}

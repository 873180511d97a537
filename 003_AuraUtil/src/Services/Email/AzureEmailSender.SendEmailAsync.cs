/*
 * Sends one HTML email through an Azure Communication Services email client and waits until the
 * send operation completes. The final status and operation id are written to the console. A
 * RequestFailedException is logged there too and is not rethrown, so the caller's task still
 * completes normally. The settings class holds the connection string.
 */
using Azure;
using Azure.Communication.Email;
using System;
using System.Threading.Tasks;

namespace Aura.Util.Services.Email;

public class AzureEmailSenderSettings
{
	public string ConnectionString { get; set; } = null!;
}

public class AzureEmailSender : IEmailSender
{
	private readonly EmailClient _client;

	public AzureEmailSender(EmailClient client)
	{
		_client = client;
	}
	
	public async Task SendEmailAsync(EmailData data)
	{
		try
		{
			// WaitUntil.Completed keeps this await going until the service reports a final status,
			// so Value.Status below is available.
			EmailSendOperation emailSendOperation = await _client.SendAsync(
				Azure.WaitUntil.Completed,
				senderAddress: data.FromAddress,
				recipientAddress: data.To,
				subject: data.Subject,
				htmlContent: data.HTML);
			Console.WriteLine($"Email Sent. Status = {emailSendOperation.Value.Status}");

			/// Get the OperationId so that it can be used for tracking the message for troubleshooting
			string operationId = emailSendOperation.Id;
			Console.WriteLine($"Email operation id = {operationId}");
		}
		catch (RequestFailedException ex)
		{
			Console.WriteLine($"Email send operation failed with error code: {ex.ErrorCode}, message: {ex.Message}");
		}
	}
}

// Stand-in for Azure.Communication.Email.EmailClient (package not served): sends one HTML message
// through the e-mail endpoint named in the connection string.
using System.Net.Http.Json;

namespace Azure.Communication.Email;

public class EmailClient
{
    private readonly Uri _endpoint;
    private readonly string _accessKey;
    private readonly HttpClient _http = new();

    /// <summary>
    /// The connection string has the form "endpoint=https://host/;accesskey=KEY".
    /// </summary>
    public EmailClient(string connectionString)
    {
        var parts = connectionString.Split(';', StringSplitOptions.RemoveEmptyEntries)
            .Select(a => a.Split('=', 2))
            .ToDictionary(a => a[0].Trim().ToLowerInvariant(), a => a.Length > 1 ? a[1].Trim() : "");
        _endpoint = new Uri(parts["endpoint"]);
        _accessKey = parts.TryGetValue("accesskey", out var key) ? key : "";
    }

    /// <summary>
    /// Posts the message; a reply other than success is thrown as RequestFailedException with the
    /// service's status and body.
    /// </summary>
    public virtual async Task<EmailSendOperation> SendAsync(WaitUntil wait, string senderAddress, string recipientAddress,
        string subject, string htmlContent, string? plainTextContent = null, CancellationToken cancellationToken = default)
    {
        var message = new
        {
            senderAddress,
            recipients = new { to = new[] { new { address = recipientAddress } } },
            content = new { subject, html = htmlContent, plainText = plainTextContent }
        };
        using var request = new HttpRequestMessage(HttpMethod.Post, _endpoint.ToString().TrimEnd('/') + "/emails:send")
        {
            Content = JsonContent.Create(message)
        };
        request.Headers.Add("api-key", _accessKey);
        using var response = await _http.SendAsync(request, cancellationToken);
        var body = await response.Content.ReadAsStringAsync(cancellationToken);
        if (!response.IsSuccessStatusCode)
        {
            throw new RequestFailedException((int)response.StatusCode, body, response.StatusCode.ToString(), null);
        }

        var id = response.Headers.TryGetValues("Operation-Id", out var ids) ? ids.First() : Guid.NewGuid().ToString();
        return new EmailSendOperation(id, new EmailSendResult(wait == WaitUntil.Completed ? EmailSendStatus.Succeeded : EmailSendStatus.Running));
    }
}

/// <summary>
/// The send operation: its id and its result.
/// </summary>
public class EmailSendOperation
{
    public string Id { get; }
    public EmailSendResult Value { get; }

    public EmailSendOperation(string id, EmailSendResult value)
    {
        Id = id;
        Value = value;
    }
}

public class EmailSendResult
{
    public EmailSendStatus Status { get; }

    public EmailSendResult(EmailSendStatus status)
    {
        Status = status;
    }
}

public enum EmailSendStatus
{
    Running,
    Succeeded
}

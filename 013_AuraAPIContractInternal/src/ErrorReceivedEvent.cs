/*
 * Defines two client-scoped messages. One pairs an error's time, type and message text with the
 * client id. The other wraps a raw string with the client id.
 */
using System;

namespace Aura.API.Contract.Internal;

public class ErrorReceived
{
    public DateTime Time { get; }
    public ErrorType ErrorType { get; }
    public string Message { get; }

    public string ClientId { get;}

    public ErrorReceived(DateTime time, ErrorType errorType, string message, string clientId)
    {
        Time = time;
        ErrorType = errorType;
        Message = message;
        ClientId = clientId;
    }
}

public class RawReceived
{
    public string Raw { get; }

    public string ClientId { get; }

    public RawReceived(string raw, string clientId)
    {
        Raw = raw;
        ClientId = clientId;
    }
}

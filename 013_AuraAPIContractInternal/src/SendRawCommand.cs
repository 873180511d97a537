/*
 * Defines a raw command addressed to a client, and the answer that carries result text and a
 * success flag.
 */
using System;

namespace Aura.API.Contract.Internal;

public class SendRawCommand
{
    public string ClientId { get; }

    public string Command { get; }

    /// <summary>
    /// Not set by the constructor, so it stays Guid.Empty until assigned.
    /// </summary>
    public Guid CommandId { get; set; }

    public SendRawCommand(string clientId, string command)
    {
        ClientId = clientId;
        Command = command;
    }
}

public class RawCommandAnswer
{
    public string ClientId { get; }

    public string Result { get; }
    public bool Success { get; }

    public RawCommandAnswer(string clientId, string result, bool success)
    {
        ClientId = clientId;
        Result = result;
        Success = success;
    }
}

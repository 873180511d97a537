/*
 * Asks to stop a client's connection, stamped with a time and the client id.
 */
using System;

namespace Aura.API.Contract.Internal;

public class StopConnection
{
    public DateTime Time { get; }
    public string ClientId { get; }

    public StopConnection(DateTime time, string clientId)
    {
        Time = time;
        ClientId = clientId;
    }
}

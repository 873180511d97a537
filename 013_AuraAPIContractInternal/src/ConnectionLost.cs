/*
 * Records the time a client's connection was lost, together with that client's id.
 */
using System;

namespace Aura.API.Contract.Internal;

public class ConnectionLost
{
    public DateTime Time { get; }
    public string ClientId { get; }

    public ConnectionLost(DateTime time, string clientId)
    {
        Time = time;
        ClientId = clientId;
    }
}

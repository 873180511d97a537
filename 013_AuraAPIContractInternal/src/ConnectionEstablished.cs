/*
 * Carries when a client connected and its id; PrinterId is settable, so it can be assigned after
 * construction.
 */
using System;

namespace Aura.API.Contract.Internal;

public class ConnectionEstablished
{
    public DateTime Time { get; }
    public string ClientId { get; }
    public Guid? PrinterId { get; set; }

    public ConnectionEstablished(DateTime time, string clientId)
    {
        Time = time;
        ClientId = clientId;
    }
}

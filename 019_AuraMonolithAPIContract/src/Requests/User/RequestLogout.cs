/*
 * Empty client payload for logout, with a parameterless JSON constructor.
 */
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.User;

public class RequestLogout
{
    [JsonConstructor]
    public RequestLogout()
    {
    }
}

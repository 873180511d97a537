/*
 * Client sign-in payload; the JSON constructor requires both email and password.
 */
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.User;

public class RequestSignIn
{
    public string Email { get; }
    
    public string Password { get; }

    [JsonConstructor]
    public RequestSignIn(string email, string password)
    {
        Email = email;
        Password = password;
    }
}

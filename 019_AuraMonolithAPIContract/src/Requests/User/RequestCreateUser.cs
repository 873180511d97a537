/*
 * Client payload for a new user; the JSON constructor takes a password, an email and an optional
 * role level.
 */
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.User;

public class RequestCreateUser
{
    public string? FirstName { get; set; }
	
    public string? SecondName { get; set; }
	
    /// <summary>
    /// Password and Email are set only through the constructor.
    /// </summary>
    public string Password { get; }
	
    public string Email { get; }
	
    /// <summary>
    /// RoleLevel is both a constructor argument and settable, and it defaults to null when omitted.
    /// </summary>
    public int? RoleLevel { get; set; }

    [JsonConstructor]
    public RequestCreateUser(
        string password,
        string email,
        int? roleLevel = null)
    {
        Password = password;
        Email = email;
        RoleLevel = roleLevel;
    }
}

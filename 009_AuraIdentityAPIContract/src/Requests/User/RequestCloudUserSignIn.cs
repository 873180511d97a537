/*
 * JSON email-and-password payload, wrapped by RequestCloudUserSignInInner before dispatch; it is
 * not itself a MediatR request.
 */
using System.Text.Json.Serialization;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestCloudUserSignIn
	{
		public string Email { get; }
		public string Password { get; }

		[JsonConstructor]
		public RequestCloudUserSignIn(string email, string password)
		{
			Email = email;
			Password = password;
		}
	}
}

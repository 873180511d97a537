/*
 * JSON payload holding only the email that a forgotten-password code is requested for.
 */
using System.Text.Json.Serialization;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestCloudUserForgetPasswordCode
	{
		public string Email { get; }

		[JsonConstructor]
		public RequestCloudUserForgetPasswordCode(string email)
		{
			Email = email;
		}
	}
}

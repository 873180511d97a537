/*
 * JSON payload holding only the email that a registration code is requested for.
 */
using System.Text.Json.Serialization;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestCloudUserRegisterCode
	{
		public string Email {get;}

		[JsonConstructor]
		public RequestCloudUserRegisterCode(string email)
		{
			Email = email;
		}
	}
}

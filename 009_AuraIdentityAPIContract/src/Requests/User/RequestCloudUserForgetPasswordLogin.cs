/*
 * JSON payload combining email, received code and new password.
 * RequestCloudUserForgetPasswordLoginInner wraps it for dispatch.
 */
using System.Text.Json.Serialization;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestCloudUserForgetPasswordLogin
	{
		public string Email { get; }
		public string Code { get; }
		public string NewPassword { get; }

		[JsonConstructor]
		public RequestCloudUserForgetPasswordLogin(string email, string code, string newPassword)
		{
			Email = email;
			Code = code;
			NewPassword = newPassword;
		}
	}
}

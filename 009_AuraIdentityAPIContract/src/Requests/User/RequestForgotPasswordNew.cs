using System.Text.Json.Serialization;

namespace Aura.Identity.API.Contract.Requests.User
{
	/// <summary>
	/// Represents a request to reset password by sending a new password with code.
	/// </summary>
	/// <param name="Email">The email address of the user requesting password.</param>
	/// <param name="Code">The forgot password verification code sent to the user's email.</param>
	/// <param name="NewPassword">The new password for the user.</param>
	public class RequestForgotPasswordNew
	{
		/// <summary>
		/// This outer body is not dispatchable on its own, so it is sent through
		/// RequestForgotPasswordNewInner.
		/// </summary>
		public string Email { get; }
		public string Code { get; }
		public string NewPassword { get; }

		/// <summary>
		/// Initializes a new instance of the RequestForgotPasswordNew class.
		/// </summary>
		/// <param name="email">The email address associated with the account requesting a password reset.</param>
		/// <param name="code">The verification code required to validate the password reset request. This code is typically sent to the user's email.</param>
		/// <param name="newPassword">The new password for the account. Must comply with the system's password policy.</param>
		[JsonConstructor]
		public RequestForgotPasswordNew(string email, string code, string newPassword)
		{
			// Nothing is validated here, so the password policy has to be applied elsewhere.
			Email = email;
			Code = code;
			NewPassword = newPassword;
		}
	}
}

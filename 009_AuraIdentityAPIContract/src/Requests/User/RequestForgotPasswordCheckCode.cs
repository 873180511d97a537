using MediatR;
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Identity.API.Contract.Requests.User
{
	/// <summary>
	/// Forgot password check code.
	/// Indicates that a user requests to verify a forgot password code for a specific email. If successful, further actions (if any) proceed.
	/// </summary>
	/// <param name="Email">The email address of the user requesting to verify the forgot password code.</param>
	/// <param name="Code">The forgot password verification code sent to the user's email.</param>
	public class RequestForgotPasswordCheckCode : IRequest<BaseResponse>
	{
		/// <summary>
		/// This request names BaseResponse with no payload, so the reply only signals whether the
		/// code was accepted.
		/// </summary>
		public string Email { get; }
		public string Code { get; }

		/// <summary>
		/// Initializes a new instance of the RequestForgotPasswordCheckCode class for verifying a user's forgot password code.
		/// </summary>
		/// <param name="email">The email address of the user requesting to verify the forgot password code.</param>
		/// <param name="code">The code to be verified. Cannot be null or empty.</param>
		[JsonConstructor]
		public RequestForgotPasswordCheckCode(string email, string code)
		{
			// Neither value is checked here, so the documented rules on empty input have to be
			// enforced elsewhere.
			Email = email;
			Code = code;
		}
	}
}

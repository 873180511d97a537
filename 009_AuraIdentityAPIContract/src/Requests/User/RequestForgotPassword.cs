using MediatR;
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Identity.API.Contract.Requests.User
{
	/// <summary>
	/// Represents a request to initiate the password recovery process for a user identified by their email address.
	/// </summary>
	/// <param name="Email">The email address of the user for whom the password reset is requested. Cannot be null, empty, or consist only of whitespace.</param>
	public class RequestForgotPassword : IRequest<BaseResponse>
	{
		/// <summary>
		/// This request names BaseResponse with no payload, so the reply only signals success or
		/// failure.
		/// </summary>
		public string Email { get; }

		/// <summary>
		/// Initializes a new instance of the RequestForgotPassword class.
		/// </summary>
		/// <param name="email">The email address of the user for which a password reset is requested. Cannot be null, empty, or consist only of white-space.</param>
		[JsonConstructor]
		public RequestForgotPassword(string email)
		{
			// The constructor does not check the value, so the documented null and whitespace rule
			// has to be enforced elsewhere.
			Email = email;
		}
	}
}

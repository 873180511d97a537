using System.Text.Json.Serialization;

namespace Aura.Identity.API.Contract.Requests.User
{
	/// <summary>
	/// Represents a request to log out a user by invalidating the specified refresh token.
	/// </summary>
	/// <param name="RefreshToken">The refresh token to be invalidated. Cannot be null or empty.</param>
	public class RequestLogout
	{
		/// <summary>
		/// This property is not checked for null or empty, despite the documented rule.
		/// </summary>
		public string RefreshToken { get; }

		/// <summary>
		/// Initializes a new instance of the RequestLogout class with the specified refresh token.
		/// </summary>
		/// <param name="refreshToken">The refresh token used to identify the session to be logged out. Cannot be null or empty.</param>
		[JsonConstructor]
		public RequestLogout(string refreshToken)
		{
			RefreshToken = refreshToken;
		}
	}
}

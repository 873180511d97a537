using System.Text.Json.Serialization;

namespace Aura.Identity.API.Contract.Requests.User
{
	/// <summary>
	/// Represents a request to update the email address of the current user, identified by their JWT token.
	/// </summary>
	/// <param name="NewEmail">The new email address to set for the current user. Cannot be null or empty.</param>
	public class RequestUpdateMyEmail
	{
		public string NewEmail { get; }

		/// <summary>
		/// Initializes a new instance of the RequestUpdateMyEmail class.
		/// </summary>
		/// <param name="newEmail">The new email address to update for the current user. Cannot be null, empty, or white-space.</param>
		[JsonConstructor]
		public RequestUpdateMyEmail(string newEmail)
		{
			// The value is not checked here, so the documented null and whitespace rule has to be
			// enforced elsewhere.
			NewEmail = newEmail;
		}
	}
}

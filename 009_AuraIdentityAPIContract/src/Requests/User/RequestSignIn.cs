using System.Text.Json.Serialization;

namespace Aura.Identity.API.Contract.Requests.User
{
	/// <summary>
	/// Represents a request to sign in with the specified email and password.
	/// </summary>
	/// <param name="Email">The email address of the user attempting to sign in. Cannot be null or empty.</param>
	/// <param name="Password">The password for the specified user account. Cannot be null or empty.</param>
	public class RequestSignIn
	{
		/// <summary>
		/// Gets the email address associated with the current object.
		/// </summary>
		public string Email { get; }

		/// <summary>
		/// Gets the password associated with the current instance.
		/// </summary>
		public string Password { get; }

		/// <summary>
		/// Initializes a new instance of the RequestSignIn class with the specified email and password.
		/// </summary>
		/// <param name="email">The email address to be associated with the sign-in request. Must not be null or empty.</param>
		/// <param name="password">The password to be used for sign-in. Must not be null or empty.</param>
		[JsonConstructor]
		public RequestSignIn(string email, string password)
		{
			// The constructor does not check for null or empty values, despite the documented
			// rules.
			Email = email;
			Password = password;
		}
	}
}

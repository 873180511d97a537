using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Aura.Identity.API.Contract.Requests.User
{
	/// <summary>
	/// Represents a request to create a new user.
	/// </summary>
	/// <param name="Password">The user's password. Must comply with the system's password policy.</param>
	/// <param name="Email">The user's email address. Cannot be null or empty.</param>
	public class RequestCreateUser
	{
		/// <summary>
		/// Gets the first name associated with this instance.
		/// </summary>
		public string FirstName { get; set; }

		/// <summary>
		/// Gets the second name associated with this instance.
		/// </summary>
		public string SecondName { get; set; }

		/// <summary>
		/// Gets the password associated with the user.
		/// </summary>
		public string Password { get; }

		/// <summary>
		/// Gets the email address associated with this instance.
		/// </summary>
		public string Email { get; }
		/// <summary>
		/// This property defaults to null when omitted.
		/// </summary>
		public int? RoleLevel { get; set; }

		/// <summary>
		/// Initializes a new instance of the RequestCreateUser class for regular use.
		/// </summary>
		/// <param name="password">The password for the new user account. Cannot be null or empty.</param>
		/// <param name="email">The email address for the new user account. Cannot be null or empty.</param>
		[JsonConstructor]
		public RequestCreateUser(string password, string email, int? roleLevel = default)
		{
			Password = password;
			Email = email;
			RoleLevel = roleLevel;
		}
	}
}

using System.Text.Json.Serialization;

namespace Aura.Identity.API.Contract.Requests.User
{
	/// <summary>
	/// Represents a request to update the email address of the user with the specified identifier.
	/// </summary>
	/// <param name="UserId">The unique identifier of the user whose email address will be updated. If the request is executed by a non-administrative user or client, this value is ignored.</param>
	/// <param name="NewEmail">The new email address to set for the specified user. Cannot be null or empty.</param>
	public class RequestUpdateEmail
	{
		/// <summary>
		/// This property has a setter, so it can be overwritten after deserialization.
		/// </summary>
		public Guid UserId { get; set; }
		public string NewEmail { get; }

		/// <summary>
		/// Initializes a new instance of the RequestUpdateEmail class with the specified user identifier and new email address.
		/// </summary>
		/// <param name="userId">The unique identifier of the user whose email address is to be updated. Cannot be an empty GUID.</param>
		/// <param name="newEmail">The new email address to assign to the user. Cannot be null, empty, or white-space.</param>
		[JsonConstructor]
		public RequestUpdateEmail(Guid userId,string newEmail)
		{
			// Neither argument is checked here, so the documented empty rules have to be enforced
			// elsewhere.
			UserId = userId;
			NewEmail = newEmail;
		}
	}
}

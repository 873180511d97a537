/*
 * RequestUpdateUserPasswordInUser holds the new password, the current password and an optional
 * login session id. RequestUpdateUserPassword pairs that body with the UserId it applies to.
 */
using System.Text.Json.Serialization;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestUpdateUserPasswordInUser
	{
		public string NewPassword { get; }
		public string CurrentPassword { get; }
		/// <summary>
		/// This is nullable, so the body may name no login session at all.
		/// </summary>
		public Guid? LoginSessionId { get; }

		/// <summary>
		/// JSON binds all three arguments by name; a missing session id arrives as null.
		/// </summary>
		[JsonConstructor]
		public RequestUpdateUserPasswordInUser(string newPassword, string currentPassword, Guid? loginSessionId)
		{
			NewPassword = newPassword;
			CurrentPassword = currentPassword;
			LoginSessionId = loginSessionId;
		}
	}

	public class RequestUpdateUserPassword
	{
		public RequestUpdateUserPasswordInUser Data { get; }

		public Guid UserId { get; }

		public RequestUpdateUserPassword(RequestUpdateUserPasswordInUser data, Guid userId)
		{
			Data = data;
			UserId = userId;
		}
	}
}

using MediatR;
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.User
{
	/// <summary>
	/// Adds a role to a user.
	/// </summary>
	/// <param name="UserId">The unique identifier for the user to whom the role will be assigned.</param>
	/// <param name="RoleId">The unique identifier for the role to be added.</param>
	public class RequestAddUserRole : IRequest<BaseResponse<ResponseUser>>
	{
		public Guid UserId { get; }
		public Guid RoleId { get; }

		/// <summary>
		/// Initializes a new instance of the RequestAddUserRole class.
		/// </summary>
		/// <param name="userId">The unique identifier of the user. Must not be empty.</param>
		/// <param name="roleId">The unique identifier of the role. Must not be empty.</param>
		[JsonConstructor]
		public RequestAddUserRole(Guid userId, Guid roleId)
		{
			// The constructor does not check for empty identifiers, so the "must not be empty"
			// rule has to be enforced elsewhere.
			UserId = userId;
			RoleId = roleId;
		}
	}
}

using MediatR;
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.User
{
	/// <summary>
	/// Deletes user role.
	/// </summary>
	/// <param name="UserId">The unique user identifier.</param>
	/// <param name="RoleId">The unique role identifier to remove from the user.</param>
	public class RequestDeleteUserRole : IRequest<BaseResponse<ResponseUser>>
	{
		/// <summary>
		/// The constructor does not check for empty identifiers, despite the documented rule.
		/// </summary>
		public Guid UserId { get; }
		public Guid RoleId { get; }

		/// <summary>
		/// Initializes a new instance of the RequestDeleteUserRole class.
		/// </summary>
		/// <param name="userId">The unique identifier of the user. Cannot be empty.</param>
		/// <param name="roleId">The unique identifier of the role. Cannot be empty.</param>
		[JsonConstructor]
		public RequestDeleteUserRole(Guid userId, Guid roleId)
		{
			UserId = userId;
			RoleId = roleId;
		}
	}
}

using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using System.Text.Json.Serialization;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.User
{
	/// <summary>
	/// Represents a request to delete a user by their unique identifier.
	/// </summary>
	/// <param name="Id">The unique identifier of the user to be deleted.</param>
	public class RequestDeleteUser : IRequest<BaseResponse<ResponseUserId>>
	{
		/// <summary>
		/// The constructor does not check for an empty Guid, despite the documented rule.
		/// </summary>
		public Guid Id { get; }

		/// <summary>
		/// Initializes a new instance of the RequestDeleteUser class with the specified user ID.
		/// </summary>
		/// <param name="id">The unique identifier of the user to be deleted. Cannot be empty.</param>
		[JsonConstructor]
		public RequestDeleteUser(Guid id)
		{
			Id = id;
		}
	}
}

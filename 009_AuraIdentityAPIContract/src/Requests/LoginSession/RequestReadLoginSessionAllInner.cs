/*
 * MediatR request for the login sessions of one user, identified by UserId, answered as a
 * BaseResponse wrapping ResponseLoginSessions.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using System.Text.Json.Serialization;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.LoginSession
{
	public class RequestReadLoginSessionAllInner : IRequest<BaseResponse<ResponseLoginSessions>>
	{
		public Guid UserId { get; }

		[JsonConstructor]
		public RequestReadLoginSessionAllInner(Guid userId)
		{
			UserId = userId;
		}
	}
}

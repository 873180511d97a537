/*
 * MediatR request pairing the refresh-token logout payload with a UserId, answered by a bare
 * BaseResponse.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestLogoutInner : IRequest<BaseResponse>
	{
		public RequestLogout Outer { get; }
		public Guid UserId { get; }

		public RequestLogoutInner(RequestLogout outer, Guid userId)
		{
			Outer = outer;
			UserId = userId;
		}
	}
}

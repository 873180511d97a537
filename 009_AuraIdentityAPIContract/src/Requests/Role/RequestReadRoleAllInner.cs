/*
 * Parameterless MediatR request for roles, answered with a BaseResponse wrapping ResponseRoles.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.Role
{
	public class RequestReadRoleAllInner : IRequest<BaseResponse<ResponseRoles>>
	{
		public RequestReadRoleAllInner()
		{
		}
	}
}

/*
 * MediatR envelope that wraps a RequestCloudUserCreateUser so the sign-up payload can be
 * dispatched and answered with BaseResponse<ResponseUser>.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestCloudUserCreateUserInner : IRequest<BaseResponse<ResponseUser>>
	{
		public RequestCloudUserCreateUser RequestOuter { get; }

		public RequestCloudUserCreateUserInner(RequestCloudUserCreateUser requestOuter)
		{
			RequestOuter = requestOuter;
		}
	}
}

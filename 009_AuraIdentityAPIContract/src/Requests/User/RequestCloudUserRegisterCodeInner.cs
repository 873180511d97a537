/*
 * MediatR envelope around RequestCloudUserRegisterCode, dispatched for a bare BaseResponse with no
 * typed result.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestCloudUserRegisterCodeInner : IRequest<BaseResponse>
	{
		public RequestCloudUserRegisterCode RequestOuter { get; }

		public RequestCloudUserRegisterCodeInner(RequestCloudUserRegisterCode requestOuter)
		{
			RequestOuter = requestOuter;
		}
	}
}

/*
 * MediatR envelope around RequestCloudUserForgetPasswordCode. Its reply is a bare BaseResponse
 * with no typed payload.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestCloudUserForgetPasswordCodeInner : IRequest<BaseResponse>
	{
		public RequestCloudUserForgetPasswordCode RequestOuter { get; }

		public RequestCloudUserForgetPasswordCodeInner(RequestCloudUserForgetPasswordCode requestOuter)
		{
			RequestOuter = requestOuter;
		}
	}
}

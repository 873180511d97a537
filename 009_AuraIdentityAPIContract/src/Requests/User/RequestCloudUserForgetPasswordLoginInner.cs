/*
 * MediatR envelope for the email, code and new password payload. Its BaseResponse<ResponseToken>
 * reply carries tokens and the user record, the same reply type the sign-in requests get.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestCloudUserForgetPasswordLoginInner : IRequest<BaseResponse<ResponseToken>>
	{
		public RequestCloudUserForgetPasswordLogin RequestOuter { get; }

		public RequestCloudUserForgetPasswordLoginInner(RequestCloudUserForgetPasswordLogin requestOuter)
		{
			RequestOuter = requestOuter;
		}
	}
}

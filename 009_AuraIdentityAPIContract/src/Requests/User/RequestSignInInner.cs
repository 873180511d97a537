/*
 * MediatR envelope pairing the sign-in payload with a DeviceIP string, answered with
 * BaseResponse<ResponseToken>.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestSignInInner : IRequest<BaseResponse<ResponseToken>>
	{
		public RequestSignIn RequestOuter { get; }
		/// <summary>
		/// The constructor does not set this, so it stays null until assigned.
		/// </summary>
		public string DeviceIP { get; set; }

		public RequestSignInInner(RequestSignIn requestOuter)
		{
			RequestOuter = requestOuter;
		}
	}
}

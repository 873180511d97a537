/*
 * MediatR envelope pairing the password reset payload with a DeviceIP string, answered with
 * BaseResponse<ResponseToken>.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestForgotPasswordNewInner : IRequest<BaseResponse<ResponseToken>>
	{
		public RequestForgotPasswordNew Outer { get; }
		/// <summary>
		/// The constructor does not set this, so it stays null until assigned.
		/// </summary>
		public string DeviceIP { get; set; }

		public RequestForgotPasswordNewInner(RequestForgotPasswordNew outer)
		{
			Outer = outer;
		}
	}
}

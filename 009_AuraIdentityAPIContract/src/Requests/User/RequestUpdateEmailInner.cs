/*
 * MediatR envelope pairing an ActionCaller with the email update payload, answered with
 * BaseResponse<ResponseUser>. Both values are get-only and fixed at construction.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestUpdateEmailInner : IRequest<BaseResponse<ResponseUser>>
	{
		public ActionCaller ActionCaller { get; }
		public RequestUpdateEmail Outer { get; }

		public RequestUpdateEmailInner(ActionCaller actionCaller, RequestUpdateEmail outer)
		{
			ActionCaller = actionCaller;
			Outer = outer;
		}
	}
}

/*
 * MediatR envelope pairing an ActionCaller with the password update, which itself holds the body
 * and the target UserId. It is answered with BaseResponse<ResponseUser>.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.User;

public class RequestUpdateUserPasswordInner : IRequest<BaseResponse<ResponseUser>>
{
	public ActionCaller ActionCaller { get; }

	public RequestUpdateUserPassword Outer { get; }

	public RequestUpdateUserPasswordInner(ActionCaller actionCaller, RequestUpdateUserPassword outer)
	{
		this.ActionCaller = actionCaller;
		this.Outer = outer;
	}
}

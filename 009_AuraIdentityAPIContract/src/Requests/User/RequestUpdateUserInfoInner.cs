/*
 * MediatR request pairing a non-null UserId with the user info payload, answered with
 * BaseResponse<ResponseUser>. The payload's own nullable UserId is a separate value.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.User;

public class RequestUpdateUserInfoInner : IRequest<BaseResponse<ResponseUser>>
{
	public Guid UserId { get; }

	public RequestUpdateUserInfo Outer { get; }

	public RequestUpdateUserInfoInner(Guid userId, RequestUpdateUserInfo outer)
	{
		this.UserId = userId;
		this.Outer = outer;
	}
}

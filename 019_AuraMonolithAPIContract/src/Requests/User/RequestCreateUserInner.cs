/*
 * MediatR request that wraps the RequestCreateUser payload under RequestOuter, answered with a
 * ResponseUser from the identity contract.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.User;

public class RequestCreateUserInner : IRequest<BaseResponse<ResponseUser>>
{
    public RequestCreateUser RequestOuter { get; }
    
    public RequestCreateUserInner(RequestCreateUser requestOuter)
    {
        RequestOuter = requestOuter;
    }
}

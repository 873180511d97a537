/*
 * MediatR request that wraps the empty logout payload and is answered with a plain BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.User;

public class RequestLogoutInner : IRequest<BaseResponse>
{
    public RequestLogout Outer { get; }
    
    public RequestLogoutInner(RequestLogout outer)
    {
        Outer = outer;
    }
}

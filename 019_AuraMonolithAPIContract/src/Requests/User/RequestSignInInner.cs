/*
 * MediatR request that wraps the sign-in payload, answered with a ResponseToken.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.User;

public class RequestSignInInner : IRequest<BaseResponse<ResponseToken>>
{
    public RequestSignIn RequestOuter { get; }
    
    /// <summary>
    /// The constructor does not set this, so assign it before sending or it stays null.
    /// </summary>
    public string DeviceIP { get; set; }

    public RequestSignInInner(RequestSignIn requestOuter)
    {
        RequestOuter = requestOuter;
    }
}

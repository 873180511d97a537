/*
 * MediatR request for signing in through a Google identity, answered with a ResponseToken; all
 * three strings are fixed by the JSON constructor.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.User;

public class RequestGoogleThirdLogin : IRequest<BaseResponse<ResponseToken>>
{
    public string GoogleUserId { get; }

    public string GoogleEmail { get; }
    
    public string Token { get; }

    /// <summary>
    /// Parameters run token, email, then user id, which differs from the property order; JSON binds
    /// them by name, but positional callers must follow this order.
    /// </summary>
    [JsonConstructor]
    public RequestGoogleThirdLogin(
        string token,
        string googleEmail,
        string googleUserId)
    {
        Token = token;
        GoogleUserId = googleUserId;
        GoogleEmail = googleEmail;
    }
}

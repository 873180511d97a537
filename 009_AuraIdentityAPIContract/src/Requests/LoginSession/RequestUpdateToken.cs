/*
 * MediatR request pairing a user id with the refresh token the caller currently holds. It is
 * answered by a BaseResponse wrapping ResponseUpdateToken, which holds the tokens, their expiry
 * times, the session id and the company id.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;
using System.Text.Json.Serialization;

namespace Aura.Identity.API.Contract.Requests.LoginSession
{
    public class RequestUpdateToken : IRequest<BaseResponse<ResponseUpdateToken>>
    {
        public Guid UserId { get; }
		public string CurrentRefreshToken { get; }

        [JsonConstructor]
        public RequestUpdateToken(Guid userId, string currentRefreshToken)
        {
            UserId = userId;
            CurrentRefreshToken = currentRefreshToken;
        }
    }
}

/*
 * MediatR request for one user's statistics by UserId, answered with a ResponseUserStat; the batch
 * form takes a sequence of ids instead.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.UserStat;

public class RequestReadUserStatByUserId : IRequest<BaseResponse<ResponseUserStat>>
{
    public Guid UserId { get; }
    
    public RequestReadUserStatByUserId(Guid userId)
    {
        UserId = userId;
    }
}

/*
 * MediatR request for the statistics of several users, answered with ResponseUserStats; the
 * constructor stores the id sequence reference as given.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.UserStat;

public class RequestReadUserStatByUserIds : IRequest<BaseResponse<ResponseUserStats>>
{
    public IEnumerable<Guid> Ids { get; }
    
    public RequestReadUserStatByUserIds(IEnumerable<Guid> ids)
    {
        Ids = ids;
    }
}

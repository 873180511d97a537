/*
 * MediatR request that pairs the client's paging options with an optional GroupId, answered with a
 * ResponseSources list; GroupId may be null.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Source;

public class RequestReadMoreSourcesByGroupId 
    : IRequest<BaseResponse<ResponseSources>>
{
    public RequestReadMoreSources Outer { get; }
    
    public Guid? GroupId { get; }

    public RequestReadMoreSourcesByGroupId(
        RequestReadMoreSources outer, 
        Guid? groupId)
    {
        Outer = outer;
        GroupId = groupId;
    }
}

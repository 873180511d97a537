/*
 * MediatR request that edits a source group by Id, answered with a ResponseSourceGroup; Name and
 * Description are optional and set after construction, so either may be null.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.SourceGroup;

public class RequestUpdateSourceGroup : IRequest<BaseResponse<ResponseSourceGroup>>
{
    public Guid Id { get; }
	
    public string? Name { get; set; }
	
    public string? Description { get; set; }

    public RequestUpdateSourceGroup(Guid id)
    {
        Id = id;
    }
}

/*
 * MediatR request to delete one source group by Id, answered with a ResponseSourceGroup; the JSON
 * constructor fills Id.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.SourceGroup;

public class RequestDeleteSourceGroup : IRequest<BaseResponse<ResponseSourceGroup>>
{
    public Guid Id { get; }

    [JsonConstructor]
    public RequestDeleteSourceGroup(Guid id)
    {
        Id = id;
    }
}

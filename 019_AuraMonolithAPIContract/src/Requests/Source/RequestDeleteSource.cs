/*
 * MediatR request to delete one source by Id, answered with a ResponseSource; the JSON constructor
 * fills Id from the body.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Source;

public class RequestDeleteSource : IRequest<BaseResponse<ResponseSource>>
{
    public Guid Id { get; }

    [JsonConstructor]
    public RequestDeleteSource(Guid id)
    {
        Id = id;
    }
}

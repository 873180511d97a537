/*
 * Deserializable body holding one source id; it does not implement IRequest, so
 * RequestReadByIdSourceInner wraps it before dispatch.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Job
{
    public class RequestReadByIdSource
    {
        public Guid SourceId { get; }

        [JsonConstructor]
        public RequestReadByIdSource(Guid sourceId)
        {
            SourceId = sourceId;
        }
    }
}

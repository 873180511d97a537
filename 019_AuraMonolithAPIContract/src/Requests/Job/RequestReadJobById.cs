/*
 * Deserializable body holding one job Id; RequestReadJobByIdInner wraps it for dispatch, since
 * this class does not implement IRequest.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Job
{
    public class RequestReadJobById
    {
        public Guid Id { get; }

        [JsonConstructor]
        public RequestReadJobById(Guid id)
        {
            Id = id;
        }
    }
}

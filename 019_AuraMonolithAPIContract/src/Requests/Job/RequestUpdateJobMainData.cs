/*
 * MediatR request holding a job Id and a PrinterId, both get-only and set through the JSON
 * constructor; its handler answers with BaseResponse<ResponseJob>.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Job
{
    public class RequestUpdateJobMainData: IRequest<BaseResponse<ResponseJob>>
    {
        public Guid Id { get; }
        public Guid PrinterId { get; }

        [JsonConstructor]
        public RequestUpdateJobMainData(Guid id, Guid printerId)
        {
            Id = id;
            PrinterId = printerId;
        }
    }
}

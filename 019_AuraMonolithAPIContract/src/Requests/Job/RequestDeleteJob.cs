/*
 * MediatR request naming one job by Id for deletion; its handler answers with
 * BaseResponse<ResponseJob>, and System.Text.Json builds it through the marked constructor.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Job
{
    public class RequestDeleteJob: IRequest<BaseResponse<ResponseJob>>
    {
        public Guid Id { get; }

        [JsonConstructor]
        public RequestDeleteJob(Guid id)
        {
            Id = id;
        }
    }
}

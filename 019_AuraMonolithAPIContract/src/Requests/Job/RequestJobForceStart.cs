/*
 * MediatR request naming one job by Id; its handler returns a plain BaseResponse with no payload.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Job
{
    public class RequestJobForceStart : IRequest<BaseResponse>
    {
        public Guid Id { get; }

        public RequestJobForceStart(Guid id)
        {
            Id = id;
        }
    }
}

/*
 * MediatR request carrying a job id and an integer Count, answered with
 * BaseResponse<ResponseJobs>; no range is checked here, so a zero or negative Count reaches the
 * handler unchanged.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Job
{
    public class RequestReadAdjacentJobs: IRequest<BaseResponse<ResponseJobs>>
    {
        public Guid JobId { get; }
        public int Count { get; }

        public RequestReadAdjacentJobs(Guid jobId, int count)
        {
            JobId = jobId;
            Count = count;
        }
    }
}

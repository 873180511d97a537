/*
 * MediatR request carrying a job id and an integer NewOrder, answered with
 * BaseResponse<ResponseJob>; no range is checked here, so any int reaches the handler.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Job
{
    public class RequestUpdateJobOrder : IRequest<BaseResponse<ResponseJob>>
    {
        public Guid JobId { get; set; }
        public int NewOrder { get; set; }

        public RequestUpdateJobOrder(Guid jobId, int newOrder)
        {
            JobId = jobId;
            NewOrder = newOrder;
        }
    }
}

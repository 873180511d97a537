/*
 * Changes a job's order by sending the job id and the new order value to the job service. The job
 * it returns is mapped into a ResponseJob.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Job;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Services.Entities;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Job
{
    public class HandlerUpdateJobOrder
        : IRequestHandler<RequestUpdateJobOrder, BaseResponse<ResponseJob>>
    {
        private readonly IJobMapper _jobMapper;
        private readonly IJobServiceM _jobService;

        public HandlerUpdateJobOrder(
            IJobMapper jobMapper,
            IJobServiceM jobService)
        {
            _jobMapper = jobMapper;
            _jobService = jobService;
        }

        public async Task<BaseResponse<ResponseJob>> Handle(
            RequestUpdateJobOrder request,
            CancellationToken cancellationToken)
        {
            var job = await _jobService.UpdateOrderAsync(
                request.JobId,
                request.NewOrder);

            // Mapping is deferred in a lambda, so Payload is only touched if DBRequestWorker.GR
            // calls it.
            return DBRequestWorker.GR(
                job,
                () => _jobMapper.Map(job.Payload!));
        }
    }
}

/*
 * Updates a job's main data by passing the job id and a printer id to the job service, then maps
 * the updated job into a ResponseJob. The service performs the update; this handler only adapts
 * its result.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Job;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Services.Entities;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Job
{
    public class HandlerUpdateJobMainData
        : IRequestHandler<RequestUpdateJobMainData, BaseResponse<ResponseJob>>
    {
        private readonly IJobMapper _jobMapper;
        private readonly IJobServiceM _jobService;

        public HandlerUpdateJobMainData(
            IJobMapper jobMapper,
            IJobServiceM jobService)
        {
            _jobMapper = jobMapper;
            _jobService = jobService;
        }

        public async Task<BaseResponse<ResponseJob>> Handle(
            RequestUpdateJobMainData request,
            CancellationToken cancellationToken)
        {
            var updated = await _jobService.UpdateMainDataAsync(request.Id, request.PrinterId);

            // The lambda keeps Payload from being dereferenced unless DBRequestWorker.GR invokes
            // it.
            return DBRequestWorker.GR(
                updated,
                () => _jobMapper.Map(updated.Payload!));
        }
    }
}

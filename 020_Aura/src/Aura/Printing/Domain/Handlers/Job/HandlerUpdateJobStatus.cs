/*
 * Changes a job's state through the job service and returns the updated job mapped into a
 * ResponseJob.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Job;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services.Entities;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Job
{
    public class HandlerUpdateJobStatus
        : IRequestHandler<RequestChangeJobState, BaseResponse<ResponseJob>>
    {
        private readonly IJobMapper _jobMapper;
        private readonly IJobServiceM _jobService;
        private readonly ISourceRepository _sourceRepository;
        private readonly ISourceServiceM _sourceService;

        public HandlerUpdateJobStatus(
            IJobMapper jobMapper,
            IJobServiceM jobService,
            ISourceRepository sourceRepository,
            ISourceServiceM sourceService)
        {
            _jobMapper = jobMapper;
            _jobService = jobService;
            _sourceRepository = sourceRepository;
            _sourceService = sourceService;
        }

        public async Task<BaseResponse<ResponseJob>> Handle(
            RequestChangeJobState request,
            CancellationToken cancellationToken)
        {
            var job = await _jobService.UpdateJobStateAsync(
                request.JobId,
                request.JobState);

            // A failed update or a missing job returns an unsuccessful response with a null
            // payload right away. This means the mapping below only runs on a job that exists.
            if (!job.IsOk() || job.Payload == null)
            {
                return new BaseResponse<ResponseJob>(false, null!);
            }

            // At this point the result is OK with a non-null payload, so the null-forgiving
            // operator holds.
            return DBRequestWorker.GR(
                job,
                () => _jobMapper.Map(job.Payload!));
        }
    }
}

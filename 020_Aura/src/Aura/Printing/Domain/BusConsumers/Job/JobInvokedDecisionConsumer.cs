/*
 * Acts on the decision reported for an invoked job. It loads the job, ignores it unless it exists
 * and belongs to the reporting printer, and then either starts the job from its source on success
 * or deletes it on failure.
 */
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util;
using MassTransit;

using System;

namespace Aura.Printing.Domain.BusConsumers.Job
{
    public class JobInvokedDecisionConsumer(IJobRepository jobRepository, IJobServiceM jobService, ICancellationService cancellationService) : IConsumer<JobInvokedDecision>
    {
        private readonly IJobRepository _jobRepository = jobRepository;
        private readonly IJobServiceM _jobService = jobService;
        private readonly ICancellationService _cancellationService = cancellationService;
        /// <summary>
        /// Passed as the final argument of ReadAsync. The success branch below reads the job's
        /// Source, so that data must come back with the job.
        /// </summary>
        private const bool DEEP = true;

        public async Task Consume(ConsumeContext<JobInvokedDecision> context)
        {
            var getJob = await _jobRepository.ReadAsync(context.Message.JobId, _cancellationService.CancellationToken, DEEP);
            // A failed read, a missing job or a printer mismatch ends the handler quietly, so a
            // decision from the wrong printer changes nothing.
            if (!getJob.IsOk() || getJob.Payload == null || getJob.Payload.PrinterId != context.Message.PrinterId)
                return;

            switch (context.Message.Result)
            {
                case JobInvokeResult.Success:
                    // Without a source there is nothing to start from, so the success is dropped.
                    if (getJob.Payload.Source == null)
                        return;
                    await _jobService.StartAsync(getJob.Payload, getJob.Payload.Source, getJob.Payload.Source.CodePath);
                    break;
                case JobInvokeResult.Fail:
                    await _jobService.DeleteAsync(getJob.Payload);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}

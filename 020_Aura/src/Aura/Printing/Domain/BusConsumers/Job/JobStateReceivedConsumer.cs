/*
 * Routes each job state change reported by a printer to the job service. The JobState in a
 * JobStateReceived message selects one protected virtual handler, which passes on the printer id,
 * the job id and, where needed, the file name and the plastic and fiber consumption lists. A
 * message without a printer id is declined with ToDeclineException, and an unlisted state throws
 * ArgumentOutOfRangeException. Because the handlers are virtual, a subclass can override any
 * single transition.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util.Exceptions;
using MassTransit;

using System.Collections.Generic;
using System.Threading.Tasks;
using System;

namespace Aura.Printing.Domain.BusConsumers.Job
{
    public class JobStateReceivedConsumer(IJobServiceM jobService) : IConsumer<JobStateReceived>
    {
        private readonly IJobServiceM _jobService = jobService;

        /// <summary>
        /// The printer id check runs before the switch, so no handler receives a null printer id.
        /// </summary>
        public virtual async Task Consume(ConsumeContext<JobStateReceived> context)
        {
            if (!context.Message.PrinterId.HasValue)
                throw new ToDeclineException();

            switch (context.Message.JobState)
            {
                case JobState.Started:
                    await OnStartJobAsync(context.Message.Filename, context.Message.PrinterId.Value, context.Message.JobId);
                    break;
                case JobState.Paused:
                    await OnPauseJobAsync(context.Message.JobId, context.Message.PrinterId.Value);
                    break;
                case JobState.Cancelled:
                    await OnCancelJobAsync(context.Message.JobId, context.Message.PrinterId.Value, context.Message.Filename, context.Message.PlasticMConsumptions, context.Message.FiberMConsumptions);
                    break;
                case JobState.Resumed:
                    await OnResumeJobAsync(context.Message.JobId, context.Message.PrinterId.Value);
                    break;
                case JobState.Finished:
                    await OnFinishJobAsync(context.Message.JobId, context.Message.PrinterId.Value, context.Message.Filename, context.Message.PlasticMConsumptions, context.Message.FiberMConsumptions);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        protected virtual async Task OnStartJobAsync(string filename, Guid printerId, Guid jobId)
        {
            // A null file name takes the remote path and updates the existing job id to Started.
            // Otherwise a local job is created from the printer id, job id and file name. Both
            // paths stamp DateTime.UtcNow at handling time, not the time the printer reported.
            if (filename == null)
            {
                var remote = new UpdateJobStartData(jobId, JobState.Started, 0, DateTime.UtcNow);
                await _jobService.UpdateRemoteJobStartAsync(remote);
            }
            else
            {
                var local = new CreateLocalJobData(printerId, jobId, filename, JobState.Started, 0, DateTime.UtcNow);
                await _jobService.CreateLocalJobAsync(local);
            }
        }
        protected virtual async Task OnPauseJobAsync(Guid jobId, Guid printerId)
        {
            await _jobService.PauseJobAsync(jobId, printerId);
        }
        /// <summary>
        /// Cancel and finish both forward the file name and both consumption lists unchanged, so
        /// any treatment of null or empty lists happens in the job service.
        /// </summary>
        protected virtual async Task OnCancelJobAsync(Guid jobId, Guid printerId, string filename, List<double> plasticMConsumptions, List<double> fiberMConsumptions)
        {
            await _jobService.CancelJobAsync(jobId, printerId, filename, plasticMConsumptions, fiberMConsumptions);
        }
        protected virtual async Task OnResumeJobAsync(Guid jobId, Guid printerId)
        {
            await _jobService.ResumeJobAsync(jobId, printerId);
        }
        protected virtual async Task OnFinishJobAsync(Guid jobId, Guid printerId, string filename, List<double> plasticMConsumptions, List<double> fiberMConsumptions)
        {
            await _jobService.FinishJobAsync(jobId, printerId, filename, plasticMConsumptions, fiberMConsumptions);
        }

        /// <summary>
        /// Exposes the protected handler names as strings; nameof keeps them in step with the
        /// method names if those are renamed.
        /// </summary>
        public static class PrivateNames
        {
            public static string OnStartJobAsync => nameof(OnStartJobAsync);
            public static string OnResumeJobAsync => nameof(OnResumeJobAsync);
            public static string OnPauseJobAsync => nameof(OnPauseJobAsync);
            public static string OnCancelJobAsync => nameof(OnCancelJobAsync);
            public static string OnFinishJobAsync => nameof(OnFinishJobAsync);
        }
    }
}

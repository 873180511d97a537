/*
 * Forwards print progress from a JobProgressReceived message to the job service's
 * UpdateProgressAsync, keyed by printer id and job id. Messages without a printer id are declined
 * by throwing ToDeclineException.
 */
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util.Exceptions;
using MassTransit;

namespace Aura.Printing.Domain.BusConsumers.Job
{
    public class JobProgressReceivedConsumer(IJobServiceM jobService) : IConsumer<JobProgressReceived>
    {
        private readonly IJobServiceM _jobService = jobService;

        public async Task Consume(ConsumeContext<JobProgressReceived> context)
        {
            if (!context.Message.PrinterId.HasValue)
                throw new ToDeclineException();

            await _jobService.UpdateProgressAsync(context.Message.PrinterId.Value, context.Message.Progress, context.Message.JobId);
        }
    }
}

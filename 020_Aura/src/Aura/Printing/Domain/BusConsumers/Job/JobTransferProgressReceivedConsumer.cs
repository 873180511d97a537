/*
 * Forwards file transfer progress from a JobTransferProgressReceived message to the job service's
 * UpdateStartProgressAsync, with the printer id, progress and job id. A message without a printer
 * id is declined by throwing ToDeclineException.
 */
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util.Exceptions;
using MassTransit;

namespace Aura.Printing.Domain.BusConsumers.Job
{
    public class JobTransferProgressReceivedConsumer(IJobServiceM jobService) : IConsumer<JobTransferProgressReceived>
    {
        private readonly IJobServiceM _jobService = jobService;

        public async Task Consume(ConsumeContext<JobTransferProgressReceived> context)
        {
            if (!context.Message.PrinterId.HasValue)
                throw new ToDeclineException();

            await _jobService.UpdateStartProgressAsync(context.Message.PrinterId.Value, context.Message.Progress, context.Message.JobId);
        }
    }
}

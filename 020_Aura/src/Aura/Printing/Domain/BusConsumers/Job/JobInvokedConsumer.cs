/*
 * Passes the job id of each JobInvoked message to the job service's UpdateJobInvokedAsync, with no
 * checks on the message itself.
 */
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.Services.Entities;
using MassTransit;

namespace Aura.Printing.Domain.BusConsumers.Job
{
    public class JobInvokedConsumer(IJobServiceM jobService) : IConsumer<JobInvoked>
    {
        private readonly IJobServiceM _jobService = jobService;

        public async Task Consume(ConsumeContext<JobInvoked> context)
        {
            await _jobService.UpdateJobInvokedAsync(context.Message.JobId);
        }
    }
}

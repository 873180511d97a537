/*
 * On JobStarted, passes the printer id and a false flag to the job service's UpdateJobInvoked. A
 * message without a printer id is declined by throwing ToDeclineException.
 */
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util.Exceptions;
using MassTransit;

namespace Aura.Printing.Domain.BusConsumers.Job
{
    public class JobStartedConsumer(IJobServiceM jobService) : IConsumer<JobStarted>
    {
        private readonly IJobServiceM _jobService = jobService;

        public async Task Consume(ConsumeContext<JobStarted> context)
        {
            if (!context.Message.PrinterId.HasValue)
                throw new ToDeclineException();

            _jobService.UpdateJobInvoked(context.Message.PrinterId.Value, false);
        }
    }
}

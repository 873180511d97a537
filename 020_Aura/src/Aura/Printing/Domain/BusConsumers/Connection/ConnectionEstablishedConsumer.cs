/*
 * Handles a ConnectionEstablished message by asking the printer service to sync the printer named
 * in it. A message without a printer id is declined by throwing ToDeclineException.
 */
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util.Exceptions;
using MassTransit;

namespace Aura.Printing.Domain.BusConsumers.Connection
{
    public class ConnectionEstablishedConsumer(IPrinterServiceM printerService) : IConsumer<ConnectionEstablished>
    {
        private readonly IPrinterServiceM _printerService = printerService;

        public async Task Consume(ConsumeContext<ConnectionEstablished> context)
        {
            if (!context.Message.PrinterId.HasValue)
                throw new ToDeclineException();

            await _printerService.SyncPrinterAsync(context.Message.PrinterId.Value);
        }
    }
}

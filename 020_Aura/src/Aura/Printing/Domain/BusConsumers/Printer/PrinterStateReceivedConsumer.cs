/*
 * Updates a printer's status from a PrinterStateReceived message through the printer service's
 * UpdateStatusAsync, using the printer id and the reported state. A message without a printer id
 * is declined by throwing ToDeclineException.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util.Exceptions;
using MassTransit;

namespace Aura.Printing.Domain.BusConsumers.Printer
{
    public class PrinterStateReceivedConsumer(IPrinterServiceM printerService) : IConsumer<PrinterStateReceived>
    {
        private readonly IPrinterServiceM _printerService = printerService;

        public async Task Consume(ConsumeContext<PrinterStateReceived> context)
        {
            if (!context.Message.PrinterId.HasValue)
                throw new ToDeclineException();

    await _printerService.UpdateStatusAsync(context.Message.PrinterId.Value, context.Message.PrinterState);
        }
    }
}

/*
 * Hands the whole PrinterErrorDataResponse message, together with its printer id, to the printer
 * service's UpdateErrorsAsync, with no check or transformation here.
 */
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.Services.Entities;
using MassTransit;

namespace Aura.Printing.Domain.BusConsumers.Printer
{
    
    public class PrinterErrorDataConsumer(IPrinterServiceM printerService) : IConsumer<PrinterErrorDataResponse>
    {
        private readonly IPrinterServiceM _printerService = printerService;

        public async Task Consume(ConsumeContext<PrinterErrorDataResponse> context)
        {
            await _printerService.UpdateErrorsAsync(context.Message.PrinterId, context.Message);
        }
    }
}

/*
 * Passes the company id and error collection from a PrinterErrorsAnswer message to the printer
 * service's ErrorsReceived, so these errors are handled per company rather than per printer.
 */
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.Services.Entities;
using MassTransit;

namespace Aura.Printing.Domain.BusConsumers.Printer
{
    public class PrinterErrorsConsumer(IPrinterServiceM printerService) : IConsumer<PrinterErrorsAnswer>
    {
        private readonly IPrinterServiceM _printerService = printerService;

        public async Task Consume(ConsumeContext<PrinterErrorsAnswer> context)
        {
            var data = context.Message;
            await _printerService.ErrorsReceived(data.CompanyId, data.Errors);
        }
    }
}

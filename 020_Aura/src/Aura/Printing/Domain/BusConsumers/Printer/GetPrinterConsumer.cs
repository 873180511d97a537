/*
 * Replies to a GetPrinter request with the printer's id, company id and user id, read through the
 * printer service. If the read fails or finds nothing, an answer with default fields is still sent
 * back.
 */
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.Services.Entities;
using MassTransit;

namespace Aura.Printing.Domain.BusConsumers.Printer
{
    public class GetPrinterConsumer(IPrinterServiceM printerService) : IConsumer<GetPrinter>
    {
        private readonly IPrinterServiceM _printerService = printerService;

        public async Task Consume(ConsumeContext<GetPrinter> context)
        {
            var answer = new PrinterAnswer();

            var result = await _printerService.ReadByIdAsync(context.Message.PrinterId);
            if (result.IsOk() && result.Payload != null)
            {
                answer.Id = result.Payload.Id;
                answer.CompanyId = result.Payload.CompanyId;
                answer.UserId = result.Payload.UserId;
            }

            await context.RespondAsync(answer);
        }
    }
}

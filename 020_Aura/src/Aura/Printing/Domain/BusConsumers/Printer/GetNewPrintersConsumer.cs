/*
 * Answers a GetNewPrinters request. The caller's Exists value goes to the printer service's
 * GetNewOldAsync, which returns new printers and removed entries. New printers are copied field by
 * field into PrinterAnswer items, removed entries are passed through as they are, and the
 * NewPrintersAnswer is sent back as the response.
 */
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.Services.Entities;
using MassTransit;

namespace Aura.Printing.Domain.BusConsumers.Printer
{
    public class GetNewPrintersConsumer(IPrinterServiceM printerService) : IConsumer<GetNewPrinters>
    {
        private readonly IPrinterServiceM _printerService = printerService;

        public async Task Consume(ConsumeContext<GetNewPrinters> context)
        {
            (var printers, var removed) = await _printerService.GetNewOldAsync(context.Message.Exists);

            var answer = new NewPrintersAnswer();
            // New is assigned only when the list is non-empty; otherwise it keeps whatever default
            // NewPrintersAnswer gives it, and Old below follows the same rule.
            if (printers.Any())
            {
                answer.New = printers.Select(a => new PrinterAnswer
                {
                    Id = a.Id,
                    CompanyId = a.CompanyId,
                    UserId = a.UserId,
                    PrinterModelId = a.PrinterModelId,
                    Name = a.Name,
                    SerialNumber = a.SerialNumber,
                    HardwareVersion = a.HardwareVersion,
                    FirmwareVersion = a.FirmwareVersion,
                    FirmwareType = a.FirmwareType,
                    CreationDate = a.CreationDate
                }).ToArray();
            }

            if (removed.Any())
                answer.Old = removed.ToArray();

            await context.RespondAsync(answer);
        }
    }
}

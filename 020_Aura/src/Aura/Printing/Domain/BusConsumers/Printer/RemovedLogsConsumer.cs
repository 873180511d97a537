/*
 * Clears a printer's LogsReady flag when a RemovedLogs message arrives, mirroring the GotLogs
 * handler. The printer is read through the repository with the last ReadByIdAsync argument false,
 * the flag is set to false, and the entity is saved through the printer service. A failed read or
 * a missing printer leaves everything unchanged.
 */
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util;
using MassTransit;

using System.Threading;

namespace Aura.Printing.Domain.BusConsumers.Printer
{
    public class RemovedLogsConsumer(IPrinterRepository printerRepository, IPrinterServiceM printerService, ICancellationService cancellationService) : IConsumer<RemovedLogs>
    {
        private readonly IPrinterRepository _printerRepository = printerRepository;
        private readonly IPrinterServiceM _printerService = printerService;
        private readonly ICancellationService _cancellationService = cancellationService;
        private CancellationToken _cancellationToken => _cancellationService.CancellationToken;

        public async Task Consume(ConsumeContext<RemovedLogs> context)
        {
            var printerId = context.Message.PrinterId;
            var resInner = await _printerRepository.ReadByIdAsync(printerId, _cancellationToken, false);
            if (resInner.IsOk() && resInner.Payload != null)
            {
                // Only this flag changes; the rest of the entity is saved just as it was read.
                resInner.Payload.LogsReady = false;
                await _printerService.UpdateAsync(resInner.Payload);
            }
        }
    }
}

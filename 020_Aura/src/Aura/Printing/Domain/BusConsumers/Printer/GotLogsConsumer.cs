/*
 * Marks a printer's logs as ready when a GotLogs message arrives. The printer is read through the
 * repository, LogsReady is set to true, and the change is saved through the printer service. A
 * failed read or a missing printer is ignored.
 */
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util;
using MassTransit;

using System.Threading;

namespace Aura.Printing.Domain.BusConsumers.Printer
{
    public class GotLogsConsumer(IPrinterRepository printerRepository, IPrinterServiceM printerService, ICancellationService cancellationService) : IConsumer<GotLogs>
    {
        private readonly IPrinterRepository _printerRepository = printerRepository;
        private readonly IPrinterServiceM _printerService = printerService;
        private readonly ICancellationService _cancellationService = cancellationService;
        /// <summary>
        /// Read on each use, so the token is whatever the cancellation service holds at call time.
        /// </summary>
        private CancellationToken _cancellationToken => _cancellationService.CancellationToken;

        public async Task Consume(ConsumeContext<GotLogs> context)
        {
            var printerId = context.Message.PrinterId;
            var resInner = await _printerRepository.ReadByIdAsync(printerId, _cancellationToken, false);
            if (resInner.IsOk() && resInner.Payload != null)
            {
                resInner.Payload.LogsReady = true;
                await _printerService.UpdateAsync(resInner.Payload);
            }
        }
    }
}

using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Job;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services;
using Aura.Util;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Job;

/// <summary>
/// Обработчик события: Принудительный запуск задачи
/// </summary>
/// <param name="cancellationService">Сервис проверки отмены работы сервиса</param>
/// <param name="printingBusServiceOutput">Сервис отправки сообщений в брокер событий сервиса печати</param>
/// <param name="jobRepository">Репозиторий задачи для очереди печати</param>
/// <param name="printerInMemoryService">Сервис принтеров в памяти</param>
public class HandlerJobForceStart(
    ICancellationService cancellationService,
    IPrintingBusServiceOutput printingBusServiceOutput,
    IJobRepository jobRepository,
    IPrinterInMemoryService printerInMemoryService)
    : IRequestHandler<RequestJobForceStart, BaseResponse>
{
    #region Константы

    /// <summary>
    /// Passed as the last read argument; Source and its CodePath are read from the result, so the
    /// deep read is assumed to load them.
    /// </summary>
    private const bool IS_DEEP = true;

    #endregion

    #region Методы

    /// <inheritdoc/>
    public async Task<BaseResponse> Handle(RequestJobForceStart request, CancellationToken cancellationToken)
    {
        // Uses the service-wide cancellation token, not the request token.
        var readRes = await jobRepository.ReadAsync(request.Id, cancellationService.CancellationToken, IS_DEEP);

        // Without a loaded Source there is no code path to send, so the start is refused.
        if (!readRes.IsOk() || readRes.Payload?.Source == null)
        {
            return new BaseResponse(false);
        }

        var jobPrinter = printerInMemoryService.Read(readRes.Payload.PrinterId);

        // A printer missing from memory does not block the start; only a known printer in a state
        // other than Ready refuses it.
        if (jobPrinter is {State: not PrinterState.Ready})
        {
            return new BaseResponse(false);
        }

        // The start message is only published; true means it was sent, not that printing began.
        await printingBusServiceOutput.JobStart(readRes.Payload, readRes.Payload.Source, readRes.Payload.Source.CodePath);

        return new BaseResponse(true);
    }
    
    #endregion
}

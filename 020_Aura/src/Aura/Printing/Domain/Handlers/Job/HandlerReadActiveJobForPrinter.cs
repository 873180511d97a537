/*
 * Answers whether a printer has an active job by looking only at the in-memory printer record,
 * without reading any repository.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Job;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Services;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Job;

/// <summary>
/// Обработчик события: Проверка наличия активной задачи для принтера по ID 
/// </summary>
/// <param name="printerInMemoryService">Сервис принтеров в памяти</param>
public class HandlerReadActiveJobForPrinter(IPrinterInMemoryService printerInMemoryService)
    : IRequestHandler<RequestReadActiveJobsByPrinterId, BaseResponse<ResponseJobActive>>
{
    #region Методы

    /// <inheritdoc/>
    public async Task<BaseResponse<ResponseJobActive>> Handle(RequestReadActiveJobsByPrinterId request, CancellationToken cancellationToken)
    {
        var printerData = printerInMemoryService.Read(request.PrinterId);

        // A job counts as active only if the printer record exists, holds a job, and that job is
        // Printed, Started or Paused. An unknown printer or a printer with no job yields false,
        // and the response itself is always marked successful.
        return new BaseResponse<ResponseJobActive>(true, new ResponseJobActive(printerData is {Job: not null} && 
            (printerData.Job.JobState is JobState.Printed or JobState.Started or JobState.Paused)));
    }

    #endregion
}

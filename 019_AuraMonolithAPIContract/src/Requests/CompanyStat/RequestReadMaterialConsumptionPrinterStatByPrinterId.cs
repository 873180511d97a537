using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
using System;

namespace Aura.Monolith.API.Contract.Requests.CompanyStat;

/// <summary>
/// Получить информацию о потреблении материала принтера
/// </summary>
public class RequestReadMaterialConsumptionPrinterStatByPrinterId
    : IRequest<BaseResponse<ResponseMaterialConsumptionPrinterStats>>
{
    /// <summary>
    /// Идентификатор принтера
    /// </summary>
    public Guid PrinterId { get; }

    /// <summary>
    /// Конструктор запроса на чтение информации о принтера
    /// </summary>
    public RequestReadMaterialConsumptionPrinterStatByPrinterId(Guid printerId)
    {
        // The single constructor argument becomes PrinterId, the only way to set it. It has no
        // setter, so it stays fixed after construction.
        PrinterId = printerId;
    }
}

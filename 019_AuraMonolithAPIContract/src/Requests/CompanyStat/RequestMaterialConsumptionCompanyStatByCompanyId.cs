using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
using System;

namespace Aura.Monolith.API.Contract.Requests.CompanyStat;

/// <summary>
/// Получить информацию о потреблении материала компании
/// </summary>
public class RequestMaterialConsumptionCompanyStatByCompanyId
    : IRequest<BaseResponse<ResponseMaterialConsumptionCompanyStats>>
{
    /// <summary>
    /// Идентификатор компании
    /// </summary>
    public Guid CompanyId { get; }

    /// <summary>
    /// Конструктор запроса на чтение информации о компании
    /// </summary>
    public RequestMaterialConsumptionCompanyStatByCompanyId(Guid companyId)
    {
        // The read-only property is assigned once here, so the company cannot change after the
        // request is sent through MediatR.
        CompanyId = companyId;
    }
}

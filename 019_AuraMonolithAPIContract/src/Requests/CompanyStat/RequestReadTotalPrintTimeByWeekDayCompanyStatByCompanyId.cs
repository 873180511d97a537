using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
using System;

namespace Aura.Monolith.API.Contract.Requests.CompanyStat;

/// <summary>
/// Получить информацию о суммарном времени печати компании по дням недели
/// </summary>
public class RequestReadTotalPrintTimeByWeekDayCompanyStatByCompanyId
    : IRequest<BaseResponse<ResponseTotalPrintTimeByWeekDayCompanyStat>>
{
    /// <summary>
    /// Идентификатор компании
    /// </summary>
    public Guid CompanyId { get; }

    /// <summary>
    /// Конструктор запроса на чтение информации о компании
    /// </summary>
    public RequestReadTotalPrintTimeByWeekDayCompanyStatByCompanyId(Guid companyId)
    {
        // CompanyId is read-only and assigned only here. A request for weekday print time is
        // therefore bound to one company for its whole lifetime.
        CompanyId = companyId;
    }
}

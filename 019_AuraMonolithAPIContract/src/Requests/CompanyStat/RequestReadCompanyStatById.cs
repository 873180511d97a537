using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
using System;

namespace Aura.Monolith.API.Contract.Requests.CompanyStat;

/// <summary>
/// Получить информацию о компании
/// </summary>
public class RequestReadCompanyStatById : IRequest<BaseResponse<ResponseCompanyStat>>
{
    /// <summary>
    /// Идентификатор компании
    /// </summary>
    public Guid CompanyId { get; }

    /// <summary>
    /// Конструктор запроса на чтение информации о компании
    /// </summary>
    public RequestReadCompanyStatById(Guid companyId)
    {
        // CompanyId has no setter, so this constructor is the only place it is assigned. It stays
        // fixed for the request's lifetime.
        CompanyId = companyId;
    }
}

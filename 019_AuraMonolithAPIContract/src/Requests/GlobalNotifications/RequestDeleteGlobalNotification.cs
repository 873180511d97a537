using System;
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.GlobalNotifications;

/// <summary>
/// Контракт на удаление глобального уведомления
/// </summary>
public class RequestDeleteGlobalNotification
    : IRequest<BaseResponse<ResponseGlobalNotification>>
{
    /// <summary>
    /// Идентификатор глобального уведомления
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Конструктор запроса на удаление глобального уведомления
    /// </summary>
    [JsonConstructor]
    public RequestDeleteGlobalNotification(Guid id)
    {
        // Bound through the JSON constructor, so a body without an id leaves Guid.Empty here
        // rather than failing.
        Id = id;
    }
}

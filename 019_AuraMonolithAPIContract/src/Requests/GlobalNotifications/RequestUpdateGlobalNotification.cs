using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using System.Text.Json.Serialization;
using System;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.GlobalNotifications;

/// <summary>
/// Контракт на обновление глобального уведомления
/// </summary>
public class RequestUpdateGlobalNotification
    : IRequest<BaseResponse<ResponseGlobalNotification>>
{
    /// <summary>
    /// Идентификатор глобального уведомления
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Новый текст уведомления
    /// </summary>
    public string NewMessage { get; set; }

    /// <summary>
    /// Новое начало показа
    /// </summary>
    public DateTime NewStartShowing { get; set; }

    /// <summary>
    /// Новый конец показа
    /// </summary>
    public DateTime NewEndShowing { get; set; }

    /// <summary>
    /// Конструктор запроса на обновление глобального уведомления
    /// </summary>
    [JsonConstructor]
    public RequestUpdateGlobalNotification(
        Guid id,
        string newMessage,
        DateTime newStartShowing,
        DateTime newEndShowing)
    {
        // Parameter names are the JSON contract for this request. All four fields are replaced as
        // sent, so a partial update would need every value supplied. The window dates are not
        // checked against each other here.
        Id = id;
        NewMessage = newMessage;
        NewStartShowing = newStartShowing;
        NewEndShowing = newEndShowing;
    }
}

using System;
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.GlobalNotifications;

/// <summary>
/// Контракт на создание глобального уведомления
/// </summary>
public class RequestCreateGlobalNotification
{
    /// <summary>
    /// Текст уведомления
    /// </summary>
    public string Message { get; set; }

    /// <summary>
    /// Начало показа
    /// </summary>
    public DateTime StartShowing { get; set; }

    /// <summary>
    /// Конец показа
    /// </summary>
    public DateTime EndShowing { get; set; }

    /// <summary>
    /// Конструктор запроса на создание глобального уведомления
    /// </summary>
    [JsonConstructor]
    public RequestCreateGlobalNotification(
        string message,
        DateTime startShowing,
        DateTime endShowing)
    {
        // System.Text.Json binds JSON fields to these constructor parameters by name, so renaming
        // a parameter changes the request's wire format. Values are stored as given, with no check
        // on the message or on the order of the two dates.
        Message = message;
        StartShowing = startShowing;
        EndShowing = endShowing;
    }
}

/// <summary>
/// Внутренний запрос на создание глобального уведомления
/// </summary>
public class RequestCreateGlobalNotificationInner
    : IRequest<BaseResponse<ResponseGlobalNotification>>
{
    /// <summary>
    /// Идентификатор пользователя отправившего запрос
    /// </summary>
    public Guid UserId { get; }

    /// <summary>
    /// Внешний запрос
    /// </summary>
    public RequestCreateGlobalNotification Outer { get; }

    /// <summary>
    /// Конструктор запроса на создание глобального уведомления
    /// </summary>
    public RequestCreateGlobalNotificationInner(
        Guid userId,
        RequestCreateGlobalNotification outer)
    {
        // UserId is supplied separately by the caller rather than read from the JSON body. The
        // outer request is held as the same instance, not copied.
        UserId = userId;
        Outer = outer;
    }
}

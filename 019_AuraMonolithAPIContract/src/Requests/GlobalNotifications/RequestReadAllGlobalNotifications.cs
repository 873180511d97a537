using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.GlobalNotifications;

/// <summary>
/// Контракт на чтение всех глобальных уведомлений
/// </summary>
public class RequestReadAllGlobalNotifications
    : IRequest<BaseResponse<ResponseGlobalNotifications>>
{
}

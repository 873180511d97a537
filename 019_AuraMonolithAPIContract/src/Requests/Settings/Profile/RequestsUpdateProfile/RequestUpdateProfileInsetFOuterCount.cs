using MediatR;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

/// <summary>
///     Запрос на обновление параметра профиля InsetFOuterCount
/// </summary>
/// <param name="Id">ID Профиля</param>
/// <param name="Value">Number of exterior perimeters</param>
public record RequestUpdateProfileInsetFOuterCount(ScopedId Id, int? Value) : IRequest<BaseResponse>;

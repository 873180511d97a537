using FluentValidation;

using MediatR;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

/// <summary>
///     Запрос на обновление параметра профиля WipeTowerWidth
/// </summary>
/// <param name="Id">ID Профиля</param>
/// <param name="Value">Width of prime tower.</param>
public record RequestUpdateProfileWipeTowerWidth(ScopedId Id, double? Value) : IRequest<BaseResponse>;

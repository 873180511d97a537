using FluentValidation;

using MediatR;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

/// <summary>
///     Запрос на обновление параметра профиля AvoidCrossingOuterOffsetCoeff
/// </summary>
/// <param name="Id">ID Профиля</param>
/// <param name="Value">Coefficient of the outset of the part used to determine where to avoid printing over it.</param>
public record RequestUpdateProfileAvoidCrossingOuterOffsetCoeff(ScopedId Id, double? Value) : IRequest<BaseResponse>;

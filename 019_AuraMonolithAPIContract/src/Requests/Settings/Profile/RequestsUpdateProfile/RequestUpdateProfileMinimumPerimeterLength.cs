using FluentValidation;

using MediatR;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

/// <summary>
///     Запрос на обновление параметра профиля MinimumPerimeterLength
/// </summary>
/// <param name="Id">ID Профиля</param>
/// <param name="Value">The minimum length for a perimeter to be printed, in millimeters. Only used for closed perimeters.</param>
public record RequestUpdateProfileMinimumPerimeterLength(ScopedId Id, double? Value) : IRequest<BaseResponse>;

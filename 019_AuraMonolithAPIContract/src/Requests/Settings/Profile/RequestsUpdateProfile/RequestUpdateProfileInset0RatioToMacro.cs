using FluentValidation;

using MediatR;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

/// <summary>
///     Запрос на обновление параметра профиля Inset0RatioToMacro
/// </summary>
/// <param name="Id">ID Профиля</param>
/// <param name="Value">Запрос на изменение Inset0RatioToMacro</param>
public record RequestUpdateProfileInset0RatioToMacro(ScopedId Id, int? Value) : IRequest<BaseResponse>;

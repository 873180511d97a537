using FluentValidation;

using MediatR;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

/// <summary>
///     Запрос на обновление параметра профиля DoRetractOnLayerChange
/// </summary>
/// <param name="Id">ID Профиля</param>
/// <param name="Value">Whether to perform a retraction before going on higher layers</param>
public record RequestUpdateProfileDoRetractOnLayerChange(ScopedId Id, bool? Value) : IRequest<BaseResponse>;

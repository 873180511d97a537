using MediatR;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

/// <summary>
///     Запрос на обновление параметра профиля InfillFSolidSpeedCoeff
/// </summary>
/// <param name="Id">ID Профиля</param>
/// <param name="Value">the infill solid layer speed coefficient.</param>
public record RequestUpdateProfileInfillFSolidSpeedCoeff(ScopedId Id, double? Value) : IRequest<BaseResponse>;

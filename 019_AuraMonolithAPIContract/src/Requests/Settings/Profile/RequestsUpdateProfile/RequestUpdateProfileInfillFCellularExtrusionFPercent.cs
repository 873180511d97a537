using MediatR;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

/// <summary>
///     Запрос на обновление параметра профиля InfillFCellularExtrusionFPercent
/// </summary>
/// <param name="Id">ID Профиля</param>
/// <param name="Value">the infill fractal cellular extrusion percentage.</param>
public record RequestUpdateProfileInfillFCellularExtrusionFPercent(ScopedId Id, double? Value) : IRequest<BaseResponse>;

using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsUpdateExtruderC;

/// <summary>
/// Request to update extruder C updating Nozzle Contact Radius.
/// </summary>
/// <param name="Id">Identifier of the setting.</param>
/// <param name="Value">New value for the setting.</param>
public record RequestUpdateExtruderCNozzleContactRadius(ScopedId Id, double? Value) : IRequest<BaseResponse>;

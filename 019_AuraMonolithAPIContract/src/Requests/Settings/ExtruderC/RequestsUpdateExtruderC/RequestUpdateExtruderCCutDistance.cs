using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsUpdateExtruderC;

/// <summary>
/// Request to update extruder C updating Cut Distance.
/// </summary>
/// <param name="Id">Identifier of the setting.</param>
/// <param name="Value">New value for the setting.</param>
public record RequestUpdateExtruderCCutDistance([FromQuery] ScopedId Id, [FromQuery] double? Value) : IRequest<BaseResponse>;

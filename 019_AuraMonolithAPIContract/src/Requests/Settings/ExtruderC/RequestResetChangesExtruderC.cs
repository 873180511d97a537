using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC;

/// <summary>
/// Request to reset changes for extruder C.
/// </summary>
/// <param name="Id">Identifier of the setting to be reset.</param>

public record RequestResetChangesExtruderC([FromQuery] ScopedId Id) : IRequest<BaseResponse>;

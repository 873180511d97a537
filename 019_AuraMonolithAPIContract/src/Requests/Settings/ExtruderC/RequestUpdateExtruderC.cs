using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC;

/// <summary>
/// Request to update extruder C.
/// </summary>
/// <param name="ExtruderC">Data containing the settings for extruder C.</param>
public record RequestUpdateExtruderC(ExtruderCDTO ExtruderC) : IRequest<BaseResponse>;

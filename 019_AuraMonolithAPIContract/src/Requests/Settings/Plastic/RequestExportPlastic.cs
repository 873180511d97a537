/*
 * MediatR request to export a plastic to a path, returning an ExportPlasticResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic;

/// <summary>
/// Carries the whole PlasticDTO rather than an id, together with the target path.
/// </summary>
public record RequestExportPlastic
(
    string ExportPath,
    PlasticDTO Plastic
) : IRequest<BaseResponse<ExportPlasticResponse>>;

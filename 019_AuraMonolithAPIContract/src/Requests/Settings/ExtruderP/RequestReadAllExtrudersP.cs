/*
 * MediatR request keyed by company and user GUIDs, answered with an ExtruderPDTOs payload.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderP;

public record RequestReadAllExtrudersP(Guid CompanyId, Guid UserId)
    : IRequest<BaseResponse<ExtruderPDTOs>>;

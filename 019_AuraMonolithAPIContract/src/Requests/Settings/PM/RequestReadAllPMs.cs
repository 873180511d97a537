/*
 * MediatR request for all PMs of a company and user, answered with ProfileMaterialDTOs.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.PM;

/// <summary>
/// CompanyId comes before UserId here, the reverse of the create request, so positional callers
/// must keep this order.
/// </summary>
public record RequestReadAllPMs
(
    Guid CompanyId,
    Guid UserId
) : IRequest<BaseResponse<ProfileMaterialDTOs>>;

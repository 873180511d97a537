/*
 * Declares a MediatR request scoped by company and user Guids, answered with a BaseResponse
 * wrapping ProfileGroupDTOs.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using Aura.Models.DTO.Settings;

namespace Aura.Monolith.API.Contract.Requests.Settings.ProfileGroup
{
    /// <summary>
    /// The positional order is CompanyId then UserId, the reverse of RequestCreatePrinter, so two
    /// swapped Guids still compile.
    /// </summary>
    public record RequestReadAllProfileGroups(Guid CompanyId, Guid UserId) : MediatR.IRequest<BaseResponse<ProfileGroupDTOs>>;
}

/*
 * Pairs a MediatR request scoped by user and company ids with the result record it returns, which
 * holds three integer counts.
 */
using MediatR;
using System;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Monolith.API.Contract.Requests.Project
{
    public record MigrateLegacyProfilesRequest(Guid UserId, Guid CompanyId) 
        : IRequest<BaseResponse<MigrateLegacyProfilesResponse>>;

    public record MigrateLegacyProfilesResponse(
        int SpeedyProfiles,
        int ReinForcedProfiles, 
        int FortifiedProfiles
    );
}

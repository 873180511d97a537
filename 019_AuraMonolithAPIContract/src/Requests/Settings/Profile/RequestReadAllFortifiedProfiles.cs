using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
using System;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile
{
    /// <summary>
    /// Request: Read All Fortified Profiles
    /// </summary>
    /// <param name="CompanyId">Company's ID</param>
    /// <param name="UserId">User's ID</param>
    public record RequestReadAllFortifiedProfiles(Guid CompanyId, Guid UserId) : IRequest<BaseResponse<FortifiedProfileDTOs>>;
}

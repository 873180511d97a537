using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using MediatR;
using System;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile
{
    /// <summary>
    /// Request: Read All Profiles
    /// </summary>
    /// <param name="CompanyId">Company's ID</param>
    /// <param name="UserId">User's ID</param>
    public record RequestReadAllProfiles(Guid CompanyId, Guid UserId) : IRequest<BaseResponse<ProfileDTOs>>;
}

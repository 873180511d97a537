/*
 * MediatR request answered with a BaseResponse holding one ProfileDTO for a project and Mode;
 * PlasticId and CompositeId may be null.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Project;

public record RequestGetProfileByMode(Guid CompanyId, Guid UserId, Guid ProjectId, int Mode, Guid? PlasticId, Guid? CompositeId)
    : IRequest<BaseResponse<ProfileDTO>>;

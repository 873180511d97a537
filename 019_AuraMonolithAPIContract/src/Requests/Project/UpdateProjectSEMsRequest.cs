using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.Entities.Project;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Project;

/// <summary>
/// Запрос на обновление SEMs проекта
/// </summary>
public record UpdateProjectSEMsRequest(Guid ProjectId, Guid CompanyId, Guid UserId, IEnumerable<SlotExtruderMaterial> SlotExtruderMaterials, Guid? ProfileGroupId = null) : IRequest<BaseResponse>;

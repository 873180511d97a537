using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Project;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Project;

/// <summary>
/// Запрос на обновление частей проекта
/// </summary>
public record UpdateProjectPartsRequest(Guid ProjectId, IEnumerable<PartDTO> Parts) : IRequest<BaseResponse>;

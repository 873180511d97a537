using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Project;

/// <summary>
/// Запрос на обновления название проекта 
/// </summary>
public record UpdateProjectNameRequest(Guid ProjectId, string ProjectName) : IRequest<BaseResponse>;

/*
 * Positional record of project name, printer ScopedId, and user and company Guids; not a MediatR
 * request.
 */
namespace Aura.Monolith.API.Contract.Requests.Project;

public record CreateProjectRequest(string ProjectName, Aura.API.Contract.ScopedId PrinterId, Guid UserId, Guid CompanyId);

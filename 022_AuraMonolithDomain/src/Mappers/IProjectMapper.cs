/*
 * Converts projects in both directions: an entity into the open-project response synchronously,
 * and a save request into an entity asynchronously.
 */
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Mappers;

public interface IProjectMapper
{
    API.Contract.Responses.Project.OpenProjectResponse Map(Project project);

    Task<Entities.Project> MapAsync(API.Contract.Requests.Project.SaveProjectRequestInner request);
}

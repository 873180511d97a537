/*
 * Two-way conversion between ProjectData and ProjectDataDTO; mapping to the DTO is synchronous,
 * while mapping back returns a Task.
 */
using Aura.Models.DTO.Project;
using Aura.Models.Entities.Project;

namespace Aura.Models.Mappers;

public interface IProjectDataMapper
{
    public ProjectDataDTO Map(ProjectData projectData);
    public Task<ProjectData> MapAsync(ProjectDataDTO dto);
}

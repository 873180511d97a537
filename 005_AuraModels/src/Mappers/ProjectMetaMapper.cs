/*
 * Copies a project's id, name, three thumbnail sizes and approval flag into a metadata DTO,
 * without converting any value.
 */
using Aura.Models.DTO.Settings;
using Aura.Models.Entities.Project;

namespace Aura.Models.Mappers;

public class ProjectMetaMapper
{
    public ProjectMetaDTO Map(ProjectMeta project)
    {
        return new ProjectMetaDTO(
            project.Id,
            project.Name,
            project.Thumbnail56,
            project.Thumbnail80,
            project.Thumbnail256,
            project.IsBelmetoApproved);
    }
}

/*
 * Converts project templates to and from their engine DTO form, with two overloads told apart only
 * by parameter type.
 */
using Aura.Models.DTO.Engine;
using Aura.Models.Entities.Project;

namespace Aura.Monolith.Domain.Mappers;

public interface IProjectTemplateMapper
{
    ProjectTemplateDTO Map(ProjectTemplate projectTemplate);
    ProjectTemplate Map(ProjectTemplateDTO dto);
}

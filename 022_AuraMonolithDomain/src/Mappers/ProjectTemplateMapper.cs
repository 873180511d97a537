using Aura.Models.DTO.Engine;
using Aura.Models.Entities.Project;
using Aura.Models.Mappers;

namespace Aura.Monolith.Domain.Mappers;

/// <summary>
/// Maps a project template to its engine DTO and back, each slot extruder material and the
/// settings set through their own mappers.
/// </summary>
public class ProjectTemplateMapper : IProjectTemplateMapper
{
    private readonly SlotExtruderMaterialMapper _slotExtruderMaterialMapper;
    private readonly SettingsSetMapper _settingsSetMapper;

    public ProjectTemplateMapper(SlotExtruderMaterialMapper slotExtruderMaterialMapper, SettingsSetMapper settingsSetMapper)
    {
        _slotExtruderMaterialMapper = slotExtruderMaterialMapper;
        _settingsSetMapper = settingsSetMapper;
    }

    public ProjectTemplateDTO Map(ProjectTemplate projectTemplate)
    {
        return new ProjectTemplateDTO(
            projectTemplate.SlotExtruderMaterials.Select(_slotExtruderMaterialMapper.Map).ToList(),
            _settingsSetMapper.Map(projectTemplate.SettingsSet));
    }

    public ProjectTemplate Map(ProjectTemplateDTO dto)
    {
        return new ProjectTemplate(
            dto.SlotExtruderMaterials.Select(_slotExtruderMaterialMapper.Map).ToList(),
            _settingsSetMapper.Map(dto.SettingsSet));
    }
}

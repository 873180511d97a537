/*
 * Converts whole project data between entity and DTO forms by handing each part, mask part, layup
 * rule, slot extruder material and settings set to its own injected mapper. Going to DTOs, layup
 * rules and mask parts are nested under the part whose Id equals their PartId. Going back to
 * entities, those nested lists are flattened out of every part. Parts and mask parts go through
 * asynchronous mappers, and their results are read from the returned tasks.
 */
using System.Diagnostics.CodeAnalysis;
using Aura.Models.DTO.Project;
using Aura.Models.DTO.Settings;
using Aura.Models.Entities.Project;

namespace Aura.Models.Mappers;

public class ProjectDataMapper : IProjectDataMapper
{
    protected PartMapper _partMapper { get; }
    protected MaskPartMapper _maskPartMapper { get; }
    protected LayupRuleMapper _layupRuleMapper { get; }
    protected SlotExtruderMaterialMapper _slotExtruderMaterialMapper { get; }
    protected SettingsSetMapper _settingsSetMapper { get; }

    /// <summary>
    /// Leaves every mapper property null, so the Map methods only work on such an instance if they
    /// are overridden.
    /// </summary>
    [ExcludeFromCodeCoverage(Justification = "Needed for Mocking")]
    protected ProjectDataMapper() { }

    public ProjectDataMapper(PartMapper partMapper, MaskPartMapper maskPartMapper, LayupRuleMapper layupRuleMapper, SlotExtruderMaterialMapper slotExtruderMaterialMapper, SettingsSetMapper settingsSetMapper)
    {
        _partMapper = partMapper;
        _maskPartMapper = maskPartMapper;
        _layupRuleMapper = layupRuleMapper;
        _slotExtruderMaterialMapper = slotExtruderMaterialMapper;
        _settingsSetMapper = settingsSetMapper;
    }

    public virtual ProjectDataDTO Map(ProjectData projectData)
    {
        // Each part scans the full layup rule and mask part lists, so the cost grows with parts
        // times rules, and a rule whose PartId matches no part is dropped.
        return new ProjectDataDTO(
            projectData.Parts.Select(a => _partMapper.Map(a, projectData.LayupRules.Where(b => b.PartId == a.Id).ToList(), projectData.MaskParts.Where(b => b.PartId == a.Id).ToList())).ToList(),
            projectData.SlotExtruderMaterials.Select(a => _slotExtruderMaterialMapper.Map(a)).ToList(),
            _settingsSetMapper.Map(projectData.SettingsSet));
    }

    /// <summary>
    /// Builds the sync DTO the same way as Map, but also emits every mask part in a flat list
    /// alongside the copies nested under parts, and passes null in the second slot.
    /// </summary>
    public virtual ProjectDataSyncDTO MapDTO(ProjectData projectData)
    {
        return new ProjectDataSyncDTO(
            projectData.Parts.Select(a => _partMapper.Map(a, projectData.LayupRules.Where(b => b.PartId == a.Id).ToList(), projectData.MaskParts.Where(b => b.PartId == a.Id).ToList())).ToList(),
            null,
            projectData.MaskParts.Select(b => _maskPartMapper.Map(b)).ToList(),
            projectData.SlotExtruderMaterials.Select(a => _slotExtruderMaterialMapper.Map(a)).ToList(),
            _settingsSetMapper.Map(projectData.SettingsSet));
    }

    /// <summary>
    /// The task sequences are never materialized, so each MapAsync call starts only when its
    /// element is enumerated, and reading Result then blocks the calling thread until that one task
    /// finishes.
    /// </summary>
    public virtual ProjectData MapToEntity(ProjectDataDTO dto)
    {
        // A null part list is treated as empty, so a project with no parts still maps.
        var parts = dto.Parts ?? new List<PartDTO>();

        var partTasks = parts
            .Select(a => _partMapper.MapAsync(a));

        var maskPartTasks = parts
            .SelectMany(a => (a.MaskParts ?? new List<MaskPartDTO>())
                .Select(b => _maskPartMapper.MapAsync(b)));

        return new ProjectData(
            partTasks.Select(a => a.Result),
            maskPartTasks.Select(a => a.Result),
            parts.SelectMany(a => (a.LayupRules ?? new List<LayupRuleDTO>()).Select(b => _layupRuleMapper.Map(b))),
            (dto.SlotExtruderMaterials ?? new List<SlotExtruderMaterialDTO>()).Select(a => _slotExtruderMaterialMapper.Map(a)),
            _settingsSetMapper.Map(dto.SettingsSet));
    }

    /// <summary>
    /// Materializing the task lists with ToList starts every part and mask part mapping before any
    /// is awaited, so they can run together.
    /// </summary>
    public virtual async Task<ProjectData> MapAsync(ProjectDataDTO dto)
    {
        var parts = dto.Parts ?? new List<PartDTO>();

        var partTasks = parts
            .Select(a => _partMapper.MapAsync(a))
            .ToList();

        var maskPartTasks = parts
            .SelectMany(a => (a.MaskParts ?? new List<MaskPartDTO>())
                .Select(b => _maskPartMapper.MapAsync(b)))
            .ToList();

        // WaitAll blocks until all tasks finish and throws an AggregateException if any fails, so
        // the Result reads below return without further waiting.
        Task.WaitAll(partTasks.ToArray());
        Task.WaitAll(maskPartTasks.ToArray());

        return new ProjectData(
            partTasks.Select(a => a.Result),
            maskPartTasks.Select(a => a.Result),
            parts.SelectMany(a => (a.LayupRules ?? new List<LayupRuleDTO>()).Select(b => _layupRuleMapper.Map(b))),
            (dto.SlotExtruderMaterials ?? new List<SlotExtruderMaterialDTO>()).Select(a => _slotExtruderMaterialMapper.Map(a)),
            _settingsSetMapper.Map(dto.SettingsSet));
    }
}

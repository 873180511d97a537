/*
 * Groups a project's parts, mask parts, layup rules, slot extruder materials and settings in one
 * record.
 */
using System.Collections.Generic;
using Aura2.Aura.Models.Entities.Project;
using Aura2.Aura.Models.Enums;

namespace Aura2.Aura.Models.Entities.Project;

/// <summary>
/// Record equality compares each sequence with its own Equals, not element by element.
/// </summary>
public record ProjectData(
    IEnumerable<Part> Parts,
    IEnumerable<MaskPart> MaskParts,
    IEnumerable<LayupRule> LayupRules,
    IEnumerable<SlotExtruderMaterial> SlotExtruderMaterials,
    SettingsSet SettingsSet)
{
}

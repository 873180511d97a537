
/*
 * Pairs slot extruder-material assignments with a settings set in one record.
 */
namespace Aura.Models.Entities.Project;

public record ProjectTemplate(IEnumerable<SlotExtruderMaterial> SlotExtruderMaterials, SettingsSet SettingsSet);

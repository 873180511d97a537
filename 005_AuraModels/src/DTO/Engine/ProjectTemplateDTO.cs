/*
 * A positional record pairing a slot-extruder-material list with one settings set.
 */
using Aura.Models.DTO.Project;
using Aura.Models.DTO.Settings;

namespace Aura.Models.DTO.Engine;

public record ProjectTemplateDTO(List<SlotExtruderMaterialDTO> SlotExtruderMaterials, SettingsSetDTO SettingsSet);

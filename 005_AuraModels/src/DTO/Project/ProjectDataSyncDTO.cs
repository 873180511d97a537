/*
 * Record carrying parts, layup rules, mask parts, slot materials and settings side by side.
 */
using Aura.Models.DTO.Settings;

namespace Aura.Models.DTO.Project;

public record ProjectDataSyncDTO(
	List<PartDTO> Parts,
	List<LayupRuleDTO> LayupRules,
	List<MaskPartDTO> MaskParts,
	List<SlotExtruderMaterialDTO> SlotExtruderMaterials,
	SettingsSetDTO SettingsSet
);

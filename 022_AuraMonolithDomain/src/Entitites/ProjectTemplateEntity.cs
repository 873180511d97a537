/*
 * Pairs a project template's slot-extruder-material entities with its setting set as one record
 * value.
 */
namespace Aura.Monolith.Domain.Entitites
{
	public record ProjectTemplateEntity(System.Collections.Generic.IEnumerable<SlotExtruderMaterialEntity> SlotExtruderMaterials, SettingSet SettingsSet);
}

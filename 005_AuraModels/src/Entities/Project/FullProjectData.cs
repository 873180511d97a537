
/*
 * Groups a project's metadata, parts, masks, layup rules, materials, extruders, slots, printer,
 * profile and settings into one record, plus the CompatAllowGenerateFiber flag.
 */
namespace Aura.Models.Entities.Project;

public record FullProjectData(List<Part> Parts, ProjectMeta Project, List<MaskPart> MaskParts, List<LayupRule> LayupRules, List<SlotExtruderMaterial> SlotExtruderMaterials, SettingsSet SettingsSet, List<Plastic> Plastics, List<Composite> Composites, List<ExtruderP> ExtruderPs, List<ExtruderC> ExtruderCs,
    List<Slot> Slots, Printer Printer, Profile Profile, List<ProfileMaterial> ProfileMaterials, bool CompatAllowGenerateFiber);

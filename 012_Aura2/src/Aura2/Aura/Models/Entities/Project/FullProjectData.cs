
/*
 * Bundles one project's metadata with its parts, mask parts, layup rules, materials, settings,
 * extruders, slots, printer and profile into a single positional record.
 */
namespace Aura2.Aura.Models.Entities.Project;

public record FullProjectData(List<Part> Parts, 
    ProjectMeta Project, 
    List<MaskPart> MaskParts, 
    List<LayupRule> LayupRules,
    List<SlotExtruderMaterial> SlotExtruderMaterials,
    SettingsSet SettingsSet,
    List<Plastic> Plastics,
    List<Composite> Composites,
    List<ExtruderP> ExtruderPs,
    List<ExtruderC> ExtruderCs,
    List<Slot> Slots,
    Printer Printer,
    Profile Profile,
    List<ProfileMaterial> ProfileMaterials
);

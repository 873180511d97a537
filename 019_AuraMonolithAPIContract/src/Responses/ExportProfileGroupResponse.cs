/*
 * Immutable positional records that carry settings DTOs in responses for profile-group export and
 * for profile-group, composite, plastic and printer import.
 */
using Aura.Models.DTO.Settings;
using Aura.Models.DTO.Settings.TypedProfiles;

namespace Aura.Monolith.API.Contract.Responses;


/// <summary>
/// The three typed profile lists default to null, so callers may omit them, and readers must expect
/// null, not only an empty list.
/// </summary>
public record ImportProfileGroupData(string TemplateType, 
                               ProfileGroupDTO ProfileGroup, 
                               List<ProfileDTO> Profiles,
                               List<ProfileMaterialDTO> ProfileMaterials,
                               List<SpeedyProfileDTO>? SpeedyProfiles = null,
                               List<ReinForcedProfileDTO>? ReinForcedProfiles = null,
                               List<FortifiedProfileDTO>? FortifiedProfiles = null);



public record ExportProfileGroupResponse(string FilePath, ExportProfileGroupData Data);


public record ImportCompositeResponse(CompositeDTO Composite);


public record ImportPlasticResponse(PlasticDTO Plastic);

/// <summary>
/// Record equality compares these lists by reference, so two responses holding equal items in
/// separate lists are not equal.
/// </summary>
public record ImportPrinterResponse(PrinterDTO Printer, 
                               List<SlotDTO> Slots, 
                               List<ExtruderPDTO> ExtruderPs,
                               List<ExtruderCDTO> ExtruderCs,
                               List<SettingSetDTO> SettingSets,
                               List<SlotExtruderMaterialEntityDTO> SlotExtruderMaterials);

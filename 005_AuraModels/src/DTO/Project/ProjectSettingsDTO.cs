namespace Aura.Models.DTO.Project;

using Models.DTO.Settings;
using Models.DTO.Settings.TypedProfiles;
using System.Text.Json.Serialization;

/// <summary>
/// Common settings of the project
/// </summary>
public record ProjectSettingsDTO(IEnumerable<PlasticDTO> Plastics,
    IEnumerable<CompositeDTO> Composites,
    IEnumerable<ExtruderPDTO> ExtruderPs,
    IEnumerable<ExtruderCDTO> ExtruderCs,
    IEnumerable<SlotDTO> Slots,
    IEnumerable<PrinterDTO> Printers,

    [property: JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    IEnumerable<ProfileDTO>? Profiles,

    IEnumerable<ProfileMaterialDTO> ProfileMaterials,
    IEnumerable<ProfileGroupDTO> ProfileGroups,
    IEnumerable<SettingSetDTO> SettingSets,
    IEnumerable<SlotExtruderMaterialEntityDTO> SlotExtruderMaterials,
    IEnumerable<SpeedyProfileDTO>? SpeedyProfiles = null,
    IEnumerable<ReinForcedProfileDTO>? ReinForcedProfiles = null,
    IEnumerable<FortifiedProfileDTO>? FortifiedProfiles = null);

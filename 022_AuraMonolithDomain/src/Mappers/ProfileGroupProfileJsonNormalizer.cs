/*
 * Applies the typed-profile normalization used for project settings to the profile lists of a
 * profile-group export or import payload. Each Normalize places the payload's lists into an
 * otherwise empty ProjectSettingsDTO and passes it to ProjectSettingsTypedProfileNormalizer with a
 * flag that is true for export and false for import. It then copies the normalized lists back into
 * a copy of the record made with `with`, leaving the other members untouched. Null lists go in as
 * empty collections and null results come back as empty lists, so the returned lists are never
 * null.
 */
using Aura.Models.DTO.Project;
using Aura.Models.DTO.Settings;
using Aura.Models.DTO.Settings.TypedProfiles;
using Aura.Models.Mappers;
using Aura.Monolith.API.Contract.Responses;

namespace Aura.Monolith.Domain.Mappers;

public class ProfileGroupProfileJsonNormalizer
{
    /// <summary>
    /// Created inline, so each mapper instance has its own normalizer and a caller cannot supply a
    /// different one.
    /// </summary>
    private readonly ProjectSettingsTypedProfileNormalizer _projectSettingsTypedProfileNormalizer = new();

    public virtual ExportProfileGroupData Normalize(ExportProfileGroupData data)
    {
        ArgumentNullException.ThrowIfNull(data);

        // Export data has no Profiles list, so that slot stays empty and only materials and the
        // three typed profile lists are normalized.
        var settings = new ProjectSettingsDTO(
            Enumerable.Empty<PlasticDTO>(),
            Enumerable.Empty<CompositeDTO>(),
            Enumerable.Empty<ExtruderPDTO>(),
            Enumerable.Empty<ExtruderCDTO>(),
            Enumerable.Empty<SlotDTO>(),
            Enumerable.Empty<PrinterDTO>(),
            Enumerable.Empty<ProfileDTO>(),
            data.ProfileMaterials ?? [],
            Enumerable.Empty<ProfileGroupDTO>(),
            Enumerable.Empty<SettingSetDTO>(),
            Enumerable.Empty<SlotExtruderMaterialEntityDTO>(),
            data.SpeedyProfiles ?? [],
            data.ReinForcedProfiles ?? [],
            data.FortifiedProfiles ?? []);

        var normalized = _projectSettingsTypedProfileNormalizer.Normalize(settings, true);

        // The `with` expression returns a new record and leaves the input unchanged. ToList
        // materializes each normalized sequence before storing it.
        return data with
        {
            ProfileMaterials = (normalized.ProfileMaterials ?? []).ToList(),
            SpeedyProfiles = (normalized.SpeedyProfiles ?? []).ToList(),
            ReinForcedProfiles = (normalized.ReinForcedProfiles ?? []).ToList(),
            FortifiedProfiles = (normalized.FortifiedProfiles ?? []).ToList()
        };
    }

    public virtual ImportProfileGroupData Normalize(ImportProfileGroupData data)
    {
        ArgumentNullException.ThrowIfNull(data);

        var settings = new ProjectSettingsDTO(
            Enumerable.Empty<PlasticDTO>(),
            Enumerable.Empty<CompositeDTO>(),
            Enumerable.Empty<ExtruderPDTO>(),
            Enumerable.Empty<ExtruderCDTO>(),
            Enumerable.Empty<SlotDTO>(),
            Enumerable.Empty<PrinterDTO>(),
            data.Profiles ?? [],
            data.ProfileMaterials ?? [],
            Enumerable.Empty<ProfileGroupDTO>(),
            Enumerable.Empty<SettingSetDTO>(),
            Enumerable.Empty<SlotExtruderMaterialEntityDTO>(),
            data.SpeedyProfiles ?? [],
            data.ReinForcedProfiles ?? [],
            data.FortifiedProfiles ?? []);

        var normalized = _projectSettingsTypedProfileNormalizer.Normalize(settings, false);

        return data with
        {
            Profiles = (normalized.Profiles ?? []).ToList(),
            ProfileMaterials = (normalized.ProfileMaterials ?? []).ToList(),
            SpeedyProfiles = (normalized.SpeedyProfiles ?? []).ToList(),
            ReinForcedProfiles = (normalized.ReinForcedProfiles ?? []).ToList(),
            FortifiedProfiles = (normalized.FortifiedProfiles ?? []).ToList()
        };
    }
}

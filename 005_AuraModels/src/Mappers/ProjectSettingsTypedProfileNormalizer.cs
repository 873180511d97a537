/*
 * Validates project settings and rebuilds them around typed profiles. Each plastic's volumetric
 * speed limits are checked first, then the settings are read into typed profile entities, which
 * are split by concrete type into DTO lists and, optionally, converted to legacy profile DTOs.
 * Every collection that arrives null becomes an empty sequence in the result, except the legacy
 * profile slot, which is null when legacy profiles are excluded.
 */
using Aura.Models.DTO.Project;
using Aura.Models.DTO.Settings;
using Aura.Models.DTO.Settings.TypedProfiles;
using Aura.Models.Entities.TypedProfiles;
using Aura.Models.Limits;

namespace Aura.Models.Mappers;

public class ProjectSettingsTypedProfileNormalizer
{
    private readonly ProjectSettingsTypedProfileReader _typedProfileReader;
    private readonly TypedProfileEntityToDtoMapper _typedProfileEntityToDtoMapper;
    private readonly TypedProfileToLegacyProfileMapper _typedProfileToLegacyProfileMapper;
    private readonly ProfileMapper _profileMapper;

    /// <summary>
    /// Wires default collaborators, giving the profile mapper its own ProfileMaterialMapper.
    /// </summary>
    public ProjectSettingsTypedProfileNormalizer()
        : this(
            new ProjectSettingsTypedProfileReader(),
            new TypedProfileEntityToDtoMapper(),
            new TypedProfileToLegacyProfileMapper(),
            new ProfileMapper(new ProfileMaterialMapper()))
    {
    }

    public ProjectSettingsTypedProfileNormalizer(
        ProjectSettingsTypedProfileReader typedProfileReader,
        TypedProfileEntityToDtoMapper typedProfileEntityToDtoMapper,
        TypedProfileToLegacyProfileMapper typedProfileToLegacyProfileMapper,
        ProfileMapper profileMapper)
    {
        _typedProfileReader = typedProfileReader;
        _typedProfileEntityToDtoMapper = typedProfileEntityToDtoMapper;
        _typedProfileToLegacyProfileMapper = typedProfileToLegacyProfileMapper;
        _profileMapper = profileMapper;
    }

    public virtual ProjectSettingsDTO Normalize(
        ProjectSettingsDTO settings,
        bool includeLegacyProfiles = true)
    {
        ArgumentNullException.ThrowIfNull(settings);

        // Materialized once so validation and the returned settings use the same plastics rather
        // than enumerating the source twice.
        var plastics = (settings.Plastics ?? Enumerable.Empty<PlasticDTO>()).ToList();
        foreach (var plastic in plastics)
        {
            // Runs before any profile is read, so an out-of-range plastic aborts normalization
            // with nothing mapped; the over-limit speed is checked only when it has a value.
            PlasticLimits.ValidateMaxVolumetricSpeed(plastic.MaxVolumetricSpeed, nameof(plastic.MaxVolumetricSpeed));
            if (plastic.MaxVolumetricSpeedOver.HasValue)
            {
                PlasticLimits.ValidateMaxVolumetricSpeed(
                    plastic.MaxVolumetricSpeedOver.Value,
                    nameof(plastic.MaxVolumetricSpeedOver));
            }
        }

        // Each typed list filters this same result by concrete type, so a profile of any other
        // type appears in no typed list but still yields a legacy profile below.
        var typedProfiles = _typedProfileReader.Read(settings);
        var speedyProfiles = typedProfiles
            .OfType<SpeedyProfileEntity>()
            .Select(profile => _typedProfileEntityToDtoMapper.Map(profile))
            .ToList();
        var reinForcedProfiles = typedProfiles
            .OfType<ReinForcedProfileEntity>()
            .Select(profile => _typedProfileEntityToDtoMapper.Map(profile))
            .ToList();
        var fortifiedProfiles = typedProfiles
            .OfType<FortifiedProfileEntity>()
            .Select(profile => _typedProfileEntityToDtoMapper.Map(profile))
            .ToList();
        // Every typed profile becomes a legacy profile and then a DTO; the with expression then
        // sets the company, user and project ids from the typed entity, replacing whatever the
        // legacy path produced.
        var legacyProfiles = typedProfiles
            .Select(profile => _profileMapper.Map(_typedProfileToLegacyProfileMapper.Map(profile)) with
            {
                CompanyId = profile.CompanyId,
                UserId = profile.UserId,
                ProjectId = profile.ProjectId
            })
            .ToList();

        // When includeLegacyProfiles is false the legacy slot is null rather than empty, though
        // the legacy list is still computed.
        return new ProjectSettingsDTO(
            plastics,
            settings.Composites ?? Enumerable.Empty<CompositeDTO>(),
            settings.ExtruderPs ?? Enumerable.Empty<ExtruderPDTO>(),
            settings.ExtruderCs ?? Enumerable.Empty<ExtruderCDTO>(),
            settings.Slots ?? Enumerable.Empty<SlotDTO>(),
            settings.Printers ?? Enumerable.Empty<PrinterDTO>(),
            includeLegacyProfiles ? legacyProfiles : null,
            settings.ProfileMaterials ?? Enumerable.Empty<ProfileMaterialDTO>(),
            settings.ProfileGroups ?? Enumerable.Empty<ProfileGroupDTO>(),
            settings.SettingSets ?? Enumerable.Empty<SettingSetDTO>(),
            settings.SlotExtruderMaterials ?? Enumerable.Empty<SlotExtruderMaterialEntityDTO>(),
            speedyProfiles,
            reinForcedProfiles,
            fortifiedProfiles);
    }
}

/*
 * Turns a project's settings DTO into a flat list of typed profile entities. Read picks one of two
 * sources. If any of the three typed lists has an item, only those lists are mapped, through the
 * typed DTO-to-entity mapper. Otherwise the legacy Profiles list is used, with each item passed
 * through the profile mapper and then the legacy-to-typed mapper. Null lists count as empty, so
 * settings with no profiles at all yield an empty list.
 */
using Aura.Models.DTO.Project;
using Aura.Models.DTO.Settings;
using Aura.Models.DTO.Settings.TypedProfiles;
using Aura.Models.Entities.TypedProfiles;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura.Models.Mappers;

public class ProjectSettingsTypedProfileReader
{
    private readonly ProfileMapper _profileMapper;
    private readonly LegacyProfileToTypedProfileMapper _legacyProfileToTypedProfileMapper;
    private readonly TypedProfileDtoToEntityMapper _typedProfileDtoToEntityMapper;
    /// <summary>
    /// Creates its own mapper instances; the other constructor stores whatever it is given, with no
    /// null checks.
    /// </summary>
    public ProjectSettingsTypedProfileReader()
        : this(new ProfileMapper(new ProfileMaterialMapper()), new LegacyProfileToTypedProfileMapper(), new TypedProfileDtoToEntityMapper())
    {
    }

    public ProjectSettingsTypedProfileReader(ProfileMapper profileMapper, LegacyProfileToTypedProfileMapper legacyProfileToTypedProfileMapper, TypedProfileDtoToEntityMapper typedProfileDtoToEntityMapper)
    {
        _profileMapper = profileMapper;
        _legacyProfileToTypedProfileMapper = legacyProfileToTypedProfileMapper;
        _typedProfileDtoToEntityMapper = typedProfileDtoToEntityMapper;
    }

    /// <summary>
    /// The two sources are exclusive: when any typed list has an item, the legacy Profiles list is
    /// ignored even if it also holds items.
    /// </summary>
    public virtual IReadOnlyList<ProfileBaseEntity> Read(ProjectSettingsDTO projectSettings)
    {
        ArgumentNullException.ThrowIfNull(projectSettings);

        if (HasTypedProfiles(projectSettings))
        {
            return ReadTypedProfiles(projectSettings);
        }

        return ReadLegacyProfiles(projectSettings);
    }

    public virtual bool HasTypedProfiles(ProjectSettingsDTO projectSettings)
    {
        ArgumentNullException.ThrowIfNull(projectSettings);

        // A null list makes `?.Any()` yield null, and `== true` turns that into false.
        return projectSettings.SpeedyProfiles?.Any() == true
            || projectSettings.ReinForcedProfiles?.Any() == true
            || projectSettings.FortifiedProfiles?.Any() == true;
    }

    private IReadOnlyList<ProfileBaseEntity> ReadTypedProfiles(ProjectSettingsDTO projectSettings)
    {
        // Output order is all Speedy entities, then ReinForced, then Fortified, each in source
        // order; e.g. 1 Speedy and 2 Fortified profiles give three entities with the Speedy one
        // first.
        List<ProfileBaseEntity> profiles = [];

        profiles.AddRange((projectSettings.SpeedyProfiles ?? [])
            .Select((SpeedyProfileDTO profile) => _typedProfileDtoToEntityMapper.Map(profile)));

        profiles.AddRange((projectSettings.ReinForcedProfiles ?? [])
            .Select((ReinForcedProfileDTO profile) => _typedProfileDtoToEntityMapper.Map(profile)));

        profiles.AddRange((projectSettings.FortifiedProfiles ?? [])
            .Select((FortifiedProfileDTO profile) => _typedProfileDtoToEntityMapper.Map(profile)));

        return profiles;
    }

    private IReadOnlyList<ProfileBaseEntity> ReadLegacyProfiles(ProjectSettingsDTO projectSettings)
    {
        return (projectSettings.Profiles ?? [])
            .Select(MapLegacyProfile)
            .ToList();
    }

    private ProfileBaseEntity MapLegacyProfile(ProfileDTO profile)
    {
        var result = _legacyProfileToTypedProfileMapper.Map(_profileMapper.Map(profile));
        // The three ids are copied from the DTO after mapping, overwriting whatever the mapper
        // chain set on the result.
        result.CompanyId = profile.CompanyId;
        result.UserId = profile.UserId;
        result.ProjectId = profile.ProjectId;

        return result;
    }
}

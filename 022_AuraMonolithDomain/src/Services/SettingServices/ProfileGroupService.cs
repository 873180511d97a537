/*
 * Copies, creates, renames and deletes profile groups together with their legacy profiles, typed
 * profiles (speedy, reinforced, fortified) and profile materials. CreateAsync and DuplicateAsync
 * read a stored group, pick a name, approval flag and template id, and hand off to AddAsync.
 * AddAsync creates the new group and then copies each child kind from the origin scope into the
 * target scope. Typed profiles are cloned by reflection, and when the origin has no legacy
 * profiles, legacy ones are built from the typed copies so the new group still has them.
 * DeleteAsync removes children before the group itself, and for a group outside any project it
 * also removes that group's project-scoped copies.
 */
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Repositories;
using System.Linq;
using Aura.API.Contract;
using Aura.Models.Entities;
using Aura.Models.Entities.TypedProfiles;
using Aura.Models.Mappers;
using Profile = Aura.Monolith.Domain.Entities.Profile;
using ProfileMaterial = Aura.Monolith.Domain.Entities.ProfileMaterial;

namespace Aura.Monolith.Domain.Services.SettingServices;

public class ProfileGroupService
{
    /// <summary>
    /// The repositories are virtual get-only properties that only the public constructor sets; they
    /// stay null after the protected constructor unless a subclass overrides them.
    /// </summary>
    protected virtual IProfileGroupRepository _profileGroupRepository { get; }

    protected virtual IProfileRepository _profileRepository { get; }

    protected virtual ITypedProfileRepository _typedProfileRepository { get; }

    protected virtual IProfileMaterialRepository _profileMaterialRepository { get; }

    protected virtual IProjectRepository _projectRepository { get; }

    protected virtual ISettingSetRepository _settingSetRepository { get; }

    private readonly TypedProfileToLegacyProfileMapper _typedProfileToLegacyProfileMapper = new TypedProfileToLegacyProfileMapper();

    protected ProfileGroupService()
    {
    }

    public ProfileGroupService(
        IProfileGroupRepository profileGroupRepository,
        IProfileRepository profileRepository,
        ITypedProfileRepository typedProfileRepository,
        IProfileMaterialRepository profileMaterialRepository,
        IProjectRepository projectRepository,
        ISettingSetRepository settingSetRepository
    )
    {
        _profileGroupRepository = profileGroupRepository;
        _profileRepository = profileRepository;
        _typedProfileRepository = typedProfileRepository;
        _profileMaterialRepository = profileMaterialRepository;
        _projectRepository = projectRepository;
        _settingSetRepository = settingSetRepository;
    }

    public virtual async Task<ProfileGroup> CreateAsync(
        ScopedId targetId,
        string name,
        int printerType,
        bool isBelmetoApproved)
    {
        var newId = Guid.NewGuid();
        // The new group always gets a fresh id, so there is no stored group to copy from; the group
        // is created empty.
        targetId = targetId with { Id = newId };

        // isBelmetoApproved is not passed on; a group created here is never approved.
        return await _profileGroupRepository.CreateAsync(
            targetId,
            name,
            printerType,
            false,
            ProfileGroupSourceType.Belmeto,
            default(Guid?),
            default(Guid?)
        );
    }

    /// <summary>
    /// Copies a stored group into a new group in the same scope: the group at targetId is the
    /// source, and the copy gets a fresh Id.
    /// </summary>
    public virtual async Task<ProfileGroup> CreateAsync(ScopedId targetId, Guid? originalApTemplateId = null)
    {
        var profileGroup = await _profileGroupRepository.ReadByIdAsync(targetId);
        if (profileGroup == null)
        {
            throw new Exception($"Can't read {nameof(ProfileGroup)}");
        }

        // The Id is replaced before the name check below, so the stored Id and the new one differ
        // in practice and the copy is named "Copy of <name>".
        var newId = Guid.NewGuid();
        targetId = targetId with { Id = newId };

        // The origin scope is rebuilt from the stored group's own fields rather than from the
        // caller's targetId.
        var originId = new ScopedId(
            profileGroup.Id,
            profileGroup.CompanyId,
            profileGroup.UserId,
            profileGroup.ProjectId
        );

        var newName = profileGroup.Id != targetId.Id
            ? $"Copy of {profileGroup.Name}"
            : profileGroup.Name;

        // A copy made here is never approved, and the template id is passed through as given (null
        // when omitted).
        return await AddAsync(
            targetId,
            originId,
            newName,
            profileGroup.PrinterType,
            false,
            originalApTemplateId
        );
    }

    /// <summary>
    /// Copies the group at originId into targetId. Unlike CreateAsync, the caller chooses the
    /// target Id, and reusing the origin's Id keeps the name and the approval flag.
    /// </summary>
    public virtual async Task<ProfileGroup> DuplicateAsync(ScopedId originId, ScopedId targetId, Guid? originalApTemplateId = null)
    {
        var profileGroup = await _profileGroupRepository.ReadByIdAsync(originId);
        if (profileGroup == null)
        {
            throw new Exception($"Can't read {nameof(ProfileGroup)}");
        }

        var newName = profileGroup.Id != targetId.Id
            ? $"Copy of {profileGroup.Name}"
            : profileGroup.Name;

        var areSameProfilesGroup = profileGroup.Id == targetId.Id;
        // Approval carries over only when the target keeps the same Id. For example, an approved
        // group duplicated to a new Id becomes unapproved.
        var isBelmetoApproved = areSameProfilesGroup &&
                                   profileGroup.IsBelmetoApproved;

        // The template id falls back in this order: the argument, then the group's recorded
        // template, then the group's own Id if it is approved, then null. For example, with no
        // argument, no recorded template and approved group G, the copy's template is G.
        var newOriginalApTemplateId = originalApTemplateId
                                      ?? profileGroup.OriginalApTemplateId
                                      ?? (profileGroup is { IsBelmetoApproved: true }
                                          ? profileGroup.Id
                                          : default(Guid?));

        return await AddAsync(
            targetId,
            originId,
            newName,
            profileGroup.PrinterType,
            isBelmetoApproved,
            newOriginalApTemplateId
        );
    }

    /// <summary>
    /// Creates the group at targetId and copies every profile, typed profile and profile material
    /// of the origin group into it. It throws if the origin group can't be read, and it returns the
    /// new group with Profiles and ProfileMaterials filled in.
    /// </summary>
    public virtual async Task<ProfileGroup> AddAsync(
        ScopedId targetId,
        ScopedId originId,
        string name,
        int printerType,
        bool isBelmetoApproved,
        Guid? originalApTemplateId = null)
    {
        var originProfileGroup = await _profileGroupRepository.ReadByIdAsync(originId);
        if (originProfileGroup == null)
        {
            throw new Exception($"Can't read {nameof(ProfileGroup)}");
        }

        // 0. instantiateProjectTemplate needed to copy profiles from project with same KeyId's
        var instantiateProjectTemplate =
            originId.Id == targetId.Id && (originId.ProjectId is { } || targetId.ProjectId is { });

        // 1. create profileGroup
        var profileGroup = await _profileGroupRepository.CreateAsync(
            targetId,
            name,
            printerType,
            isBelmetoApproved,
            ProfileGroupSourceType.Belmeto,
            default(Guid?),
            originalApTemplateId
        );

        // 2. read profiles for create
        var originProfiles = await _profileRepository.ReadByProfileGroupIdAsync(originId.Id, true);

        // 3. create profiles
        var copiedProfiles = new List<Profile>();
        // Profiles keep their Ids whenever origin and target share an Id, whatever their projects;
        // otherwise each copy gets a new Id.
        foreach (var profile in originProfiles)
        {
            var profileId = originId.Id == targetId.Id
                ? profile.Id
                : Guid.NewGuid();

            // Company and user come from the source profile and the project comes from the target,
            // so each profile keeps its owner while moving into the target project.
            var profileTargetId = new ScopedId(
                profileId,
                profile.CompanyId,
                profile.UserId,
                targetId.ProjectId
            );

            // DeepCopy's three flags are passed as false. Name, group Id and group key are then
            // set explicitly so the copy points at the new group.
            var copiedProfile = profile.DeepCopy(
                profileTargetId,
                false,
                false,
                false
            );
            copiedProfile.Name = profile.Name;
            copiedProfile.ProfileGroupId = profileGroup.Id;
            copiedProfile.ProfileGroupKey = profileGroup.Key;

            copiedProfiles.Add(copiedProfile);
        }

        // The batch add is skipped when there is nothing to add.
        if (copiedProfiles.Count > 0)
        {
            await _profileRepository.AddAsync(copiedProfiles);
        }

        // Typed profiles are always copied. Their copies also serve as the source for legacy
        // profiles in the step below.
        var newTypedProfiles = await CopyTypedProfilesAsync(originId, targetId, profileGroup);

        // 4. в случае отсутсвия профилей делаем их конвертацией из типовых профилей. 
        if (copiedProfiles.Count == 0 && newTypedProfiles.Count > 0)
        {
            // Each converted profile keeps the Id generated for its typed copy.
            copiedProfiles = newTypedProfiles
                .Select(typedProfile => ToDomainLegacyProfile(typedProfile, profileGroup, targetId))
                .ToList();
            await _profileRepository.AddAsync(copiedProfiles);
        }

        // 5. read profileMaterials
        var originProfileMaterials = _profileMaterialRepository.ReadByProfileGroupId(originId).ToList();

        // 6. create profileMaterials
        var copiedProfileMaterials = new List<ProfileMaterial>();
        foreach (var profileMaterial in originProfileMaterials)
        {
            // Material Ids are kept only under instantiateProjectTemplate, which is narrower than
            // the profile rule: the Ids must match and at least one side must be project-scoped.
            var profileMaterialId =
                instantiateProjectTemplate
                    ? profileMaterial.Id
                    : Guid.NewGuid();

            // When a project template is instantiated, the material keeps its own key if that key
            // is positive and otherwise takes the origin group's key; in every other case it takes
            // the new group's key. For example, a template material with key 0 gets the origin
            // group's key.
            var key =
                instantiateProjectTemplate
                    ? profileMaterial.ProfileGroupKey > 0 
                        ? profileMaterial.ProfileGroupKey 
                        : originProfileGroup.Key
                    : profileGroup.Key;

            // Unlike profiles, materials take company, user and project all from the target.
            var profileMaterialTargetId = new ScopedId(
                profileMaterialId,
                targetId.CompanyId,
                targetId.UserId,
                targetId.ProjectId
            );

            // Materials are created one by one, each awaited before the next, not in one batch.
            var copiedProfileMaterial = await _profileMaterialRepository.CreateAsync(
                profileMaterialTargetId,
                profileGroup.Id,
                profileMaterial.PlasticId,
                profileMaterial.CompositeId,
                key
            );

            copiedProfileMaterials.Add(copiedProfileMaterial);
        }

        // The copies are attached to the returned group so callers get its children without
        // another read.
        profileGroup.Profiles = copiedProfiles;
        profileGroup.ProfileMaterials = copiedProfileMaterials;

        return profileGroup;
    }

    /// <summary>
    /// Reads the origin's speedy, reinforced and fortified profiles by group Id and clones each set
    /// for the target. It saves only the sets that are not empty and returns all clones as one list
    /// in that order.
    /// </summary>
    private async Task<List<ProfileBaseEntity>> CopyTypedProfilesAsync(ScopedId originId, ScopedId targetId,
        ProfileGroup newProfileGroup)
    {
        // ToList runs the lazy iterator once, which fixes the Ids generated there before the
        // clones are saved and returned; enumerating it again would generate new Ids.
        var copiedSpeedyProfiles =
            CopyTypedProfiles(
                    await _typedProfileRepository.ReadSpeedyByProfileGroupIdAsync(originId.Id, true),
                    targetId,
                    newProfileGroup
                )
                .ToList();

        var copiedReinForcedProfiles =
            CopyTypedProfiles(
                    await _typedProfileRepository.ReadReinForcedByProfileGroupIdAsync(originId.Id, true),
                    targetId,
                    newProfileGroup
                )
                .ToList();

        var copiedFortifiedProfiles =
            CopyTypedProfiles(
                    await _typedProfileRepository.ReadFortifiedByProfileGroupIdAsync(originId.Id, true),
                    targetId,
                    newProfileGroup
                )
                .ToList();

        if (copiedSpeedyProfiles.Count > 0)
        {
            await _typedProfileRepository.AddSpeedyAsync(copiedSpeedyProfiles);
        }

        if (copiedReinForcedProfiles.Count > 0)
        {
            await _typedProfileRepository.AddReinForcedAsync(copiedReinForcedProfiles);
        }

        if (copiedFortifiedProfiles.Count > 0)
        {
            await _typedProfileRepository.AddFortifiedAsync(copiedFortifiedProfiles);
        }

        return copiedSpeedyProfiles.Cast<ProfileBaseEntity>()
            .Concat(copiedReinForcedProfiles)
            .Concat(copiedFortifiedProfiles)
            .ToList();
    }

    /// <summary>
    /// Nothing is copied until the sequence is enumerated. Each clone gets a new Id, the target's
    /// company, user and project, the new group's Id and key, approval set to false and a null Key.
    /// </summary>
    private static IEnumerable<TProfile> CopyTypedProfiles<TProfile>(
        IEnumerable<TProfile> sourceProfiles,
        ScopedId targetId,
        ProfileGroup newProfileGroup)
        where TProfile : ProfileBaseEntity, new()
    {
        foreach (var sourceProfile in sourceProfiles)
        {
            var copiedProfile = CopyTypedProfile(sourceProfile);
            copiedProfile.Id = Guid.NewGuid();
            copiedProfile.CompanyId = targetId.CompanyId;
            copiedProfile.UserId = targetId.UserId;
            copiedProfile.ProjectId = targetId.ProjectId;
            copiedProfile.ProfileGroupId = newProfileGroup.Id;
            copiedProfile.ProfileGroupKey = newProfileGroup.Key;
            copiedProfile.IsBelmetoApproved = false;
            copiedProfile.Key = null;

            yield return copiedProfile;
        }
    }

    /// <summary>
    /// Makes a shallow clone by reflection: every public property that can be written is set from
    /// the readable property of the same name on the source. Source and target are the same type,
    /// so the names match; values of reference type are shared, not cloned.
    /// </summary>
    private static TProfile CopyTypedProfile<TProfile>(TProfile sourceProfile)
        where TProfile : ProfileBaseEntity, new()
    {
        var copiedProfile = new TProfile();
        var sourceProperties = typeof(TProfile)
            .GetProperties()
            .Where(property => property.CanRead)
            .ToDictionary(property => property.Name, StringComparer.Ordinal);

        foreach (var targetProperty in typeof(TProfile).GetProperties().Where(property => property.CanWrite))
        {
            if (!sourceProperties.TryGetValue(targetProperty.Name, out var sourceProperty))
            {
                continue;
            }

            if (!targetProperty.PropertyType.IsAssignableFrom(sourceProperty.PropertyType))
            {
                continue;
            }

            targetProperty.SetValue(copiedProfile, sourceProperty.GetValue(sourceProfile));
        }

        return copiedProfile;
    }

    /// <summary>
    /// Turns a copied typed profile into a domain Profile in the target's company, user and
    /// project, keeping the typed profile's Id.
    /// </summary>
    private Profile ToDomainLegacyProfile(
        ProfileBaseEntity typedProfile,
        ProfileGroup newProfileGroup,
        ScopedId targetId)
    {
        var legacyProfile = _typedProfileToLegacyProfileMapper.Map(typedProfile);
        // The group Id is set on the mapped model before FromAuraModel and again on the result,
        // along with the new group's key.
        legacyProfile.ProfileGroupId = newProfileGroup.Id;

        var profile = Profile.FromAuraModel(
            new ScopedId(
                typedProfile.Id,
                targetId.CompanyId,
                targetId.UserId,
                targetId.ProjectId),
            legacyProfile,
            false,
            false);
        profile.ProfileGroupId = newProfileGroup.Id;
        profile.ProfileGroupKey = newProfileGroup.Key;

        return profile;
    }

    /// <summary>
    /// Throws if the group can't be read in the given scope. The repository receives the loaded
    /// entity, not just the id.
    /// </summary>
    public virtual async Task UpdateNameAsync(ScopedId id, string newName)
    {
        var profileGroup = await _profileGroupRepository.ReadByIdAsync(id);
        if (profileGroup == null)
        {
            throw new Exception($"Can't read {nameof(ProfileGroup)}");
        }

        await _profileGroupRepository.UpdateNameAsync(profileGroup, newName);
    }

    /// <summary>
    /// Deletes a group and its children. It throws if the group is missing or approved.
    /// </summary>
    public virtual async Task DeleteAsync(ScopedId id)
    {
        var profileGroup = await _profileGroupRepository.ReadByIdAsync(id);
        if (profileGroup == null)
        {
            throw new Exception($"Can't read {nameof(ProfileGroup)}");
        }

        if (profileGroup.IsBelmetoApproved)
        {
            throw new Exception($"Deleting {nameof(profileGroup.IsBelmetoApproved)} profileGroup is not allowed");
        }

        var idsToDelete = new List<ScopedId> { id };

        // A group addressed without a project also takes down every project-scoped row with the
        // same Id, adding one ScopedId for each project found.
        if (id.ProjectId == null)
        {
            var profileGroupsByIdAndProjectNotNull =
                (await _profileGroupRepository.ReadByIdAndProjectNotNullAsync(id)).ToList();

            foreach (var profileGrp in profileGroupsByIdAndProjectNotNull)
            {
                if (profileGrp.ProjectId is { } projectId)
                {
                    var idWithProject = id with { ProjectId = projectId };
                    idsToDelete.Add(idWithProject);
                }
            }
        }

        // Distinct drops repeated scopes so each is handled once. In each scope, materials,
        // profiles and typed profiles go before the group row.
        foreach (var idToDelete in idsToDelete.Distinct())
        {
            // 1. read profileMaterials
            var profileMaterials = _profileMaterialRepository.ReadByProfileGroupId(idToDelete).ToList();

            if (profileMaterials.Count > 0)
            {
                // 2. delete profileMaterials
                await _profileMaterialRepository.DeleteAsync(profileMaterials);
            }

            // 3. read profiles
            var profiles = _profileRepository.ReadByProfileGroupId(idToDelete).ToList();

            if (profiles.Count > 0)
            {
                // 4. delete profiles
                await _profileRepository.DeleteAsync(profiles);
            }

            await _typedProfileRepository.DeleteByProfileGroupIdAsync(idToDelete);

            // The group already read is reused for the requested id, while the project copies are
            // read here; a copy that can't be read is skipped.
            profileGroup = idToDelete == id
                ? profileGroup
                : await _profileGroupRepository.ReadByIdAsync(idToDelete);

            if (profileGroup != null)
            {
                await _profileGroupRepository.DeleteAsync(profileGroup);
            }
        }
    }
}

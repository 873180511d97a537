/*
 * Imports a profile group from a JSON export file on disk and stores it under the caller's company
 * and user scope, together with its typed profiles and material links. Handle checks the path and
 * the file, normalizes the JSON text before deserializing it and normalizes the data again
 * afterwards, rejects data whose template type is not a profile group, and clears the approval
 * flag. It then decides whether to keep the file's IDs, replace an existing unapproved group that
 * has the same ID, or import a copy under fresh IDs. After that it creates the group, adds the
 * typed profiles through AddTypedProfilesAsync and recreates the material links.
 * BuildImportResponseAsync then reads everything back, so the response shows what was actually
 * stored. Failures inside Handle come back as an unsuccessful BaseResponse with a message instead
 * of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ProfileGroup;
using Aura.Monolith.API.Contract.Responses;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Mappers;
using ProfileMapper = Aura.Monolith.Domain.Mappers.ProfileMapper;
using ProfileMaterialMapper = Aura.Monolith.Domain.Mappers.ProfileMaterialMapper;
using Aura.Monolith.Domain.Repositories;
using Aura.Models.Serialization;
using Aura.Models.Mappers;

namespace Aura.Monolith.Domain.Handlers.Settings.ProfileGroup;

public class ImportProfileGroupHandler : IRequestHandler<RequestImportProfileGroup, BaseResponse<ImportProfileGroupResponse>>
{
    /// <summary>
    /// The dependencies are get-only virtual properties that only the public constructor assigns.
    /// The protected constructor leaves them unset, so a derived type built through it must
    /// override every property it uses.
    /// </summary>
    protected virtual IProfileGroupRepository _profileGroupRepository { get; }
    protected virtual IProfileRepository _profileRepository { get; }
    protected virtual ITypedProfileRepository _typedProfileRepository { get; }
    protected virtual IProfileMaterialRepository _profileMaterialRepository { get; }
    protected virtual ProfileGroupMapper _profileGroupMapper { get; }
    protected virtual ProfileMapper _profileMapper { get; }
    protected virtual ProfileMaterialMapper _profileMaterialMapper { get; }
    /// <summary>
    /// These two mappers are created per handler instance, not injected. The DTO-to-entity mapper
    /// is used only in AddTypedProfilesAsync, and the entity-to-DTO mapper only in
    /// BuildImportResponseAsync.
    /// </summary>
    private readonly Aura.Models.Mappers.TypedProfileDtoToEntityMapper _typedProfileDtoToEntityMapper = new();
    private readonly Aura.Models.Mappers.TypedProfileEntityToDtoMapper _typedProfileEntityToDtoMapper = new();

    protected ImportProfileGroupHandler()
    {
    }

    public ImportProfileGroupHandler(
        IProfileGroupRepository profileGroupRepository,
        IProfileRepository profileRepository,
        ITypedProfileRepository typedProfileRepository,
        IProfileMaterialRepository profileMaterialRepository,
        ProfileGroupMapper profileGroupMapper,
        ProfileMapper profileMapper,
        ProfileMaterialMapper profileMaterialMapper)
    {
        _profileGroupRepository = profileGroupRepository;
        _profileRepository = profileRepository;
        _typedProfileRepository = typedProfileRepository;
        _profileMaterialRepository = profileMaterialRepository;
        _profileGroupMapper = profileGroupMapper;
        _profileMapper = profileMapper;
        _profileMaterialMapper = profileMaterialMapper;
    }

    public async Task<BaseResponse<ImportProfileGroupResponse>> Handle(RequestImportProfileGroup request, CancellationToken cancellationToken)
    {
        try
        {
            // An empty or whitespace-only path is rejected before the file system is touched.
            if (string.IsNullOrWhiteSpace(request.FilePath))
            {
                return new BaseResponse<ImportProfileGroupResponse>(false, null, "FilePath must be provided");
            }

            if (!File.Exists(request.FilePath))
            {
                return new BaseResponse<ImportProfileGroupResponse>(false, null, "File not found");
            }

            // The read honours the cancellation token. A cancelled or failed read ends in the
            // general catch and becomes an unsuccessful response.
            var rawJson = await File.ReadAllTextAsync(request.FilePath, cancellationToken);
            // Case-insensitive matching lets property names in the file differ in case from the
            // DTO properties.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            };
            // The text is normalized twice before deserializing, with NormalizeReadJson applied
            // first and the legacy interface-units pass applied to its output. Malformed JSON
            // throws a JsonException, which the first catch handles. The JSON literal null
            // deserializes to null and is caught by the next check.
            var data = JsonSerializer.Deserialize<ImportProfileGroupData>(
                SupportProfileJsonCompatibility.NormalizeLegacyInterfaceUnitsReadJson(
                    SupportProfileJsonCompatibility.NormalizeReadJson(rawJson)),
                options);

            if (data == null)
            {
                return new BaseResponse<ImportProfileGroupResponse>(false, null, "Invalid export data");
            }

            // The comparison is ordinal and ignores case, so "profilegroup" passes. A missing
            // TemplateType is null and fails the check.
            if (!string.Equals(data.TemplateType, "ProfileGroup", StringComparison.OrdinalIgnoreCase))
            {
                return new BaseResponse<ImportProfileGroupResponse>(false, null, "Invalid template type");
            }

            data = new ProfileGroupProfileJsonNormalizer().Normalize(data);

            // The group is always created unapproved, because this cleared flag is what
            // CreateAsync receives below.
            if (data.ProfileGroup.IsBelmetoApproved)
            {
                data = data with
                {
                    ProfileGroup = data.ProfileGroup with { IsBelmetoApproved = false }
                };
            }

            // The list is rebuilt only when at least one profile is approved. Order is kept:
            // unapproved profiles pass through unchanged, and each approved one is replaced by a
            // record copy with the flag set to false.
            if (data.Profiles.Any(p => p.IsBelmetoApproved))
            {
                data = data with
                {
                    Profiles = data.Profiles.Select(p =>
                    {
                        if (!p.IsBelmetoApproved)
                        {
                            return p;
                        }

                        return p with { IsBelmetoApproved = false };
                    }).ToList()
                };
            }

            // This check runs before any repository read or write, so rejecting here leaves stored
            // data untouched.
            if (data.ProfileMaterials == null)
            {
                return new BaseResponse<ImportProfileGroupResponse>(false, null, "ProfileMaterials must be provided");
            }

            // First, try to find an existing profile group with the same ID from the file
            var existing = await _profileGroupRepository.ReadByIdAsync(new ScopedId(
                data.ProfileGroup.Id,
                request.CompanyId,
                request.UserId));
            // The group ID from the file is reused unless a same-ID group already exists and
            // Overwrite is false or that group is approved; then a fresh ID is generated and
            // remapEntityIds switches every child ID to new values as well.
            var targetGroupId = data.ProfileGroup.Id;
            bool remapEntityIds = false;

            // Three outcomes: no existing group keeps the file IDs; existing without Overwrite, or
            // an existing approved group, creates a copy with new IDs; existing unapproved with
            // Overwrite deletes and recreates under the same ID.
            if (existing != null && (!request.Overwrite || existing.IsBelmetoApproved))
            {
                // Same ID exists, but overwrite=false or group is approved: create new ID
                targetGroupId = Guid.NewGuid();
                remapEntityIds = true;
            }
            else if (existing != null && !existing.IsBelmetoApproved && request.Overwrite)
            {
                // Overwrite mode: delete the existing group first to avoid key conflicts
                // Note: We use the same ID since we're overwriting (not creating new)
                var existingProfiles = (await _profileRepository.ReadByProfileGroupIdAsync(existing.Id, true)).ToList();
                // Delete calls are skipped for empty lists. The children (profiles, typed
                // profiles, materials) are removed before the group row that they reference by ID.
                if (existingProfiles.Count > 0)
                {
                    await _profileRepository.DeleteAsync(existingProfiles);
                }

                await _typedProfileRepository.DeleteByProfileGroupIdAsync(new ScopedId(
                    existing.Id,
                    request.CompanyId,
                    request.UserId));
                    
                // Unlike the other reads here, this material read is synchronous.
                var existingMaterials = _profileMaterialRepository.ReadByProfileGroupId(new ScopedId(
                    existing.Id,
                    request.CompanyId,
                    request.UserId)).ToList();
                if (existingMaterials.Count > 0)
                {
                    await _profileMaterialRepository.DeleteAsync(existingMaterials);
                }
                await _profileGroupRepository.DeleteAsync(existing);
                // If existing.IsBelmetoApproved == true, this block is skipped (no deletion)
            }

            // Create the profile group using repository
            var scopedGroupId = new ScopedId(targetGroupId, request.CompanyId, request.UserId);
            // The source type is always ManualCreate, whatever the file contained. The created
            // entity's Id and Key are used from here on instead of the file's values.
            var createdGroup = await _profileGroupRepository.CreateAsync(
                scopedGroupId,
                data.ProfileGroup.Name,
                data.ProfileGroup.PrinterType,
                data.ProfileGroup.IsBelmetoApproved,
                ProfileGroupSourceType.ManualCreate);

            // Re-map typed profile IDs to generated group and profile identifiers.
            var profileIdMap = new Dictionary<Guid, Guid>();
            // The map is filled only when remapping. Otherwise it stays empty and
            // AddTypedProfilesAsync keeps the file's IDs. Distinct gives each old ID exactly one
            // new value, so if ID A appears in two of the typed lists, both entries receive the
            // same new ID B and still share an ID after import.
            if (remapEntityIds)
            {
                foreach (var oldProfileId in (data.SpeedyProfiles ?? new List<Aura.Models.DTO.Settings.TypedProfiles.SpeedyProfileDTO>())
                    .Select(profile => profile.Id)
                    .Concat((data.ReinForcedProfiles ?? new List<Aura.Models.DTO.Settings.TypedProfiles.ReinForcedProfileDTO>())
                        .Select(profile => profile.Id))
                    .Concat((data.FortifiedProfiles ?? new List<Aura.Models.DTO.Settings.TypedProfiles.FortifiedProfileDTO>())
                        .Select(profile => profile.Id))
                    .Distinct())
                {
                    profileIdMap[oldProfileId] = Guid.NewGuid();
                }
            }

            // False is passed for isBelmetoApproved, so every imported typed profile is stored
            // unapproved whatever the file said.
            await AddTypedProfilesAsync(
                data,
                createdGroup,
                request.CompanyId,
                request.UserId,
                profileIdMap,
                remapEntityIds,
                false);

            // Recreate profile material relations
            foreach (var mat in data.ProfileMaterials)
            {
                // Material IDs are regenerated one by one when remapping. No map is kept for them
                // because nothing else in the import refers to a material ID.
                var materialId = remapEntityIds ? Guid.NewGuid() : mat.Id;
                // Each link is attached to the created group's Id and Key, not to the group ID in
                // the file.
                await _profileMaterialRepository.CreateAsync(
                    new ScopedId(materialId, request.CompanyId, request.UserId),
                    createdGroup.Id,
                    mat.PlasticId,
                    mat.CompositeId,
                    createdGroup.Key);
            }

            // Return the actual saved data
            var savedData = await BuildImportResponseAsync(createdGroup);
            return new BaseResponse<ImportProfileGroupResponse>(true, savedData);
        }
        catch (JsonException jex)
        {
            // Only the exception message goes to the console. The caller receives a fixed, general
            // message instead.
            Console.WriteLine($"Import profile group JSON failed: {jex.Message}");
            return new BaseResponse<ImportProfileGroupResponse>(false, null, "Invalid export data: JSON contains unexpected fields or invalid values");
        }
        catch (Exception ex)
        {
            // Every other exception, including cancellation and repository failures, becomes an
            // unsuccessful response carrying the exception's own message.
            return new BaseResponse<ImportProfileGroupResponse>(false, null, ex.Message);
        }
    }

    /// <summary>
    /// Builds the response from what is stored for the group rather than from the import data, so
    /// any normalization the repositories applied is visible to the caller. The three typed lists
    /// are read one after another by group ID, and the materials are read with the group's scoped
    /// ID.
    /// </summary>
    internal async Task<ImportProfileGroupResponse> BuildImportResponseAsync(Entities.ProfileGroup profileGroup)
    {
        var speedyProfileEntities = await _typedProfileRepository.ReadSpeedyByProfileGroupIdAsync(profileGroup.Id);
        var reinForcedProfileEntities = await _typedProfileRepository.ReadReinForcedByProfileGroupIdAsync(profileGroup.Id);
        var fortifiedProfileEntities = await _typedProfileRepository.ReadFortifiedByProfileGroupIdAsync(profileGroup.Id);

        var speedyProfiles = speedyProfileEntities.Select(e => _typedProfileEntityToDtoMapper.Map(e)).ToList();
        var reinForcedProfiles = reinForcedProfileEntities.Select(e => _typedProfileEntityToDtoMapper.Map(e)).ToList();
        var fortifiedProfiles = fortifiedProfileEntities.Select(e => _typedProfileEntityToDtoMapper.Map(e)).ToList();

        var profileMaterials = _profileMaterialRepository.ReadByProfileGroupId(profileGroup.GetScopedId())
            .Select(pm => _profileMaterialMapper.Map(pm)).ToList();

        return new ImportProfileGroupResponse(
            ProfileGroup: _profileGroupMapper.Map(profileGroup),
            ProfileMaterials: profileMaterials,
            SpeedyProfiles: speedyProfiles,
            ReinForcedProfiles: reinForcedProfiles,
            FortifiedProfiles: fortifiedProfiles);
    }

    /// <summary>
    /// Converts the three typed profile lists into entities and adds them, treating a null list as
    /// empty. Each DTO copy is given a possibly remapped ID, the caller's company and user, no
    /// project, the created group's Id and Key, and the approval value that was passed in. When
    /// remapping, every ID is found in the map, because Handle built the map from these same lists.
    /// For example, file ID A maps to B and the entity is stored as B. When not remapping, the
    /// lookup is skipped and A is kept.
    /// </summary>
    private async Task AddTypedProfilesAsync(
        ImportProfileGroupData data,
        Entities.ProfileGroup profileGroup,
        Guid companyId,
        Guid userId,
        IReadOnlyDictionary<Guid, Guid> profileIdMap,
        bool remapEntityIds,
        bool isBelmetoApproved)
    {
        // Import speedy profiles using mapper to convert JSON DTOs to entities
        var speedyEntities = (data.SpeedyProfiles ?? [])
            .Select(profile => _typedProfileDtoToEntityMapper.Map(profile with
            {
                Id = remapEntityIds && profileIdMap.TryGetValue(profile.Id, out var mappedId) ? mappedId : profile.Id,
                CompanyId = companyId,
                UserId = userId,
                ProjectId = null,
                ProfileGroupId = profileGroup.Id,
                ProfileGroupKey = profileGroup.Key,
                IsBelmetoApproved = isBelmetoApproved
            }))
            .ToList();

        // Import reinForced profiles using mapper to convert JSON DTOs to entities
        var reinForcedProfiles = (data.ReinForcedProfiles ?? [])
            .Select(profile => _typedProfileDtoToEntityMapper.Map(profile with
            {
                Id = remapEntityIds && profileIdMap.TryGetValue(profile.Id, out var mappedId) ? mappedId : profile.Id,
                CompanyId = companyId,
                UserId = userId,
                ProjectId = null,
                ProfileGroupId = profileGroup.Id,
                ProfileGroupKey = profileGroup.Key,
                IsBelmetoApproved = isBelmetoApproved
            }))
            .ToList();

        // Import fortified profiles using mapper to convert JSON DTOs to entities
        var fortifiedProfiles = (data.FortifiedProfiles ?? [])
            .Select(profile => _typedProfileDtoToEntityMapper.Map(profile with
            {
                Id = remapEntityIds && profileIdMap.TryGetValue(profile.Id, out var mappedId) ? mappedId : profile.Id,
                CompanyId = companyId,
                UserId = userId,
                ProjectId = null,
                ProfileGroupId = profileGroup.Id,
                ProfileGroupKey = profileGroup.Key,
                IsBelmetoApproved = isBelmetoApproved
            }))
            .ToList();

        // Now add the mapped entities
        if (speedyEntities.Count > 0)
        {
            // Empty lists cause no repository call. The three lists are added in a fixed order:
            // speedy, then reinforced, then fortified.
            await _typedProfileRepository.AddSpeedyAsync(speedyEntities);
        }
        if (reinForcedProfiles.Count > 0)
        {
            await _typedProfileRepository.AddReinForcedAsync(reinForcedProfiles);
        }
        if (fortifiedProfiles.Count > 0)
        {
            await _typedProfileRepository.AddFortifiedAsync(fortifiedProfiles);
        }
    }

    /// <summary>
    /// Each member returns the name of the handler property with the same name as a string, for
    /// code that needs those names as text.
    /// </summary>
    public static class PrivateNames
    {
        public static string _profileGroupRepository => nameof(_profileGroupRepository);
        public static string _profileRepository => nameof(_profileRepository);
        public static string _typedProfileRepository => nameof(_typedProfileRepository);
        public static string _profileMaterialRepository => nameof(_profileMaterialRepository);
        public static string _profileGroupMapper => nameof(_profileGroupMapper);
        public static string _profileMapper => nameof(_profileMapper);
    }
}

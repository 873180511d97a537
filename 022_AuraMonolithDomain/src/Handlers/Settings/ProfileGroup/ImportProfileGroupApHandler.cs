/*
 * Imports an exported profile group JSON file into the requesting company and user's scope as AP
 * data. It either creates the whole group or merges into an existing approved group with the same
 * Id. Handle reads and normalizes the file, then branches: with no stored group,
 * AddApProfileGroupAsync creates the group, its profiles, typed profiles and materials; with an
 * approved group, Handle overwrites stored profiles matched by print mode and then adds typed
 * profiles. Both paths call AddTypedProfilesForTargetAsync, where MapForTarget first borrows Ids
 * and names from the group's regular profiles and KeepStoredTypedProfiles then lets already stored
 * typed profiles override them. Every failure, including thrown exceptions, comes back as an
 * unsuccessful BaseResponse with a message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Models.DTO.Settings.TypedProfiles;
using Aura.Models.Entities.TypedProfiles;
using Aura.Models.Mappers;
using Aura.Models.Serialization;
using Aura.Monolith.API.Contract.Requests.Settings.ProfileGroup;
using Aura.Monolith.API.Contract.Responses;
using Aura.Monolith.Domain.Mappers;
using ProfileMapper = Aura.Monolith.Domain.Mappers.ProfileMapper;
using ProfileMaterialMapper = Aura.Monolith.Domain.Mappers.ProfileMaterialMapper;
using Aura.Monolith.Domain.Repositories;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ProfileGroup
{
    public partial class ImportProfileGroupApHandler : IRequestHandler<RequestImportProfileGroupAp, BaseResponse<ImportProfileGroupResponse>>
    {
        /// <summary>
        /// These are protected virtual get-only properties: the public constructor fills them,
        /// while the protected parameterless one leaves them null, so a derived class built through
        /// that constructor has to override each one it uses.
        /// </summary>
        protected virtual IProfileGroupRepository _profileGroupRepository { get; }
        protected virtual IProfileRepository _profileRepository { get; }
        protected virtual ITypedProfileRepository _typedProfileRepository { get; }
        protected virtual IProfileMaterialRepository _profileMaterialRepository { get; }
        protected virtual ProfileMapper _profileMapper { get; }
        protected virtual ProfileGroupMapper _profileGroupMapper { get; }
        protected virtual ProfileMaterialMapper _profileMaterialMapper { get; }
        /// <summary>
        /// The typed-profile mappers are created per handler instance rather than passed to the
        /// constructor.
        /// </summary>
        private readonly TypedProfileDtoToEntityMapper _typedProfileDtoToEntityMapper = new();
        private readonly TypedProfileEntityToDtoMapper _typedProfileEntityToDtoMapper = new();

        protected ImportProfileGroupApHandler() { }

        public ImportProfileGroupApHandler(
            IProfileGroupRepository profileGroupRepository,
            IProfileRepository profileRepository,
            ITypedProfileRepository typedProfileRepository,
            IProfileMaterialRepository profileMaterialRepository,
            ProfileMapper profileMapper,
            ProfileGroupMapper profileGroupMapper,
            ProfileMaterialMapper profileMaterialMapper)
        {
            _profileGroupRepository = profileGroupRepository;
            _profileRepository = profileRepository;
            _typedProfileRepository = typedProfileRepository;
            _profileMaterialRepository = profileMaterialRepository;
            _profileMapper = profileMapper;
            _profileGroupMapper = profileGroupMapper;
            _profileMaterialMapper = profileMaterialMapper;
        }

        public async Task<BaseResponse<ImportProfileGroupResponse>> Handle(RequestImportProfileGroupAp request, CancellationToken cancellationToken)
        {
            try
            {
                // A blank path, a missing file and malformed JSON all throw from here and land in
                // the catch blocks below; the cancellation token reaches only this file read, not
                // the repository calls.
                var exportData = await ReadExportDataAsync(request.FilePath, cancellationToken);
                // A null result, which is what the JSON literal null gives, is rejected with the
                // same message as a wrong template type; the comparison ignores case, so
                // "profilegroup" passes.
                if (exportData == null || !string.Equals(exportData.TemplateType, "ProfileGroup", StringComparison.OrdinalIgnoreCase))
                {
                    return new BaseResponse<ImportProfileGroupResponse>(false, null, "Invalid template type", null, null);
                }
                // Normalization runs only after the template check, and its result replaces
                // exportData, so every later step sees the normalized data.
                exportData = new ProfileGroupProfileJsonNormalizer().Normalize(exportData);

                // Materials are required on both paths, though only the create path stores them;
                // an empty list passes this check.
                if (exportData.ProfileMaterials == null)
                {
                    return new BaseResponse<ImportProfileGroupResponse>(false, null, "ProfileMaterials must be provided", null, null);
                }

                // The group Id comes from the file, but company and user come from the request, so
                // the same file imported by another user targets that user's own group.
                var scopedGroupId = new ScopedId(exportData.ProfileGroup.Id, request.CompanyId, request.UserId);
                var targetGroup = await _profileGroupRepository.ReadByIdAsync(scopedGroupId);
                if (targetGroup == null)
                {
                    return await AddApProfileGroupAsync(request, exportData);
                }

                // An existing group that is not approved is never merged into.
                if (!targetGroup.IsBelmetoApproved)
                {
                    return new BaseResponse<ImportProfileGroupResponse>(false, null, "Existing profile group must be AP data", null, null);
                }

                var profiles = exportData.Profiles;
                // Null and empty print modes share one key, so a profile with no print mode and
                // one with "" count as duplicates and are reported as <empty>; comparison is
                // ordinal, so "Fast" and "fast" stay distinct.
                var duplicatePrintModes = profiles
                    .GroupBy(p => p.PrintMode ?? string.Empty, StringComparer.Ordinal)
                    .Where(g => g.Count() > 1)
                    .Select(g => string.IsNullOrEmpty(g.Key) ? "<empty>" : g.Key)
                    .ToList();
                if (duplicatePrintModes.Count > 0)
                {
                    return new BaseResponse<ImportProfileGroupResponse>(false, null, $"Imported profile group contains duplicate PrintMode values: {string.Join(", ", duplicatePrintModes)}", null, null);
                }

                // ToDictionary would throw on a repeated key; the duplicate check above rules that
                // out.
                var importedByPrintMode = profiles.ToDictionary(p => p.PrintMode ?? string.Empty, StringComparer.Ordinal);
                // Only stored profiles in exactly the group's company, user and project scope are
                // candidates for overwriting.
                var targetProfiles = (await _profileRepository.ReadByProfileGroupIdAsync(targetGroup.Id, isDeep: true))
                    .Where(p => p.CompanyId == targetGroup.CompanyId && p.UserId == targetGroup.UserId && p.ProjectId == targetGroup.ProjectId)
                    .ToList();
                // Stored profiles with no imported counterpart stay as they are, and imported
                // profiles with no stored counterpart are not added on this path.
                foreach (var targetProfile in targetProfiles)
                {
                    if (importedByPrintMode.TryGetValue(targetProfile.PrintMode ?? string.Empty, out var importedProfile))
                    {
                        // The imported settings are taken, but Id, scope, approval flag and both
                        // names stay those of the stored profile.
                        var mapped = _profileMapper.Map(importedProfile with
                        {
                            Id = targetProfile.Id,
                            CompanyId = targetProfile.CompanyId,
                            UserId = targetProfile.UserId,
                            ProjectId = targetProfile.ProjectId,
                            IsBelmetoApproved = targetProfile.IsBelmetoApproved,
                            Name = targetProfile.Name,
                            NameOver = targetProfile.NameOver
                        });
                        // Keys, group link and print mode are set on the mapped entity after
                        // mapping, so they match the stored row exactly.
                        mapped.Key = targetProfile.Key;
                        mapped.ProfileGroupKey = targetProfile.ProfileGroupKey;
                        mapped.ProfileGroupId = targetProfile.ProfileGroupId;
                        mapped.PrintMode = targetProfile.PrintMode;
                        await _profileRepository.ApplyChangesAsync(targetProfile, mapped);
                    }
                }

                // Typed profiles are matched against the filtered stored profiles, not the
                // imported ones.
                await AddTypedProfilesForTargetAsync(exportData, targetGroup, targetProfiles, isBelmetoApproved: true);

                var response = await BuildImportResponseAsync(targetGroup);
                return new BaseResponse<ImportProfileGroupResponse>(true, response, null, null, null);
            }
            catch (JsonException ex)
            {
                // Deserialization errors are written to the console and replaced with a fixed
                // message for the caller.
                Console.WriteLine($"Import AP profile group JSON failed: {ex.Message}");
                return new BaseResponse<ImportProfileGroupResponse>(false, null, "Invalid export data: JSON contains unexpected fields or invalid values", null, null);
            }
            catch (Exception ex)
            {
                // Any other exception, including the argument and file errors from
                // ReadExportDataAsync, returns its own message.
                return new BaseResponse<ImportProfileGroupResponse>(false, null, ex.Message, null, null);
            }
        }

        /// <summary>
        /// Creates a new approved group from the import data, with every profile, typed profile and
        /// material placed in the requester's scope.
        /// </summary>
        private async Task<BaseResponse<ImportProfileGroupResponse>> AddApProfileGroupAsync(
            RequestImportProfileGroupAp request,
            ImportProfileGroupData data)
        {
            var scopedGroupId = new ScopedId(data.ProfileGroup.Id, request.CompanyId, request.UserId);
            var existingGroup = await _profileGroupRepository.ReadByIdAsync(scopedGroupId);
            // Returns a failure instead of creating a second group when one is already stored
            // under this scoped Id.
            if (existingGroup != null)
            {
                return new BaseResponse<ImportProfileGroupResponse>(false, null, "AP profile group already exists", null, null);
            }

            // The new group is always marked approved and recorded as manually created.
            var createdGroup = await _profileGroupRepository.CreateAsync(
                scopedGroupId,
                data.ProfileGroup.Name,
                data.ProfileGroup.PrinterType,
                isBelmetoApproved: true,
                sourceType: Domain.Entities.ProfileGroupSourceType.ManualCreate);

            var profilesToAdd = new List<Domain.Entities.Profile>();
            foreach (var profileDto in data.Profiles)
            {
                // Each profile moves into the requester's scope with no project and is marked
                // approved; its group Id and Key are set after mapping from the created group.
                var mapped = _profileMapper.Map(profileDto with
                {
                    CompanyId = request.CompanyId,
                    UserId = request.UserId,
                    ProjectId = null,
                    IsBelmetoApproved = true
                });
                mapped.ProfileGroupId = createdGroup.Id;
                mapped.ProfileGroupKey = createdGroup.Key;
                profilesToAdd.Add(mapped);
            }

            // An import with no profiles skips the repository add.
            if (profilesToAdd.Count > 0)
            {
                await _profileRepository.AddAsync(profilesToAdd);
            }

            // Typed profiles are matched against the profiles just built, so a typed profile whose
            // print mode matches one of them takes that profile's Id and names.
            await AddTypedProfilesForTargetAsync(data, createdGroup, profilesToAdd, isBelmetoApproved: true);

            // Each material gets a scoped Id in the requester's scope and is tied to the created
            // group by both its Id and its Key.
            foreach (var profileMaterialDto in data.ProfileMaterials)
            {
                await _profileMaterialRepository.CreateAsync(
                    new ScopedId(profileMaterialDto.Id, request.CompanyId, request.UserId),
                    createdGroup.Id,
                    profileMaterialDto.PlasticId,
                    profileMaterialDto.CompositeId,
                    createdGroup.Key);
            }

            var response = await BuildImportResponseAsync(createdGroup);
            return new BaseResponse<ImportProfileGroupResponse>(true, response, null, null, null);
        }

        /// <summary>
        /// Builds typed profile entities of all three kinds for the given group, aligns their Ids
        /// and names with existing regular and typed profiles by print mode, then adds each
        /// non-empty kind.
        /// </summary>
        private async Task AddTypedProfilesForTargetAsync(
            ImportProfileGroupData data,
            Domain.Entities.ProfileGroup profileGroup,
            IEnumerable<Domain.Entities.Profile> targetProfiles,
            bool isBelmetoApproved)
        {
            // When several profiles share a print mode, the first in enumeration order is used.
            var targetByPrintMode = targetProfiles
                .GroupBy(profile => profile.PrintMode ?? string.Empty, StringComparer.Ordinal)
                .ToDictionary(group => group.Key, group => group.First(), StringComparer.Ordinal);

            // A list missing from the file is treated as empty.
            var speedyProfiles = (data.SpeedyProfiles ?? new List<Models.DTO.Settings.TypedProfiles.SpeedyProfileDTO>())
                .Select(profile => _typedProfileDtoToEntityMapper.Map(MapForTarget(profile, profileGroup, targetByPrintMode, isBelmetoApproved)))
                .ToList();
            var reinForcedProfiles = (data.ReinForcedProfiles ?? new List<Models.DTO.Settings.TypedProfiles.ReinForcedProfileDTO>())
                .Select(profile => _typedProfileDtoToEntityMapper.Map(MapForTarget(profile, profileGroup, targetByPrintMode, isBelmetoApproved)))
                .ToList();
            var fortifiedProfiles = (data.FortifiedProfiles ?? new List<Models.DTO.Settings.TypedProfiles.FortifiedProfileDTO>())
                .Select(profile => _typedProfileDtoToEntityMapper.Map(MapForTarget(profile, profileGroup, targetByPrintMode, isBelmetoApproved)))
                .ToList();

            // This runs after MapForTarget, so a stored typed profile's Id and Name replace those
            // borrowed from the regular profile. Example: a speedy entry with print mode Fast, a
            // regular Fast profile with Id A and a stored speedy Fast profile with Id B ends up
            // with Id B.
            KeepStoredTypedProfiles(speedyProfiles, await _typedProfileRepository.ReadSpeedyByProfileGroupIdAsync(profileGroup.Id), profileGroup);
            KeepStoredTypedProfiles(reinForcedProfiles, await _typedProfileRepository.ReadReinForcedByProfileGroupIdAsync(profileGroup.Id), profileGroup);
            KeepStoredTypedProfiles(fortifiedProfiles, await _typedProfileRepository.ReadFortifiedByProfileGroupIdAsync(profileGroup.Id), profileGroup);

            // Kinds with no entries skip the add call.
            if (speedyProfiles.Count > 0)
            {
                await _typedProfileRepository.AddSpeedyAsync(speedyProfiles);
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
        /// A profile whose print mode the group already holds a typed profile of this kind for takes
        /// that profile's Id, name and override name, so the store overwrites it rather than adding
        /// a second one.
        /// </summary>
        internal static void KeepStoredTypedProfiles<TProfile>(List<TProfile> profiles, IEnumerable<TProfile> stored, Domain.Entities.ProfileGroup profileGroup)
            where TProfile : ProfileBaseEntity
        {
            // Stored typed profiles outside the group's company, user and project are ignored, and
            // duplicate print modes resolve to the first one.
            var storedByPrintMode = stored
                .Where(p => p.CompanyId == profileGroup.CompanyId && p.UserId == profileGroup.UserId && p.ProjectId == profileGroup.ProjectId)
                .GroupBy(p => p.PrintMode ?? string.Empty, StringComparer.Ordinal)
                .ToDictionary(group => group.Key, group => group.First(), StringComparer.Ordinal);
            foreach (var profile in profiles)
            {
                // Id and Name always come from the stored profile, but NameOver keeps the incoming
                // value when the stored one is null.
                if (storedByPrintMode.TryGetValue(profile.PrintMode ?? string.Empty, out var storedProfile))
                {
                    (profile.Id, profile.Name, profile.NameOver) = (storedProfile.Id, storedProfile.Name, storedProfile.NameOver ?? profile.NameOver);
                }
            }
        }

        /// <summary>
        /// Moves a speedy DTO into the group's scope and approval state and borrows Id, Name and
        /// NameOver from the regular profile with the same print mode. Each borrowed value falls
        /// back to the DTO's own when no profile matches or the profile's value is null.
        /// </summary>
        private static SpeedyProfileDTO MapForTarget(
            SpeedyProfileDTO profile,
            Domain.Entities.ProfileGroup profileGroup,
            IReadOnlyDictionary<string, Domain.Entities.Profile> targetByPrintMode,
            bool isBelmetoApproved)
        {
            var targetProfile = ResolveTargetProfile(profile.PrintMode, targetByPrintMode);
            return profile with
            {
                Id = targetProfile?.Id ?? profile.Id,
                CompanyId = profileGroup.CompanyId,
                UserId = profileGroup.UserId,
                ProjectId = profileGroup.ProjectId,
                ProfileGroupId = profileGroup.Id,
                ProfileGroupKey = profileGroup.Key,
                IsBelmetoApproved = isBelmetoApproved,
                Name = targetProfile?.Name ?? profile.Name,
                NameOver = targetProfile?.NameOver ?? profile.NameOver
            };
        }

        /// <summary>
        /// Same rules as the speedy overload, applied to ReinForcedProfileDTO.
        /// </summary>
        private static ReinForcedProfileDTO MapForTarget(
            ReinForcedProfileDTO profile,
            Domain.Entities.ProfileGroup profileGroup,
            IReadOnlyDictionary<string, Domain.Entities.Profile> targetByPrintMode,
            bool isBelmetoApproved)
        {
            var targetProfile = ResolveTargetProfile(profile.PrintMode, targetByPrintMode);
            return profile with
            {
                Id = targetProfile?.Id ?? profile.Id,
                CompanyId = profileGroup.CompanyId,
                UserId = profileGroup.UserId,
                ProjectId = profileGroup.ProjectId,
                ProfileGroupId = profileGroup.Id,
                ProfileGroupKey = profileGroup.Key,
                IsBelmetoApproved = isBelmetoApproved,
                Name = targetProfile?.Name ?? profile.Name,
                NameOver = targetProfile?.NameOver ?? profile.NameOver
            };
        }

        /// <summary>
        /// Same rules as the speedy overload, applied to FortifiedProfileDTO.
        /// </summary>
        private static FortifiedProfileDTO MapForTarget(
            FortifiedProfileDTO profile,
            Domain.Entities.ProfileGroup profileGroup,
            IReadOnlyDictionary<string, Domain.Entities.Profile> targetByPrintMode,
            bool isBelmetoApproved)
        {
            var targetProfile = ResolveTargetProfile(profile.PrintMode, targetByPrintMode);
            return profile with
            {
                Id = targetProfile?.Id ?? profile.Id,
                CompanyId = profileGroup.CompanyId,
                UserId = profileGroup.UserId,
                ProjectId = profileGroup.ProjectId,
                ProfileGroupId = profileGroup.Id,
                ProfileGroupKey = profileGroup.Key,
                IsBelmetoApproved = isBelmetoApproved,
                Name = targetProfile?.Name ?? profile.Name,
                NameOver = targetProfile?.NameOver ?? profile.NameOver
            };
        }

        /// <summary>
        /// A null print mode is looked up as the empty string, matching how
        /// AddTypedProfilesForTargetAsync builds its keys; no match yields null.
        /// </summary>
        private static Domain.Entities.Profile? ResolveTargetProfile(string? printMode, IReadOnlyDictionary<string, Domain.Entities.Profile> targetByPrintMode)
        {
            return targetByPrintMode.TryGetValue(printMode ?? string.Empty, out var targetProfile)
                ? targetProfile
                : null;
        }

        /// <summary>
        /// Reads and deserializes the export file, returning null when the file holds the JSON
        /// literal null.
        /// </summary>
        private static async Task<ImportProfileGroupData?> ReadExportDataAsync(string filePath, CancellationToken cancellationToken)
        {
            // These throw rather than return null, so Handle's general catch returns their
            // messages to the caller.
            if (string.IsNullOrWhiteSpace(filePath))
            {
                throw new ArgumentException("FilePath must be provided", nameof(filePath));
            }

            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException("File not found", filePath);
            }

            var json = await File.ReadAllTextAsync(filePath, cancellationToken);
            // Property names in the file match regardless of case.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            };

            // NormalizeReadJson runs first, and its output goes through
            // NormalizeLegacyInterfaceUnitsReadJson before deserializing; a JsonException from
            // here is caught in Handle.
            return JsonSerializer.Deserialize<ImportProfileGroupData>(SupportProfileJsonCompatibility.NormalizeLegacyInterfaceUnitsReadJson(SupportProfileJsonCompatibility.NormalizeReadJson(json)), options);
        }
    }
}

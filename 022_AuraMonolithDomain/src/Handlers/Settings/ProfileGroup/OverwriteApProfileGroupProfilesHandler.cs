/*
 * Exports a profile group to a JSON file, optionally after copying its profiles onto an existing
 * IsBelmetoApproved ("AP") group. Handle loads the source group and its profiles, limited to the
 * group's own company, user and project. With no target ID, it writes an export in which the group
 * and its typed profiles are flagged IsBelmetoApproved. With a target ID, it replaces target
 * profiles that share a PrintMode with a source profile and adds typed profiles rebased onto the
 * target group. It then rereads the target and writes that export. Both branches share path
 * resolution and JSON writing, and any exception becomes a failed BaseResponse.
 */
using System.Text;
using System.Text.Json;
using System.Text.Encodings.Web;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings.TypedProfiles;
using Aura.Models.DTO.Settings;
using Aura.Models.Mappers;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Mappers;
using ProfileMapper = Aura.Monolith.Domain.Mappers.ProfileMapper;
using ProfileMaterialMapper = Aura.Monolith.Domain.Mappers.ProfileMaterialMapper;
using Aura.Monolith.Domain.Repositories;
using MediatR;
using Microsoft.Extensions.Logging;
using Aura.Monolith.API.Contract.Requests.Settings.ProfileGroup;
using Aura.Monolith.API.Contract.Responses;

namespace Aura.Monolith.Domain.Handlers.Settings.ProfileGroup
{
    /// <summary>
    /// MediatR handler whose only entry point is Handle; the other members are helpers for its two
    /// branches.
    /// </summary>
    public class OverwriteApProfileGroupProfilesHandler : IRequestHandler<RequestOverwriteApProfileGroupProfiles, BaseResponse<ExportProfileGroupResponse>>
    {
        /// <summary>
        /// Protected virtual get-only properties let a derived type supply its own dependencies,
        /// which is what the parameterless constructor relies on.
        /// </summary>
        protected virtual IProfileGroupRepository _profileGroupRepository { get; }
        protected virtual IProfileRepository _profileRepository { get; }
        protected virtual ITypedProfileRepository _typedProfileRepository { get; }
        protected virtual IProfileMaterialRepository _profileMaterialRepository { get; }
        protected virtual ProfileGroupMapper _profileGroupMapper { get; }
        protected virtual ProfileMapper _profileMapper { get; }
        protected virtual ProfileMaterialMapper _profileMaterialMapper { get; }

        /// <summary>
        /// These two mappers are created with each handler instance rather than injected, so they
        /// cannot be replaced through the constructor.
        /// </summary>
        private readonly TypedProfileDtoToEntityMapper _typedProfileDtoToEntityMapper = new();
        private readonly TypedProfileEntityToDtoMapper _typedProfileEntityToDtoMapper = new();

        /// <summary>
        /// Leaves every repository and mapper property null unless a derived class overrides it.
        /// </summary>
        protected OverwriteApProfileGroupProfilesHandler() { }

        public OverwriteApProfileGroupProfilesHandler(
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

        /// <summary>
        /// Returns a failure response with a message for each rejected precondition and a success
        /// response carrying the written path and exported data otherwise.
        /// </summary>
        public async Task<BaseResponse<ExportProfileGroupResponse>> Handle(
            RequestOverwriteApProfileGroupProfiles request,
            CancellationToken cancellationToken)
        {
            try
            {
                // A missing source group is a normal failure result, not an exception.
                var sourceGroup = await _profileGroupRepository.ReadByIdAsync(request.SourceProfileGroupId);
                if (sourceGroup == null)
                {
                    return new BaseResponse<ExportProfileGroupResponse>(false, null, "Source profile group not found", null, null);
                }

                // The source must not already be flagged; this check runs before any data is read
                // or written.
                if (sourceGroup.IsBelmetoApproved)
                {
                    return new BaseResponse<ExportProfileGroupResponse>(false, null, "Source profile group must be non-AP data", null, null);
                }

                // Profiles whose company, user or project differ from the group's are dropped, so
                // they are neither copied nor counted in the duplicate check below.
                var sourceProfiles = (await _profileRepository.ReadByProfileGroupIdAsync(sourceGroup.Id, true))
                    .Where(p => p.CompanyId == sourceGroup.CompanyId && p.UserId == sourceGroup.UserId && p.ProjectId == sourceGroup.ProjectId)
                    .ToList();

                // Typed profiles are read by group ID only, without the scope filter applied to
                // plain profiles.
                var sourceTypedProfiles = await ReadTypedProfileDtosAsync(sourceGroup.Id);

                // No target means export only: in this branch the repositories are only read and
                // the sole side effect is the file.
                if (request.TargetApProfileGroupId == null)
                {
                    var sourceProfileMaterialDtos = _profileMaterialRepository
                        .ReadByProfileGroupId(request.SourceProfileGroupId)
                        .Select(pm => _profileMaterialMapper.Map(pm))
                        .ToList();

                    // The `with` copies set IsBelmetoApproved to true only in the exported data;
                    // the stored source group and typed profiles keep their own flag. The export
                    // holds the group, its materials and the three typed lists.
                    var sourceData = new ProfileGroupProfileJsonNormalizer().Normalize(new ExportProfileGroupData(
                        TemplateType: "ProfileGroup",
                        ProfileGroup: _profileGroupMapper.Map(sourceGroup) with { IsBelmetoApproved = true },
                        ProfileMaterials: sourceProfileMaterialDtos,
                        SpeedyProfiles: sourceTypedProfiles.SpeedyProfiles.Select(profile => profile with { IsBelmetoApproved = true }).ToList(),
                        ReinForcedProfiles: sourceTypedProfiles.ReinForcedProfiles.Select(profile => profile with { IsBelmetoApproved = true }).ToList(),
                        FortifiedProfiles: sourceTypedProfiles.FortifiedProfiles.Select(profile => profile with { IsBelmetoApproved = true }).ToList()));

                    // ResolveExportPath throws for a blank path, and the catch block turns that
                    // into a failed response.
                    var sourceFilePath = ResolveExportPath(request.ExportPath, sourceGroup.Id);
                    await WriteExportAsync(sourceFilePath, sourceData, cancellationToken);

                    return new BaseResponse<ExportProfileGroupResponse>(
                        true,
                        new ExportProfileGroupResponse(sourceFilePath, sourceData),
                        null, null, null);
                }

                var targetGroup = await _profileGroupRepository.ReadByIdAsync(request.TargetApProfileGroupId);
                if (targetGroup == null)
                {
                    return new BaseResponse<ExportProfileGroupResponse>(false, null, "Target AP profile group not found", null, null);
                }

                // The target must already be flagged, the opposite of the rule for the source.
                if (!targetGroup.IsBelmetoApproved)
                {
                    return new BaseResponse<ExportProfileGroupResponse>(false, null, "Target profile group must be AP data", null, null);
                }

                // Null and empty PrintMode share one key. For example, source modes "A", "A", null
                // and "" give groups "A" and "" with two items each, reported as "A, <empty>" in
                // first-seen order.
                var duplicatePrintModes = sourceProfiles
                    .GroupBy(p => p.PrintMode ?? string.Empty, StringComparer.Ordinal)
                    .Where(g => g.Count() > 1)
                    .Select(g => g.Key == string.Empty ? "<empty>" : g.Key)
                    .ToList();

                // This check must come before ToDictionary below, which would throw on a duplicate
                // key.
                if (duplicatePrintModes.Count > 0)
                {
                    return new BaseResponse<ExportProfileGroupResponse>(false, null, $"Source profile group contains duplicate PrintMode values: {string.Join(", ", duplicatePrintModes)}", null, null);
                }

                // Keys are compared ordinally, so "Fine" and "fine" are different print modes and
                // do not match each other.
                var sourceByPrintMode = sourceProfiles.ToDictionary(p => p.PrintMode ?? string.Empty, StringComparer.Ordinal);
                var targetProfiles = (await _profileRepository.ReadByProfileGroupIdAsync(targetGroup.Id, true))
                    .Where(p => p.CompanyId == targetGroup.CompanyId && p.UserId == targetGroup.UserId && p.ProjectId == targetGroup.ProjectId)
                    .ToList();

                // Target profiles with no source of the same PrintMode are left unchanged, and
                // source profiles with no matching target are not added here.
                foreach (var target in targetProfiles)
                {
                    if (sourceByPrintMode.TryGetValue(target.PrintMode ?? string.Empty, out var source))
                    {
                        // The replacement takes its content from the source profile but is built
                        // with the target's scoped ID. The identity and naming fields are then
                        // copied from the target after construction, so they override whatever
                        // FromAuraModel set.
                        var replacement = Entities.Profile.FromAuraModel(target.GetScopedId(), source, target.IsBelmetoApproved, true);
                        replacement.Key = target.Key;
                        replacement.ProfileGroupKey = target.ProfileGroupKey;
                        replacement.ProfileGroupId = target.ProfileGroupId;
                        replacement.PrintMode = target.PrintMode;
                        replacement.Name = target.Name;
                        replacement.NameOver = target.NameOver;
                        await _profileRepository.ApplyChangesAsync(target, replacement);
                    }
                }

                // This uses the target profile list as read before the updates above. Only Id,
                // Name and NameOver are taken from it, and ApplyChangesAsync receives new
                // replacement objects rather than these.
                await AddTypedProfilesForTargetAsync(sourceTypedProfiles, targetGroup, targetProfiles, true);
                
                // Materials come from the target group as stored; source materials are not copied
                // in this branch.
                var profileMaterialDtos = _profileMaterialRepository
                    .ReadByProfileGroupId(request.TargetApProfileGroupId)
                    .Select(pm => _profileMaterialMapper.Map(pm))
                    .ToList();

                // Typed profiles are reread after the adds, so the export reflects what the
                // repository now holds for the target group.
                var typedProfiles = await ReadTypedProfileDtosAsync(targetGroup.Id);

                // Unlike the export-only branch, the group is exported with its stored flag and
                // without an override.
                var data = new ProfileGroupProfileJsonNormalizer().Normalize(new ExportProfileGroupData(
                    TemplateType: "ProfileGroup",
                    ProfileGroup: _profileGroupMapper.Map(targetGroup),
                    ProfileMaterials: profileMaterialDtos,
                    SpeedyProfiles: typedProfiles.SpeedyProfiles,
                    ReinForcedProfiles: typedProfiles.ReinForcedProfiles,
                    FortifiedProfiles: typedProfiles.FortifiedProfiles));

                var filePath = ResolveExportPath(request.ExportPath, targetGroup.Id);
                await WriteExportAsync(filePath, data, cancellationToken);

                return new BaseResponse<ExportProfileGroupResponse>(
                    true,
                    new ExportProfileGroupResponse(filePath, data),
                    null, null, null);
            }
            catch (Exception exception)
            {
                // Every exception yields the same failure shape, with only the message kept.
                return new BaseResponse<ExportProfileGroupResponse>(false, null, exception.Message, null, null);
            }
        }

        /// <summary>
        /// The three reads run one after another, and each entity list is converted through the
        /// matching overload of the shared entity-to-DTO mapper.
        /// </summary>
        private async Task<TypedProfileDtos> ReadTypedProfileDtosAsync(Guid profileGroupId)
        {
            var speedyProfiles = await _typedProfileRepository.ReadSpeedyByProfileGroupIdAsync(profileGroupId);
            var reinForcedProfiles = await _typedProfileRepository.ReadReinForcedByProfileGroupIdAsync(profileGroupId);
            var fortifiedProfiles = await _typedProfileRepository.ReadFortifiedByProfileGroupIdAsync(profileGroupId);

            return new TypedProfileDtos(
                speedyProfiles.Select(profile => _typedProfileEntityToDtoMapper.Map(profile)).ToList(),
                reinForcedProfiles.Select(profile => _typedProfileEntityToDtoMapper.Map(profile)).ToList(),
                fortifiedProfiles.Select(profile => _typedProfileEntityToDtoMapper.Map(profile)).ToList());
        }

        /// <summary>
        /// Rebases each source typed profile onto the given group, with ID and names matched by
        /// PrintMode, then adds the non-empty lists.
        /// </summary>
        private async Task AddTypedProfilesForTargetAsync(TypedProfileDtos sourceTypedProfiles,
            Entities.ProfileGroup profileGroup,
            IEnumerable<Entities.Profile> targetProfiles,
            bool isBelmetoApproved)
        {
            // Duplicate target PrintModes are not rejected here; for each key, the first profile
            // in read order wins, and null is folded into the empty key.
            var targetByPrintMode = targetProfiles
                .GroupBy(profile => profile.PrintMode ?? string.Empty, StringComparer.Ordinal)
                .ToDictionary(group => group.Key, group => group.First(), StringComparer.Ordinal);

            // Each DTO is first rewritten for the target by MapForTarget and then converted to an
            // entity.
            var speedyProfiles = sourceTypedProfiles.SpeedyProfiles
                .Select(profile => _typedProfileDtoToEntityMapper.Map(
                    MapForTarget(profile, profileGroup, targetByPrintMode, isBelmetoApproved)))
                .ToList();

            var reinForcedProfiles = sourceTypedProfiles.ReinForcedProfiles
                .Select(profile => _typedProfileDtoToEntityMapper.Map(
                    MapForTarget(profile, profileGroup, targetByPrintMode, isBelmetoApproved)))
                .ToList();

            var fortifiedProfiles = sourceTypedProfiles.FortifiedProfiles
                .Select(profile => _typedProfileDtoToEntityMapper.Map(
                    MapForTarget(profile, profileGroup, targetByPrintMode, isBelmetoApproved)))
                .ToList();

            // The freshly built lists and the group's currently stored typed profiles are passed
            // in before the Count checks, so whatever each list holds afterwards is what gets
            // added.
            ImportProfileGroupApHandler.KeepStoredTypedProfiles(speedyProfiles, await _typedProfileRepository.ReadSpeedyByProfileGroupIdAsync(profileGroup.Id), profileGroup);
            ImportProfileGroupApHandler.KeepStoredTypedProfiles(reinForcedProfiles, await _typedProfileRepository.ReadReinForcedByProfileGroupIdAsync(profileGroup.Id), profileGroup);
            ImportProfileGroupApHandler.KeepStoredTypedProfiles(fortifiedProfiles, await _typedProfileRepository.ReadFortifiedByProfileGroupIdAsync(profileGroup.Id), profileGroup);

            // Empty lists are skipped so no Add call is made with nothing to add.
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
        /// A matched target profile supplies Id, Name and NameOver, so the typed profile takes the
        /// plain profile's ID. Without a match, a new Guid is used and the source names are kept.
        /// Scope, group ID, group key and flag always come from the group and argument. For
        /// example, a source "Draft" typed profile whose target "Draft" profile has ID X and name
        /// "N" becomes ID X, name "N".
        /// </summary>
        private static SpeedyProfileDTO MapForTarget(
            SpeedyProfileDTO profile,
            Entities.ProfileGroup profileGroup,
            IReadOnlyDictionary<string, Entities.Profile> targetByPrintMode,
            bool isBelmetoApproved)
        {
            var targetProfile = ResolveTargetProfile(profile.PrintMode, targetByPrintMode);

            return profile with
            {
                Id = targetProfile?.Id ?? Guid.NewGuid(),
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
        /// Applies the same rules as the SpeedyProfileDTO overload to ReinForcedProfileDTO.
        /// </summary>
        private static ReinForcedProfileDTO MapForTarget(
            ReinForcedProfileDTO profile,
            Entities.ProfileGroup profileGroup,
            IReadOnlyDictionary<string, Entities.Profile> targetByPrintMode,
            bool isBelmetoApproved)
        {
            var targetProfile = ResolveTargetProfile(profile.PrintMode, targetByPrintMode);

            return profile with
            {
                Id = targetProfile?.Id ?? Guid.NewGuid(),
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
        /// Applies the same rules as the SpeedyProfileDTO overload to FortifiedProfileDTO.
        /// </summary>
        private static FortifiedProfileDTO MapForTarget(
            FortifiedProfileDTO profile,
            Entities.ProfileGroup profileGroup,
            IReadOnlyDictionary<string, Entities.Profile> targetByPrintMode,
            bool isBelmetoApproved)
        {
            var targetProfile = ResolveTargetProfile(profile.PrintMode, targetByPrintMode);

            return profile with
            {
                Id = targetProfile?.Id ?? Guid.NewGuid(),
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
        /// A null print mode is looked up as the empty-string key, matching how the dictionary was
        /// built.
        /// </summary>
        private static Entities.Profile? ResolveTargetProfile(string? printMode, IReadOnlyDictionary<string, Entities.Profile> targetByPrintMode)
        {
            return targetByPrintMode.TryGetValue(printMode ?? string.Empty, out var target) ? target : null;
        }

        /// <summary>
        /// Holds the three typed profile lists read for one group.
        /// </summary>
        private record TypedProfileDtos(
            List<SpeedyProfileDTO> SpeedyProfiles,
            List<ReinForcedProfileDTO> ReinForcedProfiles,
            List<FortifiedProfileDTO> FortifiedProfiles);

        /// <summary>
        /// Creates the parent directory when the path has one. A bare file name has no directory
        /// part, so it is written relative to the current directory. An existing file is
        /// overwritten.
        /// </summary>
        private static async Task WriteExportAsync<T>(string filePath, T data, CancellationToken cancellationToken)
        {
            var directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrWhiteSpace(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // Relaxed escaping leaves non-ASCII text and characters such as < and & unescaped in
            // the indented output.
            var options = new JsonSerializerOptions
            {
                WriteIndented = true,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
            };

            var json = JsonSerializer.Serialize(data, options);
            await File.WriteAllTextAsync(filePath, json, cancellationToken);
        }

        /// <summary>
        /// Examples: "out" gives "out/&lt;id&gt;.json"; "out/data.txt" gives "out/data.txt.json";
        /// "out/data.JSON" is kept as is. A folder named "exports.v2" counts as having extension
        /// ".v2" and becomes "exports.v2.json".
        /// </summary>
        private static string ResolveExportPath(string exportPath, Guid id)
        {
            if (string.IsNullOrWhiteSpace(exportPath))
            {
                throw new ArgumentException("ExportPath must be provided", nameof(exportPath));
            }

            var extension = Path.GetExtension(exportPath);
            if (string.IsNullOrEmpty(extension))
            {
                return Path.Combine(exportPath, $"{id}.json");
            }

            if (!extension.Equals(".json", StringComparison.OrdinalIgnoreCase))
            {
                return exportPath + ".json";
            }

            return exportPath;
        }

        /// <summary>
        /// Each property holds the name of the like-named protected member as a string, for example
        /// "_profileRepository".
        /// </summary>
        public static class PrivateNames
        {
            public static string _profileGroupRepository { get; } = nameof(_profileGroupRepository);
            public static string _profileRepository { get; } = nameof(_profileRepository);
            public static string _typedProfileRepository { get; } = nameof(_typedProfileRepository);
            public static string _profileMaterialRepository { get; } = nameof(_profileMaterialRepository);
            public static string _profileGroupMapper { get; } = nameof(_profileGroupMapper);
            public static string _profileMapper { get; } = nameof(_profileMapper);
            public static string _profileMaterialMapper { get; } = nameof(_profileMaterialMapper);
        }
    }
}

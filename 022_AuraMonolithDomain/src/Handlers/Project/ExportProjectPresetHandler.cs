/*
 * Exports one project's printer, profile group, profiles, materials, slots, extruders, setting
 * sets and slot-extruder materials as a zip of JSON tables shaped like AP template presets. Handle
 * checks ownership and that the used sources are not AP data, then serializes the chosen entities
 * into one JsonArray per file. It works out a source-to-target id map per table according to the
 * request mode, and rewrites ids, owner fields, integer keys and parent keys in place on those
 * shared arrays. The arrays are then reshaped, trimmed to the columns of any template files found
 * on disk, and written with a manifest, and each step depends on the one before it.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.Entities.Project;
using Aura.Models.Entities.TypedProfiles;
using Aura.Models.Mappers;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Entitites;
using Aura.Monolith.Domain.Repositories;
using MediatR;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace Aura.Monolith.Domain.Handlers.Project;

/// <summary>
/// MediatR handler for ExportProjectPresetRequest; its fields are set only in the constructor, and
/// each call builds its own tables and maps, so no request data is kept between calls.
/// </summary>
public class ExportProjectPresetHandler : IRequestHandler<ExportProjectPresetRequest, BaseResponse<ExportProjectPresetResponse>>
{
    /// <summary>
    /// Zip entry names, in the order they are written. Each name must be a key of the dictionary
    /// built by BuildProjectTables, because Handle, NormalizeKeys and ApplyPresetSchema index the
    /// tables with it, and ApplyPresetSchema reads a template file of the same name from the preset
    /// directory.
    /// </summary>
    private static readonly string[] PresetFiles =
    [
        "Plastics.json",
        "Composites.json",
        "PrinterProperties.json",
        "ProfileGroups.json",
        "Profiles.json",
        "SpeedyProfiles.json",
        "ReinForcedProfiles.json",
        "FortifiedProfiles.json",
        "ProfileMaterials.json",
        "Slots.json",
        "ExtruderPs.json",
        "ExtruderCs.json",
        "SettingsSets.json",
        "SlotExtruderMaterials.json"
    ];

    /// <summary>
    /// The legacy profile table plus the three typed ones; they share the profile id map, the
    /// ProfileGroupId rewrite, the identity lookup and the ProfileGroupKey assignment, so those
    /// steps loop over this list.
    /// </summary>
    private static readonly string[] ProfileFiles =
    [
        "Profiles.json",
        "SpeedyProfiles.json",
        "ReinForcedProfiles.json",
        "FortifiedProfiles.json"
    ];

    /// <summary>
    /// Besides loading the project, the repositories serve the overwrite modes: loading template
    /// rows to match against and reading target rows for the AP and identity checks.
    /// </summary>
    private readonly IProjectRepository _projectRepository;
    private readonly IPlasticRepository _plasticRepository;
    private readonly ICompositeRepository _compositeRepository;
    private readonly IPrinterPropertiesRepository _printerPropertiesRepository;
    private readonly IProfileGroupRepository _profileGroupRepository;
    private readonly IProfileRepository _profileRepository;
    private readonly IProfileMaterialRepository _profileMaterialRepository;
    private readonly ISlotRepository _slotRepository;
    private readonly IExtruderPRepository _extruderPRepository;
    private readonly IExtruderCRepository _extruderCRepository;
    private readonly ISettingSetRepository _settingSetRepository;
    private readonly ISlotExtruderMaterialRepository _slotExtruderMaterialRepository;
    /// <summary>
    /// Convert between the legacy Profile shape and the typed profile entities, so all four profile
    /// tables can be filled whichever shape the project holds.
    /// </summary>
    private readonly LegacyProfileToTypedProfileMapper _legacyProfileToTypedProfileMapper = new();
    private readonly TypedProfileToLegacyProfileMapper _typedProfileToLegacyProfileMapper = new();

    public ExportProjectPresetHandler(
        IProjectRepository projectRepository,
        IPlasticRepository plasticRepository,
        ICompositeRepository compositeRepository,
        IPrinterPropertiesRepository printerPropertiesRepository,
        IProfileGroupRepository profileGroupRepository,
        IProfileRepository profileRepository,
        IProfileMaterialRepository profileMaterialRepository,
        ISlotRepository slotRepository,
        IExtruderPRepository extruderPRepository,
        IExtruderCRepository extruderCRepository,
        ISettingSetRepository settingSetRepository,
        ISlotExtruderMaterialRepository slotExtruderMaterialRepository)
    {
        _projectRepository = projectRepository;
        _plasticRepository = plasticRepository;
        _compositeRepository = compositeRepository;
        _printerPropertiesRepository = printerPropertiesRepository;
        _profileGroupRepository = profileGroupRepository;
        _profileRepository = profileRepository;
        _profileMaterialRepository = profileMaterialRepository;
        _slotRepository = slotRepository;
        _extruderPRepository = extruderPRepository;
        _extruderCRepository = extruderCRepository;
        _settingSetRepository = settingSetRepository;
        _slotExtruderMaterialRepository = slotExtruderMaterialRepository;
    }

    /// <summary>
    /// Returns a failed response with a message for a missing project, another owner, an AP source
    /// or any exception; on success the response holds the full zip path and its file name.
    /// </summary>
    public async Task<BaseResponse<ExportProjectPresetResponse>> Handle(ExportProjectPresetRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // A failed read and a null payload end in the same not-found response.
            var projectRead = await _projectRepository.ReadAsync(request.ProjectId, cancellationToken, true);
            if (!projectRead.IsOk() || projectRead.Payload == null)
            {
                return new BaseResponse<ExportProjectPresetResponse>(false, null, "Project not found");
            }

            var project = projectRead.Payload;
            // Company and user must both match, so a project of another user in the same company
            // is also refused.
            if (project.CompanyId != request.CompanyId || project.UserId != request.UserId)
            {
                return new BaseResponse<ExportProjectPresetResponse>(false, null, "Project access denied");
            }

            // Runs before any table is built, so an AP printer, profile group, plastic or
            // composite in use stops the export with a validation code; later failures come back
            // only through the generic catch, without a code.
            if (!TryValidateNonApPresetSources(project, out var sourceValidationError))
            {
                return new BaseResponse<ExportProjectPresetResponse>(false, null, sourceValidationError, "COMMON_400_VALIDATION_FAILED");
            }

            // The steps below mutate the same tables in place and depend on their order: the maps
            // must exist before RewriteIds; the identity step looks rows up by the already
            // rewritten target ids; ApplyPresetShape removes provenance fields that RewriteIds
            // nulled; NormalizeKeys reads the Key values set earlier or assigns them;
            // ApplyPresetSchema runs last so the final columns follow the template files.
            var jsonOptions = CreateJsonOptions();
            var tables = BuildProjectTables(project, jsonOptions);
            var maps = await BuildIdMapsAsync(tables, request);
            RewriteIds(tables, request, maps);
            await ApplyOverwriteTemplateIdentityAsync(tables, request);
            ApplyPresetShape(tables);
            NormalizeKeys(tables, request.Mode);
            ApplyPresetSchema(tables);

            // A blank ExportPath makes ResolveZipPath throw an ArgumentException, which the catch
            // turns into a failed response.
            var outputPath = ResolveZipPath(request.ExportPath, request.ProjectId);
            var outputDir = Path.GetDirectoryName(outputPath);
            // A bare file name such as preset.zip has an empty directory part, so no directory is
            // created and the file lands in the current directory.
            if (!string.IsNullOrWhiteSpace(outputDir))
            {
                Directory.CreateDirectory(outputDir);
            }

            // FileMode.Create truncates an existing file of the same name; the archive owns the
            // stream and both are disposed when the method leaves this scope, which is when the
            // zip directory gets written.
            using var fileStream = new FileStream(outputPath, FileMode.Create, FileAccess.Write, FileShare.None);
            using var archive = new ZipArchive(fileStream, ZipArchiveMode.Create, leaveOpen: false);
            // Entries are written one after another; in Create mode an archive allows one open
            // entry at a time, and WriteJsonEntry closes its entry before returning.
            foreach (var file in PresetFiles)
            {
                WriteJsonEntry(archive, file, tables[file], jsonOptions);
            }

            // Adds manifest.json only when the preset directory and the file exist; otherwise the
            // zip holds just the JSON tables.
            CopyManifestIfAvailable(archive);

            return new BaseResponse<ExportProjectPresetResponse>(
                true,
                new ExportProjectPresetResponse(outputPath, Path.GetFileName(outputPath)),
                null);
        }
        catch (Exception ex)
        {
            return new BaseResponse<ExportProjectPresetResponse>(false, null, ex.Message);
        }
    }

    /// <summary>
    /// Compact output; the relaxed encoder leaves non-ASCII text and characters such as &lt; &gt;
    /// &amp; unescaped. The same options serve both the entity-to-node step and the final entry
    /// text.
    /// </summary>
    private static JsonSerializerOptions CreateJsonOptions()
    {
        return new JsonSerializerOptions
        {
            WriteIndented = false,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };
    }

    /// <summary>
    /// Picks the entities that belong to the used printer and profile group and serializes each set
    /// into its table. Throws when no printer or profile group can be determined or the project
    /// lacks the referenced printer or group.
    /// </summary>
    private Dictionary<string, JsonArray> BuildProjectTables(Aura.Monolith.Domain.Entities.Project project, JsonSerializerOptions jsonOptions)
    {
        var profiles = BuildProjectProfiles(project);

        // The ProjectData settings set decides the used printer, group and profile; the first
        // entry of project.SettingSets stands in only when ProjectData has none, so the two
        // sources are never mixed field by field.
        var projectData = project.ProjectData?.SettingsSet;
        var projectDataSettingSets = project.SettingSets?.ToList() ?? new List<SettingSet>();
        var projectSettingSet = projectData == null ? projectDataSettingSets.FirstOrDefault() : null;
        var usedPrinterId =
            projectData?.PrinterId ??
            projectSettingSet?.PrinterId;
        var usedProfileGroupId =
            projectData?.ProfileGroupId ??
            projectSettingSet?.ProfileGroupId;
        var usedProfileId =
            projectData?.ProfileId ??
            projectSettingSet?.ProfileId;
        var legacyProfiles = profiles.LegacyProfiles;

        // A missing group is inferred from the used profile: ProfileId P with no group, and a
        // legacy profile P in group G, makes G the used group. An unknown profile leaves it null
        // and the check below throws.
        if (usedProfileGroupId == null && usedProfileId != null)
        {
            usedProfileGroupId = legacyProfiles.FirstOrDefault(a => a.Id == usedProfileId.Value)?.ProfileGroupId;
        }

        if (usedPrinterId == null)
        {
            throw new InvalidOperationException("Project settings does not reference a printer");
        }

        if (usedProfileGroupId == null)
        {
            throw new InvalidOperationException("Project settings does not reference a profile group");
        }

        // Only printers carrying the used id are exported; their nested Slots, ExtruderPs,
        // ExtruderCs and SettingSets feed the merges below.
        var printers = project.Printers?.Where(a => a.Id == usedPrinterId.Value).ToList() ?? new List<PrinterProperties>();

        if (printers.Count == 0)
        {
            throw new InvalidOperationException($"Project printer template not found: {usedPrinterId.Value}");
        }

        var profileGroups = project.ProfileGroups?.Where(a => a.Id == usedProfileGroupId.Value).ToList() ?? new List<ProfileGroup>();
        if (profileGroups.Count == 0)
        {
            throw new InvalidOperationException($"Project profile group template not found: {usedProfileGroupId.Value}");
        }

        // Profiles of every shape are limited to the used group, while ProfileMaterials are taken
        // whole, whatever group they belong to.
        var exportedLegacyProfiles = legacyProfiles.Where(a => a.ProfileGroupId == usedProfileGroupId.Value).ToList();
        var speedyProfiles = profiles.SpeedyProfiles.Where(a => a.ProfileGroupId == usedProfileGroupId.Value).ToList();
        var reinforcedProfiles = profiles.ReinForcedProfiles.Where(a => a.ProfileGroupId == usedProfileGroupId.Value).ToList();
        var fortifiedProfiles = profiles.FortifiedProfiles.Where(a => a.ProfileGroupId == usedProfileGroupId.Value).ToList();
        var profileMaterials = project.ProfileMaterials?.ToList() ?? new List<ProfileMaterial>();

        // Project-level rows and rows nested under the exported printer are merged by scope key;
        // the printer's copy replaces a project-level row with the same company, user, project and
        // id.
        var mergedSlots = MergeByScope(project.Slots, printers.SelectMany(a => a.Slots ?? Enumerable.Empty<Slot>())).ToList();
        var mergedExtruderPs = MergeByScope(project.ExtruderPs, printers.SelectMany(a => a.ExtruderPs ?? Enumerable.Empty<ExtruderP>())).ToList();
        var mergedExtruderCs = MergeByScope(project.ExtruderCs, printers.SelectMany(a => a.ExtruderCs ?? Enumerable.Empty<ExtruderC>())).ToList();
        var mergedSettingSets = MergeByScope(projectDataSettingSets, printers.SelectMany(a => a.SettingSets ?? Enumerable.Empty<SettingSet>())).ToList();

        var filteredSlots = mergedSlots.Where(a => a.PrinterId == usedPrinterId.Value).ToList();
        var filteredExtruderPs = mergedExtruderPs.Where(a => a.PrinterId == usedPrinterId.Value).ToList();
        var filteredExtruderCs = mergedExtruderCs.Where(a => a.PrinterId == usedPrinterId.Value).ToList();
        // Setting sets with no profile group stay, as do those of the used group; sets of another
        // group are dropped.
        var filteredSettingSets = mergedSettingSets
            .Where(a => a.PrinterId == usedPrinterId.Value)
            .Where(a => a.ProfileGroupId == null || a.ProfileGroupId == usedProfileGroupId.Value)
            .ToList();

        var projectDataSettingSetId = projectData?.Id;
        // If the ProjectData settings set is among the filtered sets, it becomes the only exported
        // one; otherwise all filtered sets are kept.
        if (projectDataSettingSetId != null && filteredSettingSets.Any(a => a.Id == projectDataSettingSetId.Value))
        {
            filteredSettingSets = filteredSettingSets.Where(a => a.Id == projectDataSettingSetId.Value).ToList();
        }

        // Materials come from the project and from the exported slots only, the slot's nested copy
        // winning on the same scope key.
        var mergedSems = MergeByScope(project.SlotExtruderMaterials,
            filteredSlots.SelectMany(a => a.SlotExtruderMaterials ?? Enumerable.Empty<SlotExtruderMaterialEntity>())).ToList();

        // Keeps a material that names the used printer or belongs to an exported slot.
        var filteredSems = mergedSems
            .Where(a => a.PrinterId == usedPrinterId.Value || filteredSlots.Any(slot => slot.Id == a.SlotId))
            .ToList();

        // When the exported setting sets reference any materials, a material kept only through its
        // PrinterId must also be referenced; one in an exported slot always stays. With no
        // references at all the previous filter stands.
        var semIdsFromSettingSets = filteredSettingSets.SelectMany(GetSettingSetSemIds).ToHashSet();
        if (semIdsFromSettingSets.Count > 0)
        {
            filteredSems = filteredSems
                .Where(a => semIdsFromSettingSets.Contains(a.Id) || filteredSlots.Any(slot => slot.Id == a.SlotId))
                .ToList();
        }

        // Plastics and composites are chosen from ProjectData's slot-extruder materials, not from
        // the filtered rows above, and only those also present in the project's own Plastics or
        // Composites are exported.
        var projectDataSems = project.ProjectData?.SlotExtruderMaterials?.ToList() ?? new List<SlotExtruderMaterial>();

        var plasticIds = projectDataSems
            .Where(a => a.PlasticId != null)
            .Select(a => a.PlasticId!.Value)
            .ToHashSet();

        var compositeIds = projectDataSems
            .Where(a => a.CompositeId != null)
            .Select(a => a.CompositeId!.Value)
            .ToHashSet();

        var plastics = project.Plastics?.Where(a => plasticIds.Contains(a.Id)).ToList() ?? new List<Plastic>();
        var composites = project.Composites?.Where(a => compositeIds.Contains(a.Id)).ToList() ?? new List<Composite>();

        // Every PresetFiles name gets a table, possibly empty, because later steps index this
        // dictionary without checking for keys.
        return new Dictionary<string, JsonArray>
        {
            ["Plastics.json"] = ToJsonArray(plastics, jsonOptions),
            ["Composites.json"] = ToJsonArray(composites, jsonOptions),
            ["PrinterProperties.json"] = ToJsonArray(printers, jsonOptions),
            ["ProfileGroups.json"] = ToJsonArray(profileGroups, jsonOptions),
            ["Profiles.json"] = ToJsonArray(exportedLegacyProfiles, jsonOptions),
            ["SpeedyProfiles.json"] = ToJsonArray(speedyProfiles, jsonOptions),
            ["ReinForcedProfiles.json"] = ToJsonArray(reinforcedProfiles, jsonOptions),
            ["FortifiedProfiles.json"] = ToJsonArray(fortifiedProfiles, jsonOptions),
            ["ProfileMaterials.json"] = ToJsonArray(profileMaterials, jsonOptions),
            ["Slots.json"] = ToJsonArray(filteredSlots, jsonOptions),
            ["ExtruderPs.json"] = ToJsonArray(filteredExtruderPs, jsonOptions),
            ["ExtruderCs.json"] = ToJsonArray(filteredExtruderCs, jsonOptions),
            ["SettingsSets.json"] = ToJsonArray(filteredSettingSets, jsonOptions),
            ["SlotExtruderMaterials.json"] = ToJsonArray(filteredSems, jsonOptions)
        };
    }

    /// <summary>
    /// One project's profiles in both shapes: the three typed lists and the legacy list, one
    /// derived from the other by BuildProjectProfiles.
    /// </summary>
    private record ProjectProfileTables(
        List<SpeedyProfileEntity> SpeedyProfiles,
        List<ReinForcedProfileEntity> ReinForcedProfiles,
        List<FortifiedProfileEntity> FortifiedProfiles,
        List<Aura.Models.Entities.Profile> LegacyProfiles);

    /// <summary>
    /// Typed profiles are the source when any typed collection has rows, and the legacy list is
    /// mapped from their concatenation. Otherwise the legacy profiles are the source and the typed
    /// lists come from mapping them and splitting by runtime type, so a project with neither yields
    /// four empty lists.
    /// </summary>
    private ProjectProfileTables BuildProjectProfiles(Aura.Monolith.Domain.Entities.Project project)
    {
        if (project.SpeedyProfiles?.Any() == true ||
            project.ReinForcedProfiles?.Any() == true ||
            project.FortifiedProfiles?.Any() == true)
        {
            var speedyProfiles = project.SpeedyProfiles?.ToList() ?? new List<SpeedyProfileEntity>();
            var reinForcedProfiles = project.ReinForcedProfiles?.ToList() ?? new List<ReinForcedProfileEntity>();
            var fortifiedProfiles = project.FortifiedProfiles?.ToList() ?? new List<FortifiedProfileEntity>();
            var legacyProfiles = _typedProfileToLegacyProfileMapper.Map(speedyProfiles
                .Concat<ProfileBaseEntity>(reinForcedProfiles)
                .Concat(fortifiedProfiles)).ToList();

            return new ProjectProfileTables(speedyProfiles, reinForcedProfiles, fortifiedProfiles, legacyProfiles);
        }

        var projectLegacyProfiles = project.Profiles?.Cast<Aura.Models.Entities.Profile>().ToList() ?? new List<Aura.Models.Entities.Profile>();
        var typedProfiles = _legacyProfileToTypedProfileMapper.Map(projectLegacyProfiles).ToList();

        return new ProjectProfileTables(
            typedProfiles.OfType<SpeedyProfileEntity>().ToList(),
            typedProfiles.OfType<ReinForcedProfileEntity>().ToList(),
            typedProfiles.OfType<FortifiedProfileEntity>().ToList(),
            projectLegacyProfiles);
    }

    /// <summary>
    /// Yields the non-null ids among the ten material references of a setting set; the same field
    /// names are rewritten in RewriteIds, so both lists must change together. Duplicates are passed
    /// on, and the caller collapses them into a set.
    /// </summary>
    private static IEnumerable<Guid> GetSettingSetSemIds(SettingSet settingSet)
    {
        var candidates = new Guid?[]
        {
            settingSet.Inset0SemId,
            settingSet.InsetXPSemId,
            settingSet.InfillPSemId,
            settingSet.InfillPCellularSemId,
            settingSet.SupportSemId,
            settingSet.SupportInterfaceSemId,
            settingSet.BrimSemId,
            settingSet.SkirtSemId,
            settingSet.InsetXFSemId,
            settingSet.InfillFSemId
        };

        foreach (var candidate in candidates)
        {
            if (candidate != null)
            {
                yield return candidate.Value;
            }
        }
    }

    /// <summary>
    /// Keys rows by ScopeKey, compared ignoring case; a later row replaces an earlier one with the
    /// same key, so secondary wins over primary and duplicates inside one sequence collapse to the
    /// last. Null inputs count as empty.
    /// </summary>
    private static List<T> MergeByScope<T>(IEnumerable<T>? primary, IEnumerable<T>? secondary)
        where T : IScopedEntity
    {
        var merged = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);

        foreach (var row in primary ?? Enumerable.Empty<T>())
        {
            merged[ScopeKey(row)] = row;
        }

        foreach (var row in secondary ?? Enumerable.Empty<T>())
        {
            merged[ScopeKey(row)] = row;
        }

        return merged.Values.ToList();
    }

    /// <summary>
    /// Joins company, user, project and id with slashes, each Guid in N format (32 hex digits, no
    /// hyphens), so two rows collide only when all four values match.
    /// </summary>
    private static string ScopeKey(IScopedEntity entity)
    {
        return $"{entity.CompanyId:N}/{entity.UserId:N}/{entity.ProjectId:N}/{entity.Id:N}";
    }

    /// <summary>
    /// Property names keep their C# casing because the options set no naming policy, and the string
    /// lookups such as "Id" and "PrinterId" rely on that. A result that is not an array becomes an
    /// empty array.
    /// </summary>
    private static JsonArray ToJsonArray<T>(IEnumerable<T> rows, JsonSerializerOptions jsonOptions)
    {
        var node = JsonSerializer.SerializeToNode(rows.ToList(), jsonOptions);
        return node as JsonArray ?? new JsonArray();
    }

    /// <summary>
    /// The four top-level types always go through BuildApIdMap. Child tables get new ids in
    /// AddNewAp; in every other mode they are matched to existing template rows by natural keys,
    /// which needs the top-level maps first.
    /// </summary>
    private async Task<PresetIdMaps> BuildIdMapsAsync(Dictionary<string, JsonArray> tables, ExportProjectPresetRequest request)
    {
        var plasticMaps = await BuildApIdMap(
            tables["Plastics.json"],
            request.Mode,
            request.PlasticIdMaps,
            "plastic",
            id => IsOriginalPlasticApData(request, id));
        var compositeMaps = await BuildApIdMap(
            tables["Composites.json"],
            request.Mode,
            request.CompositeIdMaps,
            "composite",
            id => IsOriginalCompositeApData(request, id));
        var printerMaps = await BuildApIdMap(
            tables["PrinterProperties.json"],
            request.Mode,
            request.PrinterIdMaps,
            "printer",
            id => IsOriginalPrinterApData(request, id));
        var profileGroupMaps = await BuildApIdMap(
            tables["ProfileGroups.json"],
            request.Mode,
            request.ProfileGroupIdMaps,
            "profile group",
            id => IsOriginalProfileGroupApData(request, id));

        // Every mode other than AddNewAp maps children onto existing template rows.
        if (request.Mode != ProjectPresetExportMode.AddNewAp)
        {
            var overwriteMaps = await BuildOverwriteChildIdMapsAsync(
                tables,
                request,
                plasticMaps,
                compositeMaps,
                printerMaps,
                profileGroupMaps);

            return new PresetIdMaps(
                plasticMaps,
                compositeMaps,
                printerMaps,
                profileGroupMaps,
                overwriteMaps.Profiles,
                overwriteMaps.ProfileMaterials,
                overwriteMaps.Slots,
                overwriteMaps.ExtruderPs,
                overwriteMaps.ExtruderCs,
                overwriteMaps.SettingSets,
                overwriteMaps.Sems);
        }

        // AddNewAp: each child id is paired with a new Guid.
        return new PresetIdMaps(
            plasticMaps,
            compositeMaps,
            printerMaps,
            profileGroupMaps,
            BuildNonApIdMap(tables["Profiles.json"], request.Mode),
            BuildNonApIdMap(tables["ProfileMaterials.json"], request.Mode),
            BuildNonApIdMap(tables["Slots.json"], request.Mode),
            BuildNonApIdMap(tables["ExtruderPs.json"], request.Mode),
            BuildNonApIdMap(tables["ExtruderCs.json"], request.Mode),
            BuildNonApIdMap(tables["SettingsSets.json"], request.Mode),
            BuildNonApIdMap(tables["SlotExtruderMaterials.json"], request.Mode));
    }

    /// <summary>
    /// Repeats the printer and group selection of BuildProjectTables, but infers the group from
    /// project.Profiles only. Missing references are not errors here; BuildProjectTables reports
    /// them later. A plastic or composite id the project does not hold is ignored.
    /// </summary>
    private static bool TryValidateNonApPresetSources(Aura.Monolith.Domain.Entities.Project project, out string error)
    {
        error = string.Empty;

        var projectData = project.ProjectData?.SettingsSet;
        var projectDataSettingSets = project.SettingSets?.ToList() ?? new List<SettingSet>();
        var projectSettingSet = projectData == null ? projectDataSettingSets.FirstOrDefault() : null;
        var usedPrinterId = projectData?.PrinterId ?? projectSettingSet?.PrinterId;
        var usedProfileGroupId = projectData?.ProfileGroupId ?? projectSettingSet?.ProfileGroupId;
        var usedProfileId = projectData?.ProfileId ?? projectSettingSet?.ProfileId;
        var legacyProfiles = project.Profiles?.ToList() ?? new List<Profile>();
        if (usedProfileGroupId == null && usedProfileId != null)
        {
            usedProfileGroupId = legacyProfiles.FirstOrDefault(a => a.Id == usedProfileId.Value)?.ProfileGroupId;
        }

        if (usedPrinterId != null)
        {
            var printer = (project.Printers ?? Enumerable.Empty<PrinterProperties>())
                .FirstOrDefault(a => a.Id == usedPrinterId.Value);
            // Only an explicit true fails; a printer missing from the project passes this check.
            if (printer?.IsBelmetoApproved == true)
            {
                error = "Export project preset supports only non-AP printer template.";
                return false;
            }
        }

        if (usedProfileGroupId != null)
        {
            var profileGroup = (project.ProfileGroups ?? Enumerable.Empty<ProfileGroup>())
                .FirstOrDefault(a => a.Id == usedProfileGroupId.Value);
            if (profileGroup?.IsBelmetoApproved == true)
            {
                error = "Export project preset supports only non-AP profile group template.";
                return false;
            }
        }

        var sems = project.ProjectData?.SlotExtruderMaterials?.ToList() ?? new List<SlotExtruderMaterial>();

        // Distinct ids, so each plastic is checked once however many materials point to it.
        var plasticIds = sems
            .Where(a => a.PlasticId.HasValue)
            .Select(a => a.PlasticId!.Value)
            .Distinct()
            .ToList();

        var compositeIds = sems
            .Where(a => a.CompositeId.HasValue)
            .Select(a => a.CompositeId!.Value)
            .Distinct()
            .ToList();

        if (plasticIds.Count > 0)
        {
            // GroupBy keeps the first of duplicate ids, so ToDictionary cannot throw on them.
            var plasticMap = (project.Plastics ?? Enumerable.Empty<Plastic>())
                .GroupBy(a => a.Id)
                .ToDictionary(g => g.Key, g => g.First());

            foreach (var id in plasticIds)
            {
                if (plasticMap.TryGetValue(id, out var plastic) && plastic.IsBelmetoApproved)
                {
                    error = "Export project preset supports only non-AP plastic template.";
                    return false;
                }
            }
        }

        if (compositeIds.Count > 0)
        {
            var compositeMap = (project.Composites ?? Enumerable.Empty<Composite>())
                .GroupBy(a => a.Id)
                .ToDictionary(g => g.Key, g => g.First());

            foreach (var id in compositeIds)
            {
                if (compositeMap.TryGetValue(id, out var composite) && composite.IsBelmetoApproved)
                {
                    error = "Export project preset supports only non-AP composite template.";
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Loads the requester's template rows, those with a null ProjectId, and resolves each exported
    /// child row to exactly one of them. The order follows dependencies: profiles before setting
    /// sets, slots and extruders before materials, while plastics, composites, printers and profile
    /// groups arrive already mapped.
    /// </summary>
    private async Task<PresetIdMaps> BuildOverwriteChildIdMapsAsync(
        Dictionary<string, JsonArray> tables,
        ExportProjectPresetRequest request,
        Dictionary<Guid, Guid> plasticMaps,
        Dictionary<Guid, Guid> compositeMaps,
        Dictionary<Guid, Guid> printerMaps,
        Dictionary<Guid, Guid> profileGroupMaps)
    {
        var templateProfiles = (await _profileRepository.ReadByCompanyAndUserIdAsync(
                request.CompanyId,
                request.UserId,
                false))
            .Where(a => a.ProjectId == null)
            .ToList();

        var templateProfileMaterials = (await _profileMaterialRepository.ReadByCompanyAndUserIdAsync(
                request.CompanyId,
                request.UserId))
            .Where(a => a.ProjectId == null)
            .ToList();

        var templateSlots = (await _slotRepository.ReadByCompanyAndUserIdAsync(
                request.CompanyId,
                request.UserId))
            .Where(a => a.ProjectId == null)
            .ToList();

        var templateExtruderPs = (await _extruderPRepository.ReadByCompanyAndUserIdAsync(
                request.CompanyId,
                request.UserId))
            .Where(a => a.ProjectId == null)
            .ToList();

        var templateExtruderCs = (await _extruderCRepository.ReadByCompanyAndUserIdAsync(
                request.CompanyId,
                request.UserId))
            .Where(a => a.ProjectId == null)
            .ToList();

        var templateSettingSets = (await _settingSetRepository.ReadByCompanyAndUserIdAsync(
                request.CompanyId,
                request.UserId))
            .Where(a => a.ProjectId == null)
            .ToList();

        var templateSems = (await _slotExtruderMaterialRepository.ReadByCompanyAndUserIdAsync(
                request.CompanyId,
                request.UserId))
            .Where(a => a.ProjectId == null)
            .ToList();

        // Only the legacy Profiles table drives the profile map; the typed profile tables are
        // rewritten with the same map later, so a typed row whose id is absent from Profiles.json
        // keeps its id.
        var profileMaps = BuildOverwriteProfileIdMap(
            tables["Profiles.json"],
            templateProfiles,
            profileGroupMaps);

        var profileMaterialMaps = BuildOverwriteProfileMaterialIdMap(
            tables["ProfileMaterials.json"],
            templateProfileMaterials,
            profileGroupMaps,
            plasticMaps,
            compositeMaps);

        var slotMaps = BuildOverwriteSlotIdMap(
            tables["Slots.json"],
            templateSlots,
            printerMaps);

        var extruderPMaps = BuildOverwriteExtruderPIdMap(
            tables["ExtruderPs.json"],
            templateExtruderPs,
            printerMaps);

        var extruderCMaps = BuildOverwriteExtruderCIdMap(
            tables["ExtruderCs.json"],
            templateExtruderCs,
            printerMaps);

        var settingSetMaps = BuildOverwriteSettingSetIdMap(
            tables["SettingsSets.json"],
            templateSettingSets,
            printerMaps,
            profileGroupMaps,
            profileMaps);

        var semMaps = BuildOverwriteSemIdMap(
            tables["SlotExtruderMaterials.json"],
            templateSems,
            slotMaps,
            extruderPMaps,
            extruderCMaps,
            plasticMaps,
            compositeMaps);

        return new PresetIdMaps(
            plasticMaps,
            compositeMaps,
            printerMaps,
            profileGroupMaps,
            profileMaps,
            profileMaterialMaps,
            slotMaps,
            extruderPMaps,
            extruderCMaps,
            settingSetMaps,
            semMaps);
    }

    /// <summary>
    /// AddNewAp gives each distinct id a new Guid. OverwriteOriginalAp maps each row to its own
    /// OriginalApTemplateId once that id is confirmed as AP data. Any other mode needs a caller map
    /// for every id, still validates each row's OriginalApTemplateId, and then uses the caller's
    /// target, not the original id.
    /// </summary>
    private static async Task<Dictionary<Guid, Guid>> BuildApIdMap(
        JsonArray rows,
        ProjectPresetExportMode mode,
        List<ProjectPresetIdMapItem>? userMaps,
        string typeName,
        Func<Guid, Task<bool>> isOriginalApData)
    {
        // Rows without a parseable Id are left out of the map.
        var ids = rows
            .Select(GetId)
            .Where(a => a != null)
            .Select(a => a!.Value)
            .Distinct()
            .ToList();

        if (mode == ProjectPresetExportMode.AddNewAp)
        {
            return ids.ToDictionary(a => a, _ => Guid.NewGuid());
        }

        if (mode == ProjectPresetExportMode.OverwriteOriginalAp)
        {
            var result = new Dictionary<Guid, Guid>();
            // Iterates rows, not distinct ids, so for a repeated Id the last row's original id
            // wins.
            foreach (var row in rows.OfType<JsonObject>())
            {
                var id = GetId(row);
                if (id != null)
                {
                    var originalId = GetGuid(row, "OriginalApTemplateId");
                    var targetId = await ValidateOriginalApTemplateId(mode, typeName, id.Value, originalId, isOriginalApData);
                    result[id.Value] = targetId;
                }
            }

            return result;
        }

        // Duplicate SourceId entries keep the first TargetId.
        var provided = (userMaps ?? new List<ProjectPresetIdMapItem>())
            .GroupBy(a => a.SourceId)
            .ToDictionary(a => a.Key, a => a.First().TargetId);

        // Fails on the first unmapped id, before any repository call.
        foreach (var id in ids)
        {
            if (!provided.ContainsKey(id))
            {
                throw new InvalidOperationException($"OverwriteSpecifiedAp missing id map for {typeName}: {id}");
            }
        }

        foreach (var row in rows.OfType<JsonObject>())
        {
            var id = GetId(row);
            if (id != null)
            {
                var originalId = GetGuid(row, "OriginalApTemplateId");
                // The returned id is discarded; the call only enforces that the row names AP data.
                await ValidateOriginalApTemplateId(mode, typeName, id.Value, originalId, isOriginalApData);
            }
        }

        return ids.ToDictionary(a => a, a => provided[a]);
    }

    /// <summary>
    /// Returns the original id when it is present and accepted by the check; otherwise throws with
    /// the mode and type in the message.
    /// </summary>
    private static async Task<Guid> ValidateOriginalApTemplateId(
        ProjectPresetExportMode mode,
        string typeName,
        Guid sourceId,
        Guid? originalId,
        Func<Guid, Task<bool>> isOriginalApData)
    {
        if (originalId == null)
        {
            throw new InvalidOperationException($"{mode} missing OriginalApTemplateId for {typeName}: {sourceId}");
        }

        if (!await isOriginalApData(originalId.Value))
        {
            throw new InvalidOperationException($"{mode} OriginalApTemplateId is not AP data for {typeName}: {originalId.Value}");
        }

        return originalId.Value;
    }

    /// <summary>
    /// True when the item exists in the requester's company and user scope, has no ProjectId and
    /// has the approval flag set; a missing item gives false because the flag comparison fails on
    /// null. The three methods below apply the same rule to their types.
    /// </summary>
    private async Task<bool> IsOriginalPlasticApData(ExportProjectPresetRequest request, Guid originalId)
    {
        var item = await _plasticRepository.ReadByIdAsync(
            new Aura.API.Contract.ScopedId(originalId, request.CompanyId, request.UserId));
        return item?.ProjectId == null && item?.IsBelmetoApproved == true;
    }

    private async Task<bool> IsOriginalCompositeApData(ExportProjectPresetRequest request, Guid originalId)
    {
        var item = await _compositeRepository.ReadByIdAsync(
            new Aura.API.Contract.ScopedId(originalId, request.CompanyId, request.UserId));
        return item?.ProjectId == null && item?.IsBelmetoApproved == true;
    }

    private async Task<bool> IsOriginalPrinterApData(ExportProjectPresetRequest request, Guid originalId)
    {
        var item = await _printerPropertiesRepository.ReadByIdAsync(
            new Aura.API.Contract.ScopedId(originalId, request.CompanyId, request.UserId), false);
        return item?.ProjectId == null && item?.IsBelmetoApproved == true;
    }

    private async Task<bool> IsOriginalProfileGroupApData(ExportProjectPresetRequest request, Guid originalId)
    {
        var item = await _profileGroupRepository.ReadByIdAsync(
            new Aura.API.Contract.ScopedId(originalId, request.CompanyId, request.UserId));
        return item?.ProjectId == null && item?.IsBelmetoApproved == true;
    }

    /// <summary>
    /// Outside AddNewAp each id maps to itself, so a rewrite leaves it as it is; in AddNewAp each
    /// distinct id gets a new Guid.
    /// </summary>
    private static Dictionary<Guid, Guid> BuildNonApIdMap(JsonArray rows, ProjectPresetExportMode mode)
    {
        var ids = rows
            .Select(GetId)
            .Where(a => a != null)
            .Select(a => a!.Value)
            .Distinct()
            .ToList();

        return mode != ProjectPresetExportMode.AddNewAp
            ? ids.ToDictionary(a => a, a => a)
            : ids.ToDictionary(a => a, _ => Guid.NewGuid());
    }

    /// <summary>
    /// Matches a template profile by mapped group id and PrintMode, compared ignoring case: source
    /// group G mapped to G2 with PrintMode "fast" must find exactly one template in G2 with
    /// PrintMode "FAST".
    /// </summary>
    private static Dictionary<Guid, Guid> BuildOverwriteProfileIdMap(
        JsonArray rows,
        List<Profile> templateProfiles,
        Dictionary<Guid, Guid> profileGroupMaps)
    {
        var map = new Dictionary<Guid, Guid>();

        foreach (var row in rows.OfType<JsonObject>())
        {
            var sourceId = RequireId(row, "profile");
            // A group id missing from profileGroupMaps throws, because the template parent must be
            // known.
            var targetGroupId = MapRequiredGuid(row, "ProfileGroupId", profileGroupMaps, "profile", sourceId);
            var printMode = RequireString(row, "PrintMode", "profile", sourceId);

            var target = SingleMatch(
                templateProfiles.Where(a => a.ProfileGroupId == targetGroupId &&
                                            string.Equals(a.PrintMode, printMode, StringComparison.OrdinalIgnoreCase)),
                "profile",
                sourceId,
                $"ProfileGroupId={targetGroupId}, PrintMode={printMode}");

            map[sourceId] = target.Id;
        }

        return map;
    }

    /// <summary>
    /// Plastic and composite ids are optional: unmapped ones pass through, and null must meet null,
    /// so a material without a composite matches only a template without one.
    /// </summary>
    private static Dictionary<Guid, Guid> BuildOverwriteProfileMaterialIdMap(
        JsonArray rows,
        List<ProfileMaterial> templateProfileMaterials,
        Dictionary<Guid, Guid> profileGroupMaps,
        Dictionary<Guid, Guid> plasticMaps,
        Dictionary<Guid, Guid> compositeMaps)
    {
        var map = new Dictionary<Guid, Guid>();

        foreach (var row in rows.OfType<JsonObject>())
        {
            var sourceId = RequireId(row, "profile material");
            var targetGroupId = MapRequiredGuid(row, "ProfileGroupId", profileGroupMaps, "profile material", sourceId);
            var targetPlasticId = MapOptionalGuid(row, "PlasticId", plasticMaps);
            var targetCompositeId = MapOptionalGuid(row, "CompositeId", compositeMaps);

            var target = SingleMatch(
                templateProfileMaterials.Where(a =>
                    a.ProfileGroupId == targetGroupId &&
                    a.PlasticId == targetPlasticId &&
                    a.CompositeId == targetCompositeId),
                "profile material",
                sourceId,
                $"ProfileGroupId={targetGroupId}, PlasticId={targetPlasticId}, CompositeId={targetCompositeId}");

            map[sourceId] = target.Id;
        }

        return map;
    }

    private static Dictionary<Guid, Guid> BuildOverwriteSlotIdMap(
        JsonArray rows,
        List<Slot> templateSlots,
        Dictionary<Guid, Guid> printerMaps)
    {
        var map = new Dictionary<Guid, Guid>();

        foreach (var row in rows.OfType<JsonObject>())
        {
            var sourceId = RequireId(row, "slot");
            var targetPrinterId = MapRequiredGuid(row, "PrinterId", printerMaps, "slot", sourceId);
            // Index must be stored as an integer JSON number; a missing or non-integer Index
            // throws here.
            if (!TryGetInt(row, "Index", out var index))
            {
                throw new InvalidOperationException($"Overwrite mode slot missing Index: {sourceId}");
            }

            var target = SingleMatch(
                templateSlots.Where(a => a.PrinterId == targetPrinterId && a.Index == index),
                "slot",
                sourceId,
                $"PrinterId={targetPrinterId}, Index={index}");

            map[sourceId] = target.Id;
        }

        return map;
    }

    /// <summary>
    /// Plastic extruders are matched by mapped printer and Name, compared ignoring case; the
    /// composite extruder map below uses the same rule.
    /// </summary>
    private static Dictionary<Guid, Guid> BuildOverwriteExtruderPIdMap(
        JsonArray rows,
        List<ExtruderP> templateExtruders,
        Dictionary<Guid, Guid> printerMaps)
    {
        var map = new Dictionary<Guid, Guid>();

        foreach (var row in rows.OfType<JsonObject>())
        {
            var sourceId = RequireId(row, "plastic extruder");
            var targetPrinterId = MapRequiredGuid(row, "PrinterId", printerMaps, "plastic extruder", sourceId);
            var name = RequireString(row, "Name", "plastic extruder", sourceId);

            var target = SingleMatch(
                templateExtruders.Where(a => a.PrinterId == targetPrinterId &&
                                             string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase)),
                "plastic extruder",
                sourceId,
                $"PrinterId={targetPrinterId}, Name={name}");

            map[sourceId] = target.Id;
        }

        return map;
    }

    private static Dictionary<Guid, Guid> BuildOverwriteExtruderCIdMap(
        JsonArray rows,
        List<ExtruderC> templateExtruders,
        Dictionary<Guid, Guid> printerMaps)
    {
        var map = new Dictionary<Guid, Guid>();

        foreach (var row in rows.OfType<JsonObject>())
        {
            var sourceId = RequireId(row, "composite extruder");
            var targetPrinterId = MapRequiredGuid(row, "PrinterId", printerMaps, "composite extruder", sourceId);
            var name = RequireString(row, "Name", "composite extruder", sourceId);

            var target = SingleMatch(
                templateExtruders.Where(a => a.PrinterId == targetPrinterId &&
                                             string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase)),
                "composite extruder",
                sourceId,
                $"PrinterId={targetPrinterId}, Name={name}");

            map[sourceId] = target.Id;
        }

        return map;
    }

    /// <summary>
    /// Profile group and profile are optional but compared exactly, so a set with no profile
    /// matches only a template with no profile; a profile id the profile map lacks is compared
    /// unchanged.
    /// </summary>
    private static Dictionary<Guid, Guid> BuildOverwriteSettingSetIdMap(
        JsonArray rows,
        List<SettingSet> templateSettingSets,
        Dictionary<Guid, Guid> printerMaps,
        Dictionary<Guid, Guid> profileGroupMaps,
        Dictionary<Guid, Guid> profileMaps)
    {
        var map = new Dictionary<Guid, Guid>();

        foreach (var row in rows.OfType<JsonObject>())
        {
            var sourceId = RequireId(row, "setting set");
            var targetPrinterId = MapRequiredGuid(row, "PrinterId", printerMaps, "setting set", sourceId);
            var targetProfileGroupId = MapOptionalGuid(row, "ProfileGroupId", profileGroupMaps);
            var targetProfileId = MapOptionalGuid(row, "ProfileId", profileMaps);

            var target = SingleMatch(
                templateSettingSets.Where(a =>
                    a.PrinterId == targetPrinterId &&
                    a.ProfileGroupId == targetProfileGroupId &&
                    a.ProfileId == targetProfileId),
                "setting set",
                sourceId,
                $"PrinterId={targetPrinterId}, ProfileGroupId={targetProfileGroupId}, ProfileId={targetProfileId}");

            map[sourceId] = target.Id;
        }

        return map;
    }

    /// <summary>
    /// The slot is required; extruders and materials are optional, each passing through unchanged
    /// when unmapped and requiring null to meet null.
    /// </summary>
    private static Dictionary<Guid, Guid> BuildOverwriteSemIdMap(
        JsonArray rows,
        List<SlotExtruderMaterialEntity> templateSems,
        Dictionary<Guid, Guid> slotMaps,
        Dictionary<Guid, Guid> extruderPMaps,
        Dictionary<Guid, Guid> extruderCMaps,
        Dictionary<Guid, Guid> plasticMaps,
        Dictionary<Guid, Guid> compositeMaps)
    {
        var map = new Dictionary<Guid, Guid>();

        foreach (var row in rows.OfType<JsonObject>())
        {
            var sourceId = RequireId(row, "slot extruder material");
            var targetSlotId = MapRequiredGuid(row, "SlotId", slotMaps, "slot extruder material", sourceId);
            var targetExtruderPId = MapOptionalGuid(row, "ExtruderPId", extruderPMaps);
            var targetExtruderCId = MapOptionalGuid(row, "ExtruderCId", extruderCMaps);
            var targetPlasticId = MapOptionalGuid(row, "PlasticId", plasticMaps);
            var targetCompositeId = MapOptionalGuid(row, "CompositeId", compositeMaps);

            var target = SingleMatch(
                templateSems.Where(a =>
                    a.SlotId == targetSlotId &&
                    a.ExtruderPId == targetExtruderPId &&
                    a.ExtruderCId == targetExtruderCId &&
                    a.PlasticId == targetPlasticId &&
                    a.CompositeId == targetCompositeId),
                "slot extruder material",
                sourceId,
                $"SlotId={targetSlotId}, ExtruderPId={targetExtruderPId}, ExtruderCId={targetExtruderCId}, PlasticId={targetPlasticId}, CompositeId={targetCompositeId}");

            map[sourceId] = target.Id;
        }

        return map;
    }

    /// <summary>
    /// Any row without a parseable Id fails the overwrite match.
    /// </summary>
    private static Guid RequireId(JsonObject row, string typeName)
    {
        return GetId(row) ?? throw new InvalidOperationException($"Overwrite mode {typeName} missing Id");
    }

    /// <summary>
    /// A whitespace-only value counts as missing.
    /// </summary>
    private static string RequireString(JsonObject row, string fieldName, string typeName, Guid id)
    {
        var value = GetString(row, fieldName);
        if (string.IsNullOrWhiteSpace(value))
        {
            throw new InvalidOperationException($"Overwrite mode {typeName} missing {fieldName}: {id}");
        }

        return value;
    }

    /// <summary>
    /// Unlike MapOptionalGuid, a value the map lacks is an error rather than a pass-through.
    /// </summary>
    private static Guid MapRequiredGuid(
        JsonObject row,
        string fieldName,
        Dictionary<Guid, Guid> idMap,
        string typeName,
        Guid id)
    {
        var value = GetGuid(row, fieldName);
        if (value == null || !idMap.TryGetValue(value.Value, out var target))
        {
            throw new InvalidOperationException($"Overwrite mode {typeName} missing {fieldName} map: {id}");
        }

        return target;
    }

    /// <summary>
    /// Null stays null; an unmapped value is returned as it is, e.g. a PlasticId outside the
    /// exported plastics keeps its source id.
    /// </summary>
    private static Guid? MapOptionalGuid(JsonObject row, string fieldName, Dictionary<Guid, Guid> idMap)
    {
        var value = GetGuid(row, fieldName);
        if (value == null)
        {
            return null;
        }

        return idMap.TryGetValue(value.Value, out var target) ? target : value.Value;
    }

    /// <summary>
    /// Exactly one match is required; zero and several matches throw with the criteria text, to
    /// tell a missing template from an ambiguous one.
    /// </summary>
    private static T SingleMatch<T>(IEnumerable<T> matches, string typeName, Guid sourceId, string criteria)
    {
        var rows = matches.ToList();
        return rows.Count switch
        {
            1 => rows[0],
            0 => throw new InvalidOperationException($"Overwrite mode target {typeName} not found by {criteria}: {sourceId}"),
            _ => throw new InvalidOperationException($"Overwrite mode target {typeName} is ambiguous by {criteria}: {sourceId}")
        };
    }

    /// <summary>
    /// Each foreign key is looked up by its source value in the map of the table it points to, and
    /// a value with no entry is left unchanged. Primary and foreign rewrites touch different
    /// fields, so their order within a table does not matter.
    /// </summary>
    private static void RewriteIds(Dictionary<string, JsonArray> tables, ExportProjectPresetRequest request, PresetIdMaps maps)
    {
        // Only the four top-level types reset SourceType.
        RewritePrimaryRows(tables["Plastics.json"], request, maps.Plastics, setManualSourceType: true);
        RewritePrimaryRows(tables["Composites.json"], request, maps.Composites, setManualSourceType: true);
        RewritePrimaryRows(tables["PrinterProperties.json"], request, maps.Printers, setManualSourceType: true);
        RewritePrimaryRows(tables["ProfileGroups.json"], request, maps.ProfileGroups, setManualSourceType: true);

        foreach (var profilesFile in ProfileFiles)
        {
            RewritePrimaryRows(tables[profilesFile], request, maps.Profiles, setManualSourceType: false);
            RewriteGuidForeignKey(tables[profilesFile], "ProfileGroupId", maps.ProfileGroups);
        }

        RewritePrimaryRows(tables["ProfileMaterials.json"], request, maps.ProfileMaterials, setManualSourceType: false);
        RewritePrimaryRows(tables["Slots.json"], request, maps.Slots, setManualSourceType: false);
        RewritePrimaryRows(tables["ExtruderPs.json"], request, maps.ExtruderPs, setManualSourceType: false);
        RewritePrimaryRows(tables["ExtruderCs.json"], request, maps.ExtruderCs, setManualSourceType: false);
        RewritePrimaryRows(tables["SettingsSets.json"], request, maps.SettingSets, setManualSourceType: false);
        RewritePrimaryRows(tables["SlotExtruderMaterials.json"], request, maps.Sems, setManualSourceType: false);

        RewriteGuidForeignKey(tables["ProfileMaterials.json"], "ProfileGroupId", maps.ProfileGroups);
        RewriteGuidForeignKey(tables["ProfileMaterials.json"], "PlasticId", maps.Plastics);
        RewriteGuidForeignKey(tables["ProfileMaterials.json"], "CompositeId", maps.Composites);
        // Rewritten here for consistency, though NormalizeKeys later removes ProfileId from
        // profile materials.
        RewriteGuidForeignKey(tables["ProfileMaterials.json"], "ProfileId", maps.Profiles);

        RewriteGuidForeignKey(tables["Slots.json"], "PrinterId", maps.Printers);
        RewriteGuidForeignKey(tables["ExtruderPs.json"], "PrinterId", maps.Printers);
        RewriteGuidForeignKey(tables["ExtruderCs.json"], "PrinterId", maps.Printers);
        RewriteGuidForeignKey(tables["SettingsSets.json"], "PrinterId", maps.Printers);
        RewriteGuidForeignKey(tables["SettingsSets.json"], "ProfileId", maps.Profiles);
        RewriteGuidForeignKey(tables["SettingsSets.json"], "ProfileGroupId", maps.ProfileGroups);

        // Must stay in step with the fields read by GetSettingSetSemIds.
        var settingSetSemFields = new[]
        {
            "Inset0SemId",
            "InsetXPSemId",
            "InfillPSemId",
            "InfillPCellularSemId",
            "SupportSemId",
            "SupportInterfaceSemId",
            "BrimSemId",
            "SkirtSemId",
            "InsetXFSemId",
            "InfillFSemId"
        };

        foreach (var semField in settingSetSemFields)
        {
            RewriteGuidForeignKey(tables["SettingsSets.json"], semField, maps.Sems);
        }

        RewriteGuidForeignKey(tables["SlotExtruderMaterials.json"], "PlasticId", maps.Plastics);
        RewriteGuidForeignKey(tables["SlotExtruderMaterials.json"], "CompositeId", maps.Composites);
        RewriteGuidForeignKey(tables["SlotExtruderMaterials.json"], "PrinterId", maps.Printers);
        RewriteGuidForeignKey(tables["SlotExtruderMaterials.json"], "SlotId", maps.Slots);
        RewriteGuidForeignKey(tables["SlotExtruderMaterials.json"], "ExtruderPId", maps.ExtruderPs);
        RewriteGuidForeignKey(tables["SlotExtruderMaterials.json"], "ExtruderCId", maps.ExtruderCs);
    }

    /// <summary>
    /// Turns each row into a template row of the requester: Id replaced when mapped, company and
    /// user set from the request, ProjectId cleared, and the approval flag set true where the
    /// property exists. Provenance fields are nulled here and removed later by ApplyPresetShape.
    /// </summary>
    private static void RewritePrimaryRows(
        JsonArray rows,
        ExportProjectPresetRequest request,
        Dictionary<Guid, Guid> idMap,
        bool setManualSourceType)
    {
        foreach (var obj in rows.OfType<JsonObject>())
        {
            var id = GetId(obj);
            if (id != null && idMap.TryGetValue(id.Value, out var newId))
            {
                // Stored as a string so GetGuid can still parse it in later steps.
                obj["Id"] = newId.ToString();
            }

            obj["CompanyId"] = request.CompanyId.ToString();
            obj["UserId"] = request.UserId.ToString();
            obj["ProjectId"] = null;

            if (obj.ContainsKey("IsBelmetoApproved"))
            {
                obj["IsBelmetoApproved"] = true;
            }

            if (setManualSourceType && obj.ContainsKey("SourceType"))
            {
                obj["SourceType"] = 0;
            }

            if (obj.ContainsKey("SourceProjectId"))
            {
                obj["SourceProjectId"] = null;
            }

            if (obj.ContainsKey("OriginalApTemplateId"))
            {
                obj["OriginalApTemplateId"] = null;
            }
        }
    }

    /// <summary>
    /// Missing, null and blank values are skipped; a string that is not a Guid throws and stops the
    /// export.
    /// </summary>
    private static void RewriteGuidForeignKey(JsonArray rows, string fieldName, Dictionary<Guid, Guid> idMap)
    {
        foreach (var obj in rows.OfType<JsonObject>())
        {
            if (!obj.TryGetPropertyValue(fieldName, out var value) || value == null)
            {
                continue;
            }

            // A node that is not a JSON string makes GetValue throw.
            var raw = value.GetValue<string>();
            if (string.IsNullOrWhiteSpace(raw))
            {
                continue;
            }

            if (!Guid.TryParse(raw, out var guid))
            {
                throw new InvalidOperationException($"Field {fieldName} has invalid guid value: {raw}");
            }

            if (idMap.TryGetValue(guid, out var newGuid))
            {
                obj[fieldName] = newGuid.ToString();
            }
        }
    }

    /// <summary>
    /// Skipped in AddNewAp. In every other mode each row's Id already holds the target template id,
    /// so this reads that stored row and copies its integer Key and parent keys onto the exported
    /// row, aligning it with what is stored.
    /// </summary>
    private async Task ApplyOverwriteTemplateIdentityAsync(
        Dictionary<string, JsonArray> tables,
        ExportProjectPresetRequest request)
    {
        if (request.Mode == ProjectPresetExportMode.AddNewAp)
        {
            return;
        }

        await ApplyOverwriteTemplateIdentity(
            tables["Plastics.json"],
            "plastic",
            id => ReadExistingPresetIdentity(request, id, async scopedId =>
            {
                var item = await _plasticRepository.ReadByIdAsync(scopedId);
                return item == null ? null : new PresetIdentity(item.Key, item.IsBelmetoApproved);
            }));

        await ApplyOverwriteTemplateIdentity(
            tables["Composites.json"],
            "composite",
            id => ReadExistingPresetIdentity(request, id, async scopedId =>
            {
                var item = await _compositeRepository.ReadByIdAsync(scopedId);
                return item == null ? null : new PresetIdentity(item.Key, item.IsBelmetoApproved);
            }));

        await ApplyOverwriteTemplateIdentity(
            tables["PrinterProperties.json"],
            "printer",
            id => ReadExistingPresetIdentity(request, id, async scopedId =>
            {
                var item = await _printerPropertiesRepository.ReadByIdAsync(scopedId, false);
                return item == null ? null : new PresetIdentity(item.Key, item.IsBelmetoApproved);
            }));

        await ApplyOverwriteTemplateIdentity(
            tables["ProfileGroups.json"],
            "profile group",
            id => ReadExistingPresetIdentity(request, id, async scopedId =>
            {
                var item = await _profileGroupRepository.ReadByIdAsync(scopedId);
                return item == null ? null : new PresetIdentity(item.Key, item.IsBelmetoApproved);
            }));

        foreach (var file in ProfileFiles)
        {
            await ApplyOverwriteTemplateIdentity(
                tables[file],
                "profile",
                id => ReadExistingPresetIdentity(request, id, async scopedId =>
                {
                    // Profile identities carry no approval flag, so the AP check is skipped for
                    // them; a null group key is written as 0.
                    var item = await _profileRepository.ReadByIdAsync(scopedId, false);
                    return item == null
                        ? null
                        : new PresetIdentity(item.Key, ForeignKeys: new Dictionary<string, int>
                        {
                            ["ProfileGroupKey"] = item.ProfileGroupKey ?? 0
                        });
                }));
        }

        // Child identities leave the approval flag null, so for them only existence is checked.
        await ApplyOverwriteTemplateIdentity(
            tables["ProfileMaterials.json"],
            "profile material",
            id => ReadExistingPresetIdentity(request, id, async scopedId =>
            {
                var item = await _profileMaterialRepository.ReadByIdAsync(scopedId);
                return item == null
                    ? null
                    : new PresetIdentity(item.Key, ForeignKeys: new Dictionary<string, int>
                    {
                        ["ProfileGroupKey"] = item.ProfileGroupKey
                    });
            }));

        await ApplyOverwriteTemplateIdentity(
            tables["Slots.json"],
            "slot",
            id => ReadExistingPresetIdentity(request, id, async scopedId =>
            {
                var item = await _slotRepository.ReadByIdAsync(scopedId);
                return item == null
                    ? null
                    : new PresetIdentity(item.Key, ForeignKeys: new Dictionary<string, int>
                    {
                        ["PrinterKey"] = item.PrinterKey
                    });
            }));

        await ApplyOverwriteTemplateIdentity(
            tables["ExtruderPs.json"],
            "plastic extruder",
            id => ReadExistingPresetIdentity(request, id, async scopedId =>
            {
                var item = await _extruderPRepository.ReadByIdAsync(scopedId);
                return item == null
                    ? null
                    : new PresetIdentity(item.Key, ForeignKeys: new Dictionary<string, int>
                    {
                        ["PrinterKey"] = item.PrinterKey
                    });
            }));

        await ApplyOverwriteTemplateIdentity(
            tables["ExtruderCs.json"],
            "composite extruder",
            id => ReadExistingPresetIdentity(request, id, async scopedId =>
            {
                var item = await _extruderCRepository.ReadByIdAsync(scopedId);
                return item == null
                    ? null
                    : new PresetIdentity(item.Key, ForeignKeys: new Dictionary<string, int>
                    {
                        ["PrinterKey"] = item.PrinterKey
                    });
            }));

        await ApplyOverwriteTemplateIdentity(
            tables["SettingsSets.json"],
            "setting set",
            id => ReadExistingPresetIdentity(request, id, async scopedId =>
            {
                var item = await _settingSetRepository.ReadByIdAsync(scopedId);
                return item == null
                    ? null
                    : new PresetIdentity(item.Key, ForeignKeys: new Dictionary<string, int>
                    {
                        ["PrinterKey"] = item.PrinterKey
                    });
            }));

        await ApplyOverwriteTemplateIdentity(
            tables["SlotExtruderMaterials.json"],
            "slot extruder material",
            id => ReadExistingPresetIdentity(request, id, async scopedId =>
            {
                var item = await _slotExtruderMaterialRepository.ReadByIdAsync(scopedId);
                return item == null
                    ? null
                    : new PresetIdentity(item.Key, ForeignKeys: new Dictionary<string, int>
                    {
                        ["SlotKey"] = item.SlotKey
                    });
            }));
    }

    /// <summary>
    /// Rows without a Key property or a parseable Id are left alone. A missing target throws; an
    /// approval flag of false throws, while null passes.
    /// </summary>
    private static async Task ApplyOverwriteTemplateIdentity(
        JsonArray rows,
        string typeName,
        Func<Guid, Task<PresetIdentity?>> readExistingIdentity)
    {
        foreach (var row in rows.OfType<JsonObject>())
        {
            if (!row.ContainsKey("Key"))
            {
                continue;
            }

            var id = GetId(row);
            if (id == null)
            {
                continue;
            }

            var identity = await readExistingIdentity(id.Value);
            if (identity == null)
            {
                throw new InvalidOperationException($"Overwrite mode target {typeName} not found: {id.Value}");
            }

            if (identity.IsBelmetoApproved == false)
            {
                throw new InvalidOperationException($"Overwrite mode target {typeName} is not AP data: {id.Value}");
            }

            // NormalizeKeys reassigns keys only in AddNewAp, so this stored key stays in the
            // export.
            row["Key"] = identity.Key;

            // Adds or replaces parent key fields, e.g. a slot gets PrinterKey from the stored
            // slot; NormalizeKeys may overwrite it from the exported printer's Key.
            foreach (var foreignKey in identity.ForeignKeys)
            {
                row[foreignKey.Key] = foreignKey.Value;
            }
        }
    }

    private static Task<PresetIdentity?> ReadExistingPresetIdentity(
        ExportProjectPresetRequest request,
        Guid id,
        Func<Aura.API.Contract.ScopedId, Task<PresetIdentity?>> readIdentity)
    {
        return readIdentity(new Aura.API.Contract.ScopedId(id, request.CompanyId, request.UserId));
    }

    /// <summary>
    /// Key and parent keys of a stored row; a null approval flag means the flag is not checked.
    /// </summary>
    private sealed record PresetIdentity(
        int Key,
        bool? IsBelmetoApproved = null,
        IReadOnlyDictionary<string, int>? ForeignKeys = null)
    {
        /// <summary>
        /// A null ForeignKeys argument becomes an empty dictionary, so callers loop over it without
        /// a null check.
        /// </summary>
        public IReadOnlyDictionary<string, int> ForeignKeys { get; } = ForeignKeys ?? new Dictionary<string, int>();
    }

    /// <summary>
    /// Child rows live in their own tables, so nested collections on printers, profile groups and
    /// slots are emptied or removed, and provenance fields are stripped from every row of every
    /// table.
    /// </summary>
    private static void ApplyPresetShape(Dictionary<string, JsonArray> tables)
    {
        foreach (var printerNode in tables["PrinterProperties.json"].OfType<JsonObject>())
        {
            printerNode["Slots"] = new JsonArray();
            printerNode["ExtruderPs"] = new JsonArray();
            printerNode["ExtruderCs"] = new JsonArray();
            printerNode["SettingSets"] = new JsonArray();
        }

        foreach (var profileGroupNode in tables["ProfileGroups.json"].OfType<JsonObject>())
        {
            profileGroupNode["Profiles"] = new JsonArray();
            profileGroupNode.Remove("ProfileMaterials");
        }

        // Only legacy profile rows get ProfileMaterials set to null; the typed profile tables are
        // left as serialized.
        foreach (var profileNode in tables["Profiles.json"].OfType<JsonObject>())
        {
            profileNode["ProfileMaterials"] = null;
        }

        foreach (var slotNode in tables["Slots.json"].OfType<JsonObject>())
        {
            // The slot's nested list is written under SlotExtruderMaterialEntitys and the
            // SlotExtruderMaterials property removed.
            slotNode["SlotExtruderMaterialEntitys"] = new JsonArray();
            slotNode.Remove("SlotExtruderMaterials");
        }

        foreach (var rows in tables.Values)
        {
            foreach (var obj in rows.OfType<JsonObject>())
            {
                obj.Remove("SourceType");
                obj.Remove("SourceProjectId");
                obj.Remove("OriginalApTemplateId");
            }
        }
    }

    /// <summary>
    /// Keys are renumbered only in AddNewAp; afterwards, in every mode, each child's parent key is
    /// filled from the exported parent row with the matching id.
    /// </summary>
    private static void NormalizeKeys(
        Dictionary<string, JsonArray> tables,
        ProjectPresetExportMode mode)
    {
        if (mode == ProjectPresetExportMode.AddNewAp)
        {
            // Each table is numbered separately from 1, so a printer and a slot may both have Key
            // 1.
            foreach (var file in PresetFiles)
            {
                AssignSequentialKeys(tables[file]);
            }
        }

        // Built after keys are final; a duplicate Id within one table makes ToDictionary throw.
        var printerKeyById = BuildKeyById(tables["PrinterProperties.json"]);
        var profileGroupKeyById = BuildKeyById(tables["ProfileGroups.json"]);
        var slotKeyById = BuildKeyById(tables["Slots.json"]);

        foreach (var profileFile in ProfileFiles)
        {
            foreach (var row in tables[profileFile].OfType<JsonObject>())
            {
                // A row whose ProfileGroupId is in the map gets that group's Key: group row Id G
                // with Key 1 gives profile rows with ProfileGroupId G a ProfileGroupKey of 1.
                SetKeyByGuid(row, "ProfileGroupId", "ProfileGroupKey", profileGroupKeyById);
            }
        }

        foreach (var row in tables["ProfileMaterials.json"].OfType<JsonObject>())
        {
            SetKeyByGuid(row, "ProfileGroupId", "ProfileGroupKey", profileGroupKeyById);
            // Profile materials leave without any profile link, id or key.
            row.Remove("ProfileId");
            row.Remove("ProfileKey");
        }

        foreach (var row in tables["Slots.json"].OfType<JsonObject>())
        {
            SetKeyByGuid(row, "PrinterId", "PrinterKey", printerKeyById);
        }

        foreach (var row in tables["ExtruderPs.json"].OfType<JsonObject>())
        {
            SetKeyByGuid(row, "PrinterId", "PrinterKey", printerKeyById);
        }

        foreach (var row in tables["ExtruderCs.json"].OfType<JsonObject>())
        {
            SetKeyByGuid(row, "PrinterId", "PrinterKey", printerKeyById);
        }

        foreach (var row in tables["SettingsSets.json"].OfType<JsonObject>())
        {
            SetKeyByGuid(row, "PrinterId", "PrinterKey", printerKeyById);
        }

        foreach (var row in tables["SlotExtruderMaterials.json"].OfType<JsonObject>())
        {
            SetKeyByGuid(row, "SlotId", "SlotKey", slotKeyById);
        }
    }

    /// <summary>
    /// Rebuilds each row with exactly the columns of the matching template file, in that file's
    /// order: missing columns become null and extra ones are dropped. Without a preset directory,
    /// or for a file with no usable columns, tables stay as they are.
    /// </summary>
    private static void ApplyPresetSchema(Dictionary<string, JsonArray> tables)
    {
        var presetDir = FindPresetDirectory();
        if (presetDir == null)
        {
            return;
        }

        foreach (var file in PresetFiles)
        {
            var schema = ReadSchema(Path.Combine(presetDir, file));
            if (schema.Count == 0)
            {
                continue;
            }

            var rows = tables[file];
            for (var i = 0; i < rows.Count; i++)
            {
                if (rows[i] is not JsonObject source)
                {
                    continue;
                }

                var normalized = new JsonObject();

                foreach (var key in schema)
                {
                    // DeepClone is needed because a JsonNode can have only one parent and the
                    // source object still owns the value.
                    normalized[key] = source.TryGetPropertyValue(key, out var value)
                        ? value?.DeepClone()
                        : null;
                }

                rows[i] = normalized;
            }
        }
    }

    /// <summary>
    /// "out" has no extension and becomes out/project-preset-{id}.zip; "out/preset.json" becomes
    /// "out/preset.json.zip"; "a.ZIP" is kept. A directory such as "exports.v2" has extension ".v2"
    /// and so becomes "exports.v2.zip".
    /// </summary>
    private static string ResolveZipPath(string exportPath, Guid projectId)
    {
        if (string.IsNullOrWhiteSpace(exportPath))
        {
            throw new ArgumentException("ExportPath must be provided", nameof(exportPath));
        }

        var extension = Path.GetExtension(exportPath);
        if (string.IsNullOrEmpty(extension))
        {
            return Path.Combine(exportPath, $"project-preset-{projectId}.zip");
        }

        if (!extension.Equals(".zip", StringComparison.OrdinalIgnoreCase))
        {
            return exportPath + ".zip";
        }

        return exportPath;
    }

    /// <summary>
    /// The writer encodes UTF-8; disposing writer and stream at the end flushes the text and closes
    /// the entry, so the next entry can be created.
    /// </summary>
    private static void WriteJsonEntry(ZipArchive archive, string entryName, JsonArray data, JsonSerializerOptions jsonOptions)
    {
        var entry = archive.CreateEntry(entryName, CompressionLevel.Optimal);
        using var stream = entry.Open();
        using var writer = new StreamWriter(stream);

        var json = JsonSerializer.Serialize(data, jsonOptions);

        writer.Write(json);
    }

    /// <summary>
    /// Copies the manifest file as it is from the same directory that supplied the column
    /// templates.
    /// </summary>
    private static void CopyManifestIfAvailable(ZipArchive archive)
    {
        var presetDir = FindPresetDirectory();
        if (presetDir == null)
        {
            return;
        }

        var sourceManifest = Path.Combine(presetDir, "manifest.json");
        if (!File.Exists(sourceManifest))
        {
            return;
        }

        archive.CreateEntryFromFile(sourceManifest, "manifest.json", CompressionLevel.Optimal);
    }

    /// <summary>
    /// Walks up from the current directory, then from the application base directory; at each level
    /// resources/Templates/Presets is tried before Templates/Presets, so the nearest existing
    /// folder wins. Returns null when neither root reaches one.
    /// </summary>
    private static string? FindPresetDirectory()
    {
        var roots = new[]
        {
            Directory.GetCurrentDirectory(),
            AppContext.BaseDirectory
        };

        foreach (var root in roots)
        {
            var current = new DirectoryInfo(root);
            while (current != null)
            {
                var candidates = new[]
                {
                    Path.Combine("resources", "Templates", "Presets"),
                    Path.Combine("Templates", "Presets")
                };

                foreach (var relative in candidates)
                {
                    var candidate = Path.Combine(current.FullName, relative);
                    if (Directory.Exists(candidate))
                    {
                        return candidate;
                    }
                }

                current = current.Parent;
            }
        }

        return null;
    }

    /// <summary>
    /// Column names come from the first object only, in its order. A missing file, an empty array,
    /// a non-array root or a non-object first element give an empty list; malformed JSON throws
    /// from JsonNode.Parse.
    /// </summary>
    private static List<string> ReadSchema(string filePath)
    {
        if (!File.Exists(filePath))
        {
            return new List<string>();
        }

        var root = JsonNode.Parse(File.ReadAllText(filePath)) as JsonArray;
        if (root is not { Count: > 0 })
        {
            return new List<string>();
        }

        if (root[0] is not JsonObject first)
        {
            return new List<string>();
        }

        return first.Select(a => a.Key).ToList();
    }

    /// <summary>
    /// Rows without a Key property are skipped and do not use a number: three rows with the middle
    /// one lacking Key get keys 1 and 2.
    /// </summary>
    private static void AssignSequentialKeys(JsonArray rows)
    {
        var nextKey = 1;

        foreach (var row in rows.OfType<JsonObject>())
        {
            if (!row.ContainsKey("Key"))
            {
                continue;
            }

            row["Key"] = nextKey++;
        }
    }

    /// <summary>
    /// Rows lacking a parseable Id or an integer Key are left out; a repeated Id throws.
    /// </summary>
    private static Dictionary<Guid, int> BuildKeyById(JsonArray rows)
    {
        return rows
            .OfType<JsonObject>()
            .Select(row => new { Id = GetId(row), Key = TryGetInt(row, "Key", out var key) ? key : (int?)null })
            .Where(a => a.Id != null && a.Key != null)
            .ToDictionary(a => a.Id!.Value, a => a.Key!.Value);
    }

    /// <summary>
    /// The key field is written only when the parent is found; otherwise the serialized value
    /// stays.
    /// </summary>
    private static void SetKeyByGuid(JsonObject row, string idField, string keyField, Dictionary<Guid, int> keyById)
    {
        var id = GetGuid(row, idField);
        if (id != null && keyById.TryGetValue(id.Value, out var key))
        {
            row[keyField] = key;
        }
    }

    /// <summary>
    /// Any node that is not an object, including null, gives null.
    /// </summary>
    private static Guid? GetId(JsonNode? node)
    {
        return node is JsonObject obj ? GetGuid(obj, "Id") : null;
    }

    /// <summary>
    /// A missing, null or unparseable value gives null, while a node that is not a JSON string
    /// throws from GetValue.
    /// </summary>
    private static Guid? GetGuid(JsonObject row, string fieldName)
    {
        if (!row.TryGetPropertyValue(fieldName, out var value) || value == null)
        {
            return null;
        }

        var raw = value.GetValue<string>();
        return Guid.TryParse(raw, out var guid) ? guid : null;
    }

    /// <summary>
    /// Missing and null both give null; a node that is not a JSON string throws.
    /// </summary>
    private static string? GetString(JsonObject row, string fieldName)
    {
        return row.TryGetPropertyValue(fieldName, out var value) && value != null
            ? value.GetValue<string>()
            : null;
    }

    /// <summary>
    /// A string such as "3" or a number with a fraction fails GetValue&lt;int&gt;; the exception is
    /// swallowed and the result is false with value 0.
    /// </summary>
    private static bool TryGetInt(JsonObject row, string fieldName, out int value)
    {
        value = 0;
        if (!row.TryGetPropertyValue(fieldName, out var nodeValue) || nodeValue == null)
        {
            return false;
        }

        try
        {
            value = nodeValue.GetValue<int>();
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// One map per exported table, from source id to the id written in the export.
    /// </summary>
    private record PresetIdMaps(
        Dictionary<Guid, Guid> Plastics,
        Dictionary<Guid, Guid> Composites,
        Dictionary<Guid, Guid> Printers,
        Dictionary<Guid, Guid> ProfileGroups,
        Dictionary<Guid, Guid> Profiles,
        Dictionary<Guid, Guid> ProfileMaterials,
        Dictionary<Guid, Guid> Slots,
        Dictionary<Guid, Guid> ExtruderPs,
        Dictionary<Guid, Guid> ExtruderCs,
        Dictionary<Guid, Guid> SettingSets,
        Dictionary<Guid, Guid> Sems);
}

/*
 * Rebuilds a project from a 3MF file that carries Aura metadata: it creates a temporary project
 * entity, fixes up the embedded settings JSON, and restores parts, mask parts, layup rules,
 * extruder slot materials and the settings set. Each part's model comes from its project data,
 * from the client's request parts or from a mesh converted out of the 3MF objects, in that order.
 * Models are uploaded under a company/user/project storage prefix before the project row is
 * created. After the database save, the response is written as a snapshot and indexed in the
 * project file store.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Engine.ThreeMF;
using Aura.Engine.ThreeMF.Models;
using Aura.Models.DTO.Project;
using Aura.Models.DTO.Settings;
using Aura.Models.Entities.Project;
using Aura.Models.Mappers;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.API.Contract.Responses.Project;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Services.ProjectStorage;
using MassTransit;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Aura.Monolith.Domain.Handlers.Project;

/// <summary>
/// Handler for importing 3MF files with Aura metadata
/// </summary>
/// <remarks>
/// Recreates the project with its settings, parts, layup rules, and mask parts.
/// </remarks>
public partial class Import3MFHandler : IRequestHandler<Import3MFRequest, BaseResponse<OpenProjectResponse>> {
    /// <summary>
    /// Imports a 3MF file with Aura project metadata
    /// </summary>
    private async Task<BaseResponse<OpenProjectResponse>> ImportWithAuraConfigAsync(
        Import3MFRequest request,
        ThreeMFImportResult importResult,
        string fileName,
        ThreeMFModel threeMFModel) {
        var auraConfig = importResult.AuraProjectConfig;
        var companyId = request.CompanyId;
        var userId = request.UserId;

        // Generate new project ID
        var projectId = Guid.NewGuid();
        var exportedDbVersion = auraConfig.DatabaseVersion;
        var currentDbVersionResult = await _projectService.CurrentDbVersion();
        // If the version lookup fails, the current version counts as 0, so any exported version
        // above 0 triggers the newer-version warning below.
        var currentDbVersion = currentDbVersionResult.IsOk() ? currentDbVersionResult.Payload : 0;

        _logger.LogInformation(
            "3MF import database version check: exported version = {ExportedVersion}, current version = {CurrentVersion}",
            exportedDbVersion,
            currentDbVersion);

        // This is only a warning: the import carries on, and version differences are handled later
        // by ApplyVersionBasedMigration.
        if (exportedDbVersion > currentDbVersion) {
            _logger.LogWarning(
                "3MF file was exported from a newer version ({ExportedVersion}) than current ({CurrentVersion}). Import may fail.",
                exportedDbVersion,
                currentDbVersion);
        }

        // Determine project name
        var projectName = request.ProjectName;
        // The name falls back from the request, to the name stored in the 3MF config, to the
        // uploaded file name without extension. Blank or whitespace-only values count as missing
        // at each step.
        if (string.IsNullOrWhiteSpace(projectName)) {
            projectName = auraConfig.ProjectName;
        }

        if (string.IsNullOrWhiteSpace(projectName)) {
            projectName = Path.GetFileNameWithoutExtension(fileName);
        }

        _logger.LogInformation("Creating project {ProjectName} with ID {ProjectId}",
            projectName, projectId);

        // Create project
        var project = new Entities.Project(projectId, userId, companyId, projectName);
        project.PrintMode = auraConfig.PrintMode;
        project.Thumbnail56 = auraConfig.Thumbnail56;
        project.Thumbnail80 = auraConfig.Thumbnail80;
        project.Thumbnail256 = auraConfig.Thumbnail256;
        // The project starts as temporary, which matches the isTemp: true passed to the index
        // entry at the end.
        project.IsTemp = 1;
        // Version records the database version the file was exported with, not the current one.
        project.Version = auraConfig.DatabaseVersion;

        // Storage prefix shared by every part and mask part model upload below.
        var filePathToLocal = $"{companyId}/{userId}/{projectId}";

        // Parse ProjectSettings from JSON for response
        ProjectSettingsDTO? projectSettings = null;
        if (!string.IsNullOrEmpty(importResult.ProjectSettingsJson)) {
            try {
                // The raw JSON is normalized before deserialization, but
                // ApplyMissingGapFillDefaults receives the original raw JSON.
                var normalizedProjectSettingsJson = NormalizeLegacySupportImport(importResult.ProjectSettingsJson);

                projectSettings = JsonSerializer.Deserialize<ProjectSettingsDTO>(
                    normalizedProjectSettingsJson,
                    AuraProjectConfig.JsonOptions);

                if (projectSettings != null) {
                    projectSettings = ApplyMissingGapFillDefaults(projectSettings, importResult.ProjectSettingsJson);
                }

                if (projectSettings != null)
                {
                    // Each step runs only if the previous one left a non-null DTO. Migration runs
                    // before the settings are rebound to the new company, user and project IDs.
                    projectSettings = ApplyVersionBasedMigration(projectSettings, exportedDbVersion, currentDbVersion);
                }

                if (projectSettings != null) {
                    projectSettings = RebindProjectSettingsScope(projectSettings, companyId, userId, projectId);
                }

                if (projectSettings != null) {
                    try {
                        // Only argument errors from the profile normalizer abort the whole import
                        // with an error response. Any other exception falls through to the outer
                        // catch.
                        projectSettings = new ProjectSettingsTypedProfileNormalizer().Normalize(projectSettings, true);
                    } catch (Exception ex) when (ex is ArgumentException or ArgumentOutOfRangeException) {
                        _logger.LogWarning(ex, "Failed to normalize ProjectSettings profiles from 3MF");
                        return new BaseResponse<OpenProjectResponse>(
                            false,
                            null,
                            $"Invalid ProjectSettings profiles: {ex.Message}"
                        );
                    }
                }
            } catch (Exception ex) {
                // Parse or processing failures are logged and swallowed. The import goes on with
                // projectSettings holding whatever value it had when the exception was thrown, or
                // null if deserialization itself failed.
                _logger.LogWarning(ex, "Failed to parse ProjectSettingsJson");
            }
        }

        // Parse ProjectData for response reconstruction
        ProjectDataDTO? projectData = null;
        if (!string.IsNullOrEmpty(importResult.ProjectDataJson)) {
            try {
                projectData = JsonSerializer.Deserialize<ProjectDataDTO>(
                    importResult.ProjectDataJson,
                    AuraProjectConfig.JsonOptions);
            } catch (Exception ex) {
                // A bad ProjectDataJson leaves projectData null, which later yields no parts and a
                // failure response.
                _logger.LogWarning(ex, "Failed to parse ProjectDataJson");
            }
        }

        // Merge part models from request.Parts (from client's second request) with 3MF file parts
        // Priority: request.Parts takes precedence over 3MF file parts
        var requestPartsDict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        if (request.Parts != null && request.Parts.Count > 0) {
            foreach (var part in request.Parts) {
                // Entries missing either an Id or a Model are ignored. A later duplicate Id
                // overwrites an earlier one.
                if (!string.IsNullOrEmpty(part.Id) && !string.IsNullOrEmpty(part.Model)) {
                    // Convert GUID to string format if needed
                    if (Guid.TryParse(part.Id, out var partIdGuid)) {
                        // GUID ids are re-rendered in the standard hyphenated form, so a braced or
                        // upper-case GUID matches the keys built from the 3MF objects and project
                        // data.
                        requestPartsDict[partIdGuid.ToString()] = part.Model;
                    } else {
                        requestPartsDict[part.Id] = part.Model;
                    }
                }
            }
            _logger.LogDebug("Loaded {Count} part models from request.Parts parameter", requestPartsDict.Count);
        }

        // Build dictionary of base64-encoded GZip meshes from 3MF objects as fallback
        // Only include meshes that are not in request.Parts (primary source)
        var fileMeshesDict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        // Parts that already carry model data in the project data never need a mesh from the file.
        var existingPartIds = projectData?.Parts?
            .Where(part => !string.IsNullOrEmpty(part.Model))
            .Select(part => part.Id.ToString())
            .ToHashSet(StringComparer.OrdinalIgnoreCase) ?? new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var obj in threeMFModel.Objects) {
            // Objects without a PartId or with an empty mesh are never used as model sources.
            if (!string.IsNullOrEmpty(obj.PartId) && obj.Mesh.Triangles.Count > 0) {
                // Normalize PartId to GUID string format for comparison
                var normalizedPartId = obj.PartId;
                if (Guid.TryParse(obj.PartId, out var partIdGuid)) {
                    normalizedPartId = partIdGuid.ToString();
                }

                // Skip if already in request.Parts (priority)
                if (requestPartsDict.ContainsKey(normalizedPartId)) {
                    // Request models take priority, so the 3MF mesh is not converted for these
                    // parts.
                    continue;
                }

                // Also skip if the project data already holds the part's model
                if (existingPartIds.Contains(normalizedPartId)) {
                    continue;
                }

                // Convert mesh to base64-encoded GZip Wavefront OBJ
                var modelBase64 = ThreeMFImporter.ConvertMeshToBase64GZip(obj.Mesh, obj.Name ?? "Part");
                // Conversion is the costly step, so it runs only for parts that still lack a model
                // from any other source.
                fileMeshesDict[normalizedPartId] = modelBase64;
            }
        }

        // Create parts from Aura metadata using mapper
        var parts = new List<Part>();
        var maskParts = new List<MaskPart>();
        var layupRules = new List<LayupRule>();

        if (projectData?.Parts != null) {
            foreach (var partDto in projectData.Parts) {
                // Use mapper to create Part entity from ProjectDataDTO part
                var part = await _partMapper.MapAsync(partDto);
                
                // Priority 1: Use request.Parts data if available (from client's second request)
                if (string.IsNullOrEmpty(part.Model)) {
                    // Lookups use the part DTO's id string. Both dictionaries compare keys
                    // case-insensitively.
                    var requestPartKey = partDto.Id.ToString();
                    if (requestPartsDict.TryGetValue(requestPartKey, out var requestPartModel)) {
                        part.Model = requestPartModel;
                        _logger.LogDebug("Part {PartId} model data loaded from request.Parts parameter", part.Id);
                    } else if (fileMeshesDict.TryGetValue(requestPartKey, out var fileModel)) {
                        // Priority 2: Fallback to 3MF mesh data
                        part.Model = fileModel;
                        _logger.LogDebug("Part {PartId} model data loaded from 3MF mesh", part.Id);
                    }
                }
                
                // A part is added even if no model was found for it.
                parts.Add(part);

                // Upload part model to blob storage if available
                if (!string.IsNullOrEmpty(part.Model)) {
                    // Uploading happens per part before the project is saved, using the prefix
                    // built above.
                    await UploadPartModelAsync(filePathToLocal, part);
                }

                // Convert mask parts using mapper
                if (partDto.MaskParts != null) {
                    foreach (var maskPartDto in partDto.MaskParts) {
                        // Mask parts are collected into one flat list across all parts; mask
                        // models are uploaded the same way as part models.
                        var maskPart = await _maskPartMapper.MapAsync(maskPartDto);
                        maskParts.Add(maskPart);

                        if (!string.IsNullOrEmpty(maskPart.Model)) {
                            await UploadMaskPartModelAsync(filePathToLocal, maskPart);
                        }
                    }
                }

                // Convert layup rules using mapper
                if (partDto.LayupRules != null) {
                    foreach (var ruleDto in partDto.LayupRules) {
                        var rule = _layupRuleMapper.Map(ruleDto);
                        layupRules.Add(rule);
                    }
                }
            }
        }

        // An empty list also covers missing or unparseable project data. The uploads above have
        // already run by this point.
        if (parts.Count == 0) {
            return new BaseResponse<OpenProjectResponse>(false, null, "No valid parts found in 3MF file");
        }

        _logger.LogInformation("Restored project data: Parts={PartCount}, MaskParts={MaskPartCount}, LayupRules={LayupRuleCount}",
            parts.Count, maskParts.Count, layupRules.Count);

        // Map settings from DTOs or create default SettingsSet
        var settingsSet = projectData?.SettingsSet != null
            ? _settingsSetMapper.Map(projectData.SettingsSet)
            : new SettingsSet(Guid.NewGuid(), null, null, null, null, null, null, null, null, null, null, null, null, null);

        // Import extruder material slot preferences from 3MF project data
        var slotExtruderMaterials = projectData?.SlotExtruderMaterials?
            .Select(dto => _slotExtruderMaterialMapper.Map(dto))
            .ToList() ?? new List<SlotExtruderMaterial>();

        // Set project data from Aura models
        project.SetProjectDataFromAuraModels(parts, layupRules, maskParts, slotExtruderMaterials, settingsSet);

        // Save the project
        var result = await _projectRepository.CreateAsync(project, CancellationToken);
        // A failed result and a null payload are both treated as a failed save.
        if (!result.IsOk() || result.Payload == null) {
            _logger.LogError("Failed to create project in database");
            return new BaseResponse<OpenProjectResponse>(false, null, "Failed to create project");
        }

        // Response DTOs reuse the original slot material and settings set DTOs when present.
        // Otherwise the default settings entity is mapped back to a DTO.
        var projectDataDTO = BuildProjectDataDTO(
            parts,
            maskParts,
            layupRules,
            projectData?.SlotExtruderMaterials?.ToList() ?? new List<SlotExtruderMaterialDTO>(),
            projectData?.SettingsSet ?? _settingsSetMapper.Map(settingsSet),
            projectData
        );

        // projectSettings may be null here if the file had no settings JSON or it failed to parse.
        var response = BuildOpenProjectResponse(project, projectSettings, projectDataDTO);

        // The three storage paths are resolved first so the index entry can reference them.
        var projectFileKey = await _projectFileStore.GetProjectJsonPathAsync(userId, project.Id, CancellationToken);
        var project3mfPath = await _projectFileStore.GetProject3MfPathAsync(userId, project.Id, CancellationToken);
        var thumbnailPath = await _projectFileStore.GetThumbnailPathAsync(userId, project.Id, CancellationToken);

        // The snapshot is the OpenProjectResponse itself, written only after the database create
        // succeeded.
        await _projectFileStore.SaveSnapshotAsync(userId, project.Id, response, CancellationToken);
        await _projectFileStore.UpsertIndexItemAsync(
            userId,
            ProjectIndexItem.FromProject(
                response,
                isTemp: true,
                thumbnailPath: thumbnailPath,
                projectJsonPath: projectFileKey,
                project3MfPath: project3mfPath
            ),
            CancellationToken
        );

        _logger.LogInformation("3MF import with Aura config completed: Project {ProjectId}, Parts: {PartCount}, MaskParts: {MaskPartCount}, LayupRules: {LayupRuleCount}",
            project.Id, parts.Count, maskParts.Count, layupRules.Count);

        // Success returns the same response object that was saved as the snapshot.
        return new BaseResponse<OpenProjectResponse>(true, response);
    }
}

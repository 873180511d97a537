/*
 * Turns cloud project JSON into an OpenProjectResponse envelope, accepting a response that holds
 * the project as an object or as a JSON-encoded string. Each path first rewrites the raw JSON
 * through SupportProfileJsonCompatibility, then deserializes, then hands the project to
 * NormalizeProjectData. That step serializes the project again to find MaskParts and LayupRules
 * arrays stored beside the parts and folds them into the matching parts by part id. It also
 * normalizes the profile settings and stamps each profile with the project's company, user and
 * project ids.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings.TypedProfiles;
using Aura.Models.Mappers;
using Aura.Models.Serialization;
using Aura.Monolith.API.Contract.Responses.Project;
using System.Linq;
using Aura.Models.DTO.Project;

namespace Aura.Monolith.Domain.Services.ProjectStorage;

public static class CloudProjectPayloadNormalizer
{
    public static BaseResponse<OpenProjectResponse> DeserializeProjectDetail(string json, JsonSerializerOptions options)
    {
        // Empty or whitespace input yields null, not an envelope with an error.
        if (string.IsNullOrWhiteSpace(json))
        {
            return null;
        }

        json = SupportProfileJsonCompatibility.NormalizeLegacyInterfaceUnitsReadJson(
            SupportProfileJsonCompatibility.NormalizeReadJson(json));

        using JsonDocument document = JsonDocument.Parse(json);
        // JsonElement property lookup is case-sensitive, so both casings are tried; if neither is
        // found, the whole text is still deserialized as an envelope using the options.
        if (!document.RootElement.TryGetProperty("Response", out var responseElement) &&
            !document.RootElement.TryGetProperty("response", out responseElement))
        {
            var response = JsonSerializer.Deserialize<BaseResponse<OpenProjectResponse>>(json, options);
            return response?.Response == null
                ? response
                : new BaseResponse<OpenProjectResponse>(
                    response.Success,
                    NormalizeProjectData(response.Response, options),
                    response.ErrorMessage,
                    response.ErrorCode,
                    response.TraceId);
        }

        // A string here means the project is double-encoded: the envelope carries JSON text that
        // must be parsed a second time.
        if (responseElement.ValueKind == JsonValueKind.String)
        {
            var wrapper = JsonSerializer.Deserialize<BaseResponse<string>>(json, options);
            if (wrapper == null)
            {
                return null;
            }

            var inner = wrapper.Response;
            // A failed or empty wrapper keeps its status and error details but carries no project.
            if (!wrapper.Success || string.IsNullOrWhiteSpace(inner))
            {
                return new BaseResponse<OpenProjectResponse>(
                    wrapper.Success,
                    null,
                    wrapper.ErrorMessage,
                    wrapper.ErrorCode,
                    wrapper.TraceId);
            }

            // Success is derived from whether a project came out, so an envelope marked successful
            // whose inner JSON deserializes to null is reported as failed; parse exceptions
            // propagate.
            var project = DeserializeOpenProject(inner, options);
            return new BaseResponse<OpenProjectResponse>(
                project != null,
                project,
                wrapper.ErrorMessage,
                wrapper.ErrorCode,
                wrapper.TraceId);
        }

        var normalized = JsonSerializer.Deserialize<BaseResponse<OpenProjectResponse>>(json, options);
        return normalized?.Response == null
            ? normalized
            : new BaseResponse<OpenProjectResponse>(
                normalized.Success,
                NormalizeProjectData(normalized.Response, options),
                normalized.ErrorMessage,
                normalized.ErrorCode,
                normalized.TraceId);
    }

    public static OpenProjectResponse DeserializeOpenProject(string json, JsonSerializerOptions options)
    {
        // Text unwrapped from a string-typed response reaches this point as plain JSON only after
        // unwrapping, so it gets the same compatibility rewrite as a top-level payload.
        json = SupportProfileJsonCompatibility.NormalizeLegacyInterfaceUnitsReadJson(
            SupportProfileJsonCompatibility.NormalizeReadJson(json));

        var project = JsonSerializer.Deserialize<OpenProjectResponse>(json, options);
        return project is null ? null : NormalizeProjectData(project, options);
    }

    private static OpenProjectResponse NormalizeProjectData(OpenProjectResponse project, JsonSerializerOptions options)
    {
        // Without project data the project is returned as is, so its settings also skip profile
        // normalization.
        if (project.ProjectData == null)
        {
            return project;
        }

        using JsonDocument document = JsonDocument.Parse(JsonSerializer.Serialize(project, options));
        // The property casing follows the options' naming policy, so both spellings are checked.
        if (!document.RootElement.TryGetProperty("ProjectData", out var projectDataElement) &&
            !document.RootElement.TryGetProperty("projectData", out projectDataElement))
        {
            return project;
        }

        var legacyMasks = ReadLegacyArray<MaskPartDTO>(
            projectDataElement,
            "MaskParts",
            "maskParts",
            options);

        var legacyLayups = ReadLegacyArray<LayupRuleDTO>(
            projectDataElement,
            "LayupRules",
            "layupRules",
            options);

        // Each part id maps to all of its legacy entries; entries whose PartId matches no part are
        // never looked up and are dropped.
        var masksByPartId = legacyMasks
            .GroupBy(a => a.PartId)
            .ToDictionary(a => a.Key, a => a.ToList());

        var layupsByPartId = legacyLayups
            .GroupBy(a => a.PartId)
            .ToDictionary(a => a.Key, a => a.ToList());

        // Parts are rebuilt rather than mutated; a null part list becomes empty and null marker
        // data becomes an empty list.
        var partsWithMergedLegacyData = (project.ProjectData.Parts ?? new List<PartDTO>())
            .Select(part => new PartDTO(
                part.Id,
                part.Name,
                part.Type,
                part.Model,
                MergeById(
                    part.LayupRules,
                    layupsByPartId.TryGetValue(part.Id, out var layups) ? layups : null),
                MergeById(
                    part.MaskParts,
                    masksByPartId.TryGetValue(part.Id, out var masks) ? masks : null),
                part.MarkerDatas ?? new List<PartMarkerDataDTO>(),
                part.IsEnabled,
                part.IsLayupsEnabled,
                part.IsMasksEnabled))
            .ToList();

        // Stays null when the project has no settings, so the result then carries null settings.
        ProjectSettingsDTO projectSettings = null;

        if (project.ProjectSettings != null)
        {
            try
            {
                projectSettings = new ProjectSettingsTypedProfileNormalizer()
                    .Normalize(project.ProjectSettings, includeLegacyProfiles: false);

                // The with-expressions produce copies, so each profile points at this project's
                // company, user and project ids; a null profile list becomes an empty one.
                projectSettings = projectSettings with
                {
                    SpeedyProfiles = (projectSettings.SpeedyProfiles ?? Enumerable.Empty<SpeedyProfileDTO>())
                        .Select(profile => profile with
                        {
                            CompanyId = project.CompanyId,
                            UserId = project.UserId,
                            ProjectId = project.ProjectId
                        })
                        .ToList(),

                    ReinForcedProfiles = (projectSettings.ReinForcedProfiles ?? Enumerable.Empty<ReinForcedProfileDTO>())
                        .Select(profile => profile with
                        {
                            CompanyId = project.CompanyId,
                            UserId = project.UserId,
                            ProjectId = project.ProjectId
                        })
                        .ToList(),

                    FortifiedProfiles = (projectSettings.FortifiedProfiles ?? Enumerable.Empty<FortifiedProfileDTO>())
                        .Select(profile => profile with
                        {
                            CompanyId = project.CompanyId,
                            UserId = project.UserId,
                            ProjectId = project.ProjectId
                        })
                        .ToList()
                };
            }
            catch (Exception ex)
            {
                // The project id is logged before rethrowing, and the rethrow aborts the whole
                // deserialization with the original stack trace.
                Console.WriteLine(
                    $"Failed to normalize cloud project download profile payload for project {project.ProjectId}: {ex.Message}");

                throw;
            }
        }

        // A missing creation time is replaced with the current UTC time, so the value differs from
        // call to call.
        return new OpenProjectResponse(
            projectId: project.ProjectId,
            userId: project.UserId,
            companyId: project.CompanyId,
            projectName: project.ProjectName,
            creationDateTime: project.CreationDateTime ?? DateTime.UtcNow,
            lastUpdateDateTime: project.LastUpdateDateTime,
            projectSettings: projectSettings,

            projectData: new ProjectDataDTO(
                Parts: partsWithMergedLegacyData,
                SlotExtruderMaterials: project.ProjectData.SlotExtruderMaterials ?? new List<Aura.Models.DTO.Settings.SlotExtruderMaterialDTO>(),
                SettingsSet: project.ProjectData.SettingsSet)
            {
                PrintPauses = project.ProjectData.PrintPauses
            },

            slicingResultPath: project.SlicingResultPath,
            thumbnail56: project.Thumbnail56,
            thumbnail80: project.Thumbnail80,
            thumbnail256: project.Thumbnail256,
            printMode: project.PrintMode,
            version: project.Version)
        {
            // These values are not constructor parameters here and are copied through the
            // initializer.
            UnionMD5 = project.UnionMD5,
            IsSynced = project.IsSynced,
            ThumbnailPath = project.ThumbnailPath
        };
    }

    private static List<T> ReadLegacyArray<T>(
        JsonElement projectData,
        string pascalName,
        string camelName,
        JsonSerializerOptions options)
    {
        JsonElement element;

        // The PascalCase name wins when both spellings are present.
        if (!projectData.TryGetProperty(pascalName, out element) &&
            !projectData.TryGetProperty(camelName, out element))
        {
            return new List<T>();
        }

        // A null, object or scalar value is treated the same as a missing property.
        if (element.ValueKind != JsonValueKind.Array)
        {
            return new List<T>();
        }

        return JsonSerializer.Deserialize<List<T>>(element.GetRawText(), options) ?? new List<T>();
    }

    private static List<T> MergeById<T>(IEnumerable<T> current, IEnumerable<T> legacy)
        where T : class
    {
        // Current entries keep their order and win on duplicate ids; legacy entries are only
        // appended. For example, current ids A,B with legacy B,C give A,B,C, with B taken from
        // current.
        var result = current?.ToList() ?? new List<T>();

        if (legacy == null)
        {
            return result;
        }

        // Duplicates already inside the current list are kept; the set only stops legacy items
        // from repeating an id.
        var existing = new HashSet<Guid>(result.Select(GetId));

        foreach (var item in legacy)
        {
            var id = GetId(item);

            // Add returns false for an id already seen, so of several legacy items sharing an id
            // only the first is appended.
            if (existing.Add(id))
            {
                result.Add(item);
            }
        }

        return result;
    }

    private static Guid GetId<T>(T item)
    {
        // Reflection uses the static type T; without a Guid-typed Id property every item maps to
        // Guid.Empty and such items collapse onto one id.
        var value = typeof(T).GetProperty("Id")?.GetValue(item);

        return value is Guid id ? id : Guid.Empty;
    }
}

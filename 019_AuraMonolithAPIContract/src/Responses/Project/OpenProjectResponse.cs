/*
 * Project response that adds settings data, project data and a slicing result path to
 * ResponseProject; it is built either empty, for JSON deserialization through init setters, or
 * through the full constructor.
 */
using System.Text.Json.Serialization;
using Aura.Models.DTO.Project;

namespace Aura.Monolith.API.Contract.Responses.Project;

public class OpenProjectResponse : ResponseProject
{
    public ProjectSettingsDTO ProjectSettings { get; init; }
    
    public ProjectDataDTO ProjectData { get; init; }

    public string SlicingResultPath { get; init; }

    [JsonConstructor]
    public OpenProjectResponse()
    {
    }

    /// <summary>
    /// The shared fields go to ResponseProject, but null is passed for the MD5 argument, so
    /// UnionMD5 starts null while ThumbnailPath and IsSynced are left unset; Version defaults to 0.
    /// </summary>
    public OpenProjectResponse(
        Guid projectId,
        Guid userId,
        Guid companyId,
        string projectName,
        DateTime creationDateTime,
        DateTime? lastUpdateDateTime,
        ProjectSettingsDTO projectSettings,
        ProjectDataDTO projectData,
        string slicingResultPath,
        string thumbnail56,
        string thumbnail80,
        string thumbnail256,
        string printMode,
        long version = 0) : base(
        projectId,
        userId,
        companyId,
        projectName,
        creationDateTime,
        lastUpdateDateTime,
        thumbnail56,
        thumbnail80,
        thumbnail256,
        null,
        printMode,
        version)
    {
        ProjectSettings = projectSettings;
        ProjectData = projectData;
        SlicingResultPath = slicingResultPath;
    }
}

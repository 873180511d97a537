/*
 * Sync-side project response that adds settings, project data and a slicing result path to
 * ResponseProject; only derived types can call the protected empty constructor, and the full
 * constructor sets everything.
 */
using Aura.Models.DTO.Project;

namespace Aura.Monolith.API.Contract.Responses.Project;

public class ProjectSyncResponse : ResponseProject
{
    /// <summary>
    /// This property is named ProjectSettingsDTO here, whereas the open and upload responses name
    /// it ProjectSettings.
    /// </summary>
    public ProjectSettingsDTO ProjectSettingsDTO { get; init; }
    
    public ProjectDataDTO ProjectData { get; init; }
    
    public string SlicingResultPath { get; init; }

    protected ProjectSyncResponse()
    {
    }

    /// <summary>
    /// Passes null as the MD5 to the base, so UnionMD5 starts null; version defaults to 0.
    /// </summary>
    public ProjectSyncResponse(
        Guid projectId,
        Guid userId,
        Guid companyId,
        string name,
        DateTime creationDateTime,
        DateTime? lastUpdateDateTime,
        ProjectSettingsDTO projectSettingsDto,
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
        name,
        creationDateTime,
        lastUpdateDateTime,
        thumbnail56,
        thumbnail80,
        thumbnail256,
        null,
        printMode,
        version)
    {
        ProjectSettingsDTO = projectSettingsDto;
        ProjectData = projectData;
        SlicingResultPath = slicingResultPath;
    }
}

/*
 * Upload-side project response with the same shape as the open response: ResponseProject plus
 * settings, project data and a slicing result path, all init-only.
 */
using Aura.Models.DTO.Project;

namespace Aura.Monolith.API.Contract.Responses.Project;

public class ProjectUploadResponse : ResponseProject
{
    public ProjectSettingsDTO ProjectSettings { get; init; }
    
    public ProjectDataDTO ProjectData { get; init; }
    
    public string SlicingResultPath { get; init; }

    protected ProjectUploadResponse()
    {
    }
    
    /// <summary>
    /// Hands the shared fields to ResponseProject with null for the MD5, so UnionMD5 starts null
    /// while ThumbnailPath and IsSynced stay unset; version defaults to 0.
    /// </summary>
    public ProjectUploadResponse(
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
        ProjectSettings = projectSettingsDto;
        ProjectData = projectData;
        SlicingResultPath = slicingResultPath;
    }
}

/*
 * Upload progress for one project as an integer percent, mirroring the download progress type; no
 * range is checked.
 */
namespace Aura.Monolith.API.Contract.Responses.Project;

public class ResponseUploadProgress
{
    public Guid ProjectId { get; init; }
    
    public int PercentProgress { get; init; }
    
    public ResponseUploadProgress(Guid projectId, int percentProgress)
    {
        ProjectId = projectId;
        PercentProgress = percentProgress;
    }
}

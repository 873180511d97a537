/*
 * Download progress for one project as an integer percent; the constructor sets both values and
 * checks no range.
 */
namespace Aura.Monolith.API.Contract.Responses.Project;

public class ResponseDownloadProgress
{
    public Guid ProjectId { get; init; }
    
    public int PercentProgress { get; init; }
    
    public ResponseDownloadProgress(Guid projectId, int percentProgress)
    {
        ProjectId = projectId;
        PercentProgress = percentProgress;
    }
}

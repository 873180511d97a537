/*
 * Download progress for one project, with an integer percent; the constructor sets both values.
 */
namespace Aura.GUI.Web.Contract.Responses.Project;

public class ResponseDownloadProgress
{
    public Guid ProjectId { get; init; }
    public int PercentProgress { get; init; }
    public ResponseDownloadProgress(Guid projectId, int percentProgress)
    {
        this.ProjectId = projectId;
        this.PercentProgress = percentProgress;
    }
}

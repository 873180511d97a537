/*
 * Upload progress for one project, with an integer percent; the constructor sets both values.
 */
namespace Aura.GUI.Web.Contract.Responses.Project;

public class ResponseUploadProgress
{
    public Guid ProjectId { get; init; }
    public int PercentProgress { get; init; }
    public ResponseUploadProgress(Guid projectId, int percentProgress)
    {
        this.ProjectId = projectId;
        this.PercentProgress = percentProgress;
    }
}

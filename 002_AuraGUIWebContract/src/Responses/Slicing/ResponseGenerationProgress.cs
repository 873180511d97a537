/*
 * Progress report for one generation run: a fractional percent, an optional message, a run id, a
 * sequence number, a state string and completed and total work counts. Only projectId and
 * percentProgress are required. The other values default to no message, an empty run id, sequence
 * 0, state "Running" and zero work counts.
 */
namespace Aura.GUI.Web.Contract.Responses.Slicing;

public class ResponseGenerationProgress
{
    public Guid ProjectId { get; init; }
    public double PercentProgress { get; init; }
    public string Message { get; init; }

    public Guid RunId { get; init; }
    public long Sequence { get; init; }
    public string State { get; init; }
    public int CompletedWork { get; init; }
    public int TotalWork { get; init; }

    public ResponseGenerationProgress(
        Guid projectId,
        double percentProgress,
        string message = null,
        Guid runId = default,
        long sequence = 0,
        string state = "Running",
        int completedWork = 0,
        int totalWork = 0)
    {
        this.ProjectId = projectId;
        this.PercentProgress = percentProgress;
        this.Message = message;
        this.RunId = runId;
        this.Sequence = sequence;
        this.State = state;
        this.CompletedWork = completedWork;
        this.TotalWork = totalWork;
    }
}

/*
 * Requests a state change for a job on a printer. JobId and ClientId remain settable, and ClientId
 * is null until assigned.
 */
using System;

namespace Aura.API.Contract.Internal;

public class SetJobState
{
    public Guid PrinterId { get; }
    public Guid JobId { get; set; }
    public JobState JobState { get; }
    public string ClientId { get; set; }

    public SetJobState(Guid printerId, Guid jobId, JobState jobState)
    {
        PrinterId = printerId;
        JobId = jobId;
        JobState = jobState;
    }
}

/*
 * Reports a job's progress for a client. JobId is also init-settable, and PrinterId stays null
 * until it is assigned.
 */
using System;

namespace Aura.API.Contract.Internal;

public class JobProgressReceived
{
    public string ClientId { get; }
    public Guid? PrinterId { get; set; }
    public Guid JobId { get; init; }
    public double Progress { get; }

    public JobProgressReceived(Guid jobId, string clientId, double progress)
    {
        ClientId = clientId;
        JobId = jobId;
        Progress = progress;
    }
}

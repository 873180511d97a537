/*
 * Reports the file transfer progress of a job for a client; PrinterId is optional and settable.
 */
using System;

namespace Aura.API.Contract.Internal;

public class JobTransferProgressReceived
{
    public string ClientId { get; }

    public Guid? PrinterId { get; set; }
    
    public Guid JobId { get; }
    
    public double Progress { get; }

    public JobTransferProgressReceived(string clientId, Guid jobId, double progress)
    {
        ClientId = clientId;
        JobId = jobId;
        Progress = progress;
    }
}

/*
 * Reports that a job was invoked, pairing the job id with the client id.
 */
using System;

namespace Aura.API.Contract.Internal;

public class JobInvoked
{
    public Guid JobId { get; }

    public string ClientId { get; }

    public JobInvoked(Guid jobId, string clientId)
    {
        JobId = jobId;
        ClientId = clientId;
    }
}

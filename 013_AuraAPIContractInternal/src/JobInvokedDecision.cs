/*
 * Carries the result decided for an invoked job, along with the job and client ids. PrinterId is
 * optional and is set after construction.
 */
using System;

namespace Aura.API.Contract.Internal;

public class JobInvokedDecision
{
    public Guid JobId { get; }
    
    public Guid? PrinterId { get; set; }

    public JobInvokeResult Result { get; }

    public string ClientId { get; }

    public JobInvokedDecision(Guid jobId, string clientId, JobInvokeResult result)
    {
        JobId = jobId;
        ClientId = clientId;
        Result = result;
    }
}

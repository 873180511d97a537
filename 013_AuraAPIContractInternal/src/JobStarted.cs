/*
 * Reports a started job for a client together with its file transfer status. PrinterId is nullable
 * and can be assigned after construction.
 */
using System;

namespace Aura.API.Contract.Internal;

public class JobStarted
{
    public string ClientId { get; }
    
    public Guid? PrinterId { get; set; }

    public Guid JobId { get; }
    public FileTransferStatus FileTransferStatus { get; }

    public JobStarted(string clientId, Guid jobId, FileTransferStatus fileTransferStatus)
    {
        ClientId = clientId;
        JobId = jobId;
        FileTransferStatus = fileTransferStatus;
    }
}

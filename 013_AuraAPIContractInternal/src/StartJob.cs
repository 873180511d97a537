/*
 * Commands a printer to start a job, carrying the job file's bytes and name. ClientId is nullable
 * and can be set after construction.
 */
using System;

namespace Aura.API.Contract.Internal;

public class StartJob
{
    public Guid JobId { get; }
    public Guid PrinterId { get; }
    public byte[] Payload { get; }
    
    public string Filename { get; }

    public string? ClientId { get; set; }

    public StartJob(Guid jobId, Guid printerId, byte[] payload, string filename)
    {
        JobId = jobId;
        PrinterId = printerId;
        Payload = payload;
        Filename = filename;
    }
}

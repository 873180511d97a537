/*
 * Pairs a printer identifier with a job identifier, which here, unlike in ResponsePrinter, cannot
 * be null.
 */
using System;

namespace Aura.Monolith.API.Contract.Responses;

public class ResponsePrinterUpdateCurrentJob
{
    public Guid Id { get; }
    public Guid CurrentJobId { get; }

    public ResponsePrinterUpdateCurrentJob(Guid id, Guid currentJobId)
    {
        Id = id;
        CurrentJobId = currentJobId;
    }
}

/*
 * Pairs a printer identifier with an integer error count, both fixed at construction.
 */
using System;

namespace Aura.Monolith.API.Contract.Responses;

public class ResponsePrinterUpdateErrorCount
{
    public Guid Id { get; }
    public int Count { get; }

    public ResponsePrinterUpdateErrorCount(Guid id, int count)
    {
        Id = id;
        Count = count;
    }
}

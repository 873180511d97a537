/*
 * Pairs a printer identifier with its last error text, fixed once the object is constructed.
 */
using System;

namespace Aura.Monolith.API.Contract.Responses;

public class ResponsePrinterUpdateLastError
{
    public Guid Id { get; }
    public string LastError { get; }

    public ResponsePrinterUpdateLastError(Guid id, string lastError)
    {
        Id = id;
        LastError = lastError;
    }
}

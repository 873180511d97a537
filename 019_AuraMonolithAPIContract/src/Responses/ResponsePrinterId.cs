/*
 * Carries a single printer identifier, read-only after construction.
 */
using System;

namespace Aura.Monolith.API.Contract.Responses;

public class ResponsePrinterId
{
    public Guid Id { get; }
    
    public ResponsePrinterId(Guid id)
    {
        Id = id;
    }
}

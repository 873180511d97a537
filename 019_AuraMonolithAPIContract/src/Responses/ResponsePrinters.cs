/*
 * Wraps a sequence of printer responses and stores the sequence reference without copying or
 * enumerating it.
 */
using System.Collections.Generic;

namespace Aura.Monolith.API.Contract.Responses;

public class ResponsePrinters
{
    public IEnumerable<ResponsePrinter> Printers { get; }
    
    public ResponsePrinters(IEnumerable<ResponsePrinter> printers)
    {
        Printers = printers;
    }
}

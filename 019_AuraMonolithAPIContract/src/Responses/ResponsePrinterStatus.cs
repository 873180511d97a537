/*
 * Pairs a printer identifier with a PrinterState value from the Aura.API.Contract namespace.
 */
using System;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Responses;

public class ResponsePrinterStatus
{
    public Guid Id { get; }
    public PrinterState PrinterState { get; }

    public ResponsePrinterStatus(Guid id, PrinterState printerState)
    {
        Id = id;
        PrinterState = printerState;
    }
}

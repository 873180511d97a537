/*
 * Reports a printer state for a client; PrinterId starts null and is settable after construction.
 */
using System;

namespace Aura.API.Contract.Internal;

public class PrinterStateReceived
{
    public string ClientId { get; }
    public Guid? PrinterId { get; set; }

    public PrinterState PrinterState { get; }
    
    public PrinterStateReceived(string clientId, PrinterState printerState)
    {
        ClientId = clientId;
        PrinterState = printerState;
    }
}

/*
 * Asks for a printer's data by id; ClientId stays null unless it is set.
 */
using System;

namespace Aura.API.Contract.Internal;

public class GetPrinterData
{
    public Guid PrinterId { get; }

    public string? ClientId { get; set; }

    public GetPrinterData(Guid printerId)
    {
        PrinterId = printerId;
    }
}

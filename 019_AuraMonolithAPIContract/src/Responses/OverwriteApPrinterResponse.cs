/*
 * Positional record that returns a printer plus overwritten and skipped counts, reported
 * separately for ExtruderP and ExtruderC.
 */
using Aura.Models.DTO.Settings;

namespace Aura.Monolith.API.Contract.Responses
{
    public record OverwriteApPrinterResponse(
        PrinterDTO Printer,
        int OverwrittenExtruderPCount,
        int SkippedExtruderPCount,
        int OverwrittenExtruderCCount,
        int SkippedExtruderCCount);
}

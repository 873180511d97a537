/*
 * Carries a printer and its new firmware and hardware values for UpdateHardAsync.
 */
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Services.Entities
{
    public record UpdarePrinterHardData(Printer Printer, string FirmwareVersion, string FirmwareType, string HardwareVersion);
}

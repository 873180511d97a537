/*
 * Input to UpdateNamingAsync; a null name or model id leaves that field unchanged.
 */
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Services.Entities
{
    public record UpdatePrinterNamingData(Printer Printer, string NewName, string NewDescription, Guid? NewPrinterModelId);
}

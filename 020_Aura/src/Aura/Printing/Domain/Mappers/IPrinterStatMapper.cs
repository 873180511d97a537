/*
 * Contract for turning a PrinterStat entity into a ResponsePrinterStat.
 */
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

public interface IPrinterStatMapper
{
    ResponsePrinterStat Map(PrinterStat stat);
}

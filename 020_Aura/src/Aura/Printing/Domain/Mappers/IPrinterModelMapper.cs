/*
 * Contract for turning a PrinterModel entity into a ResponsePrinterModel.
 */
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

public interface IPrinterModelMapper
{
    ResponsePrinterModel Map(PrinterModel printerModel);
}

/*
 * Contract for turning a Printer entity into a ResponsePrinter.
 */
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

public interface IPrinterMapper
{
    ResponsePrinter Map(Printer printer);
}

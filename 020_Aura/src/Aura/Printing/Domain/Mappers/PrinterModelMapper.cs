using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

/// <summary>
/// <inheritdoc cref="IPrinterModelMapper"/>
/// </summary>
public class PrinterModelMapper : IPrinterModelMapper
{
    /// <summary>
    /// <inheritdoc cref="IPrinterModelMapper.Map"/>
    /// </summary>
    public ResponsePrinterModel Map(PrinterModel printerModel) =>
        new(printerModel.Id, printerModel.Name);
}

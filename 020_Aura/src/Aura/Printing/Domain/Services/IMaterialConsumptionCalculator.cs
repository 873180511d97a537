/*
 * Declares material consumption calculation for a source on a printer model, taken either from the
 * source alone or from caller-supplied plastic and fiber consumption lists.
 */
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Services;

public interface IMaterialConsumptionCalculator
{
    IEnumerable<CalculatedMaterialConsumption> FromSource(PrinterModel printerModel, Source source);

    IEnumerable<CalculatedMaterialConsumption> FromValues(
        IList<double> plasticConsumptionsMeters,
        IList<double> fiberConsumptionsMeters,
        PrinterModel printerModel,
        Source source);
}

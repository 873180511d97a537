/*
 * Contract for turning a MaterialConsumptionPrinterStat entity into its matching response type.
 */
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

public interface IMaterialConsumptionPrinterStatMapper
{
    ResponseMaterialConsumptionPrinterStat Map(MaterialConsumptionPrinterStat stat);
}

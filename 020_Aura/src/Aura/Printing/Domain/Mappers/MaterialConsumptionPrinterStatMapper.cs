using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

/// <summary>
/// <inheritdoc cref="IMaterialConsumptionPrinterStatMapper"/>
/// </summary>
public class MaterialConsumptionPrinterStatMapper : IMaterialConsumptionPrinterStatMapper
{
    /// <summary>
    /// <inheritdoc cref="IMaterialConsumptionPrinterStatMapper.Map"/>
    /// </summary>
    public ResponseMaterialConsumptionPrinterStat Map(MaterialConsumptionPrinterStat stat) =>
        new(stat.Id, stat.PrinterId, stat.CompanyId, stat.MaterialName, stat.MaterialType, stat.ConsumedWeek, stat.ConsumedMonth, stat.ConsumedYear, stat.ConsumedWhole);
}

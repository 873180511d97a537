using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

/// <summary>
/// <inheritdoc cref="IMaterialConsumptionCompanyStatMapper"/>
/// </summary>
public class MaterialConsumptionCompanyStatMapper : IMaterialConsumptionCompanyStatMapper
{
    /// <summary>
    /// <inheritdoc cref="IMaterialConsumptionCompanyStatMapper.Map"/>
    /// </summary>
    public ResponseMaterialConsumptionCompanyStat Map(MaterialConsumptionCompanyStat stat) =>
        new(stat.Id, stat.CompanyId, stat.MaterialName, stat.MaterialType, stat.ConsumedWeek, stat.ConsumedMonth, stat.ConsumedYear, stat.ConsumedWhole);
}

using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

/// <summary>
/// <inheritdoc cref="IMaterialConsumptionArchiveMapper"/>
/// </summary>
public class MaterialConsumptionArchiveMapper : IMaterialConsumptionArchiveMapper
{
    /// <summary>
    /// <inheritdoc cref="IMaterialConsumptionArchiveMapper.Map"/>
    /// </summary>
    public ResponseMaterialConsumptionArchive Map(MaterialConsumptionArchive archive) =>
        new(archive.MaterialName, archive.MaterialType, archive.Consumed);
}

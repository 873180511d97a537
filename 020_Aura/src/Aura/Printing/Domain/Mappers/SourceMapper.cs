using System.Linq;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

/// <summary>
/// <inheritdoc cref="ISourceMapper"/>
/// </summary>
public class SourceMapper : ISourceMapper
{
    /// <summary>
    /// <inheritdoc cref="ISourceMapper.Map"/>
    /// </summary>
    public ResponseSource Map(Source source) =>
        new(source.Id, source.CompanyId, source.UserId, source.CodeFileName, source.CodePath, source.PrintDuration,
            source.CreationDateTime, source.PrinterModel,
            source.MaterialConsumptions.Select(Map).ToList(),
            source.LastPrint, source.PrintCount, source.CodeFileSize, source.ProjectFileSize)
        {
            GroupId = source.GroupId,
            ProjectPath = source.ProjectPath,
            ProjectFileName = source.ProjectFileName
        };

    /// <summary>
    /// <inheritdoc cref="ISourceMapper.Map(Aura.Printing.Domain.Entities.MaterialConsumption)"/>
    /// </summary>
    public ResponseMaterialConsumption Map(MaterialConsumption materialConsumption) =>
        new(materialConsumption.Id, materialConsumption.MaterialName, materialConsumption.ExtruderIndex,
            materialConsumption.Count, materialConsumption.MaterialType);
}

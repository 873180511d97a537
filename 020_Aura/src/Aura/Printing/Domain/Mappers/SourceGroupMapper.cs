/*
 * Copies a SourceGroup entity into a ResponseSourceGroup. Description is set through the
 * initializer, not the constructor.
 */
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

public class SourceGroupMapper : ISourceGroupMapper
{
    public ResponseSourceGroup Map(SourceGroup sourceGroup) =>
        new (sourceGroup.Id, sourceGroup.CompanyId, sourceGroup.UserId, sourceGroup.Name,
             sourceGroup.LastUpdated, sourceGroup.FileCount, sourceGroup.IsVoid)
        {
            Description = sourceGroup.Description,
        };
}

/*
 * Contract for turning a SourceGroup entity into a ResponseSourceGroup.
 */
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

public interface ISourceGroupMapper
{
    ResponseSourceGroup Map(SourceGroup sourceGroup);
}

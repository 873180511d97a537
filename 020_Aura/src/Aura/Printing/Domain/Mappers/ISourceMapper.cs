/*
 * Two Map overloads turn a Source or a MaterialConsumption into its response type.
 */
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

public interface ISourceMapper
{
    ResponseSource Map(Source source);
    ResponseMaterialConsumption Map(MaterialConsumption materialConsumption);
}

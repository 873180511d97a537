/*
 * Contract for turning a MaterialConsumptionArchive entity into its matching response type.
 */
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

public interface IMaterialConsumptionArchiveMapper
{
    ResponseMaterialConsumptionArchive Map(MaterialConsumptionArchive archive);
}

/*
 * Contract for turning a MaterialConsumptionCompanyStat entity into its matching response type.
 */
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

public interface IMaterialConsumptionCompanyStatMapper
{
    ResponseMaterialConsumptionCompanyStat Map(MaterialConsumptionCompanyStat stat);
}

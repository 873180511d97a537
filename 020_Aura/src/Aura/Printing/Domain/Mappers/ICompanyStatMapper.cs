/*
 * Contract for turning a CompanyStat entity into a ResponseCompanyStat.
 */
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

public interface ICompanyStatMapper
{
    ResponseCompanyStat Map(CompanyStat stat);
}

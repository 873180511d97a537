/*
 * Contract for turning a TotalPrintTimeByWeekDayCompanyStat entity into its matching response
 * type.
 */
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

public interface ITotalPrintTimeByWeekDayCompanyStatMapper
{
    ResponseTotalPrintTimeByWeekDayCompanyStat Map(TotalPrintTimeByWeekDayCompanyStat stat);
}

using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

/// <summary>
/// <inheritdoc cref="ITotalPrintTimeByWeekDayCompanyStatMapper"/>
/// </summary>
public class TotalPrintTimeByWeekDayCompanyStatMapper : ITotalPrintTimeByWeekDayCompanyStatMapper
{
    /// <summary>
    /// <inheritdoc cref="ITotalPrintTimeByWeekDayCompanyStatMapper.Map"/>
    /// </summary>
    public ResponseTotalPrintTimeByWeekDayCompanyStat Map(TotalPrintTimeByWeekDayCompanyStat stat) =>
        new(stat.Id, stat.CompanyId, stat.MondayTimeS, stat.TuesdayTimeS, stat.WednesdayTimeS, stat.ThursdayTimeS, stat.FridayTimeS, stat.SaturdayTimeS, stat.SundayTimeS);
}

using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

/// <summary>
/// <inheritdoc cref="ICompanyStatMapper"/>
/// </summary>
public class CompanyStatMapper : ICompanyStatMapper
{
    /// <summary>
    /// <inheritdoc cref="ICompanyStatMapper.Map"/>
    /// </summary>
    public ResponseCompanyStat Map(CompanyStat stat) =>
        new(stat.Id, stat.CompanyId, stat.JobCountWeek, stat.JobCountMonth, stat.JobCountYear, stat.JobCountWhole, stat.SourceCount,
            stat.PrintTimeWeekS, stat.PrintTimeMonthS, stat.PrintTimeYearS, stat.PrintTimeWholeS, stat.PlasticConsumedGr,
            stat.CompositeConsumedM, stat.WorkloadAvg, stat.UsersCount, stat.PrintersCount);
}

/*
 * Declares storage for company-level print-time statistics split by weekday. It offers single and
 * batch create, update and delete, plus reads by company, id list or all company ids. Methods
 * return bare values instead of RequestResult and take no CancellationToken.
 */
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Repositories;

public interface ITotalPrintTimeByWeekDayCompanyStatRepository
{
    Task<TotalPrintTimeByWeekDayCompanyStat> CreateAsync(TotalPrintTimeByWeekDayCompanyStatData data);
    Task<IEnumerable<TotalPrintTimeByWeekDayCompanyStat>> CreateAsync(
        IEnumerable<TotalPrintTimeByWeekDayCompanyStatData> datas);

    /// <summary>
    /// The result is nullable, so callers must handle a null stat for a company.
    /// </summary>
    Task<TotalPrintTimeByWeekDayCompanyStat?> ReadByCompanyIdAsync(Guid companyId);
    Task<IEnumerable<TotalPrintTimeByWeekDayCompanyStat>> ReadByCompanyIdsAsync(IEnumerable<Guid> companyIds);
    Task<IEnumerable<Guid>> ReadAllCompanyIdsAsync();
    Task<IEnumerable<TotalPrintTimeByWeekDayCompanyStat>> ReadByIdsAsync(IEnumerable<Guid> ids);

    Task UpdateAsync(TotalPrintTimeByWeekDayCompanyStat stat);
    Task UpdateAsync(IEnumerable<TotalPrintTimeByWeekDayCompanyStat> stats);

    Task DeleteAsync(TotalPrintTimeByWeekDayCompanyStat stat);
    Task DeleteAsync(IEnumerable<TotalPrintTimeByWeekDayCompanyStat> stats);
}

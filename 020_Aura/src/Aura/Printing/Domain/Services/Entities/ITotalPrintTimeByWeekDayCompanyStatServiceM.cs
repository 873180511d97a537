/*
 * Declares the contract for company statistics of total print time by weekday. It covers creation
 * and deletion by ids, adding a job's duration in seconds, overwriting from data, and persisting.
 */
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Services.Entities;

public interface ITotalPrintTimeByWeekDayCompanyStatServiceM
{
    Task<TotalPrintTimeByWeekDayCompanyStat> CreateAsync(Guid id);
    Task<IEnumerable<TotalPrintTimeByWeekDayCompanyStat>> CreateByIdsAsync(IEnumerable<Guid> ids);
    Task DeleteByIdsAsync(IEnumerable<Guid> ids);
    Task UpdateAddJobDataAsync(Guid companyId, int durationInSeconds);
    Task UpdateToData(IEnumerable<TotalPrintTimeByWeekDayCompanyStatData> datas);
    Task UpdateAsync(TotalPrintTimeByWeekDayCompanyStat stat);
}

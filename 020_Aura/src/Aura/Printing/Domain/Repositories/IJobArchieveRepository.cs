/*
 * Storage contract for archived jobs: creation, reads by id, company, user, printer or source,
 * batch update and delete, and aggregate reads for statistics. Most members wrap their results in
 * RequestResult. ReadLastByPrinterIdAsync and ReadTotalPrintTimeByWeekdayAsync return bare values,
 * so their callers get no result wrapper to check. The isDeep flag on reads is passed through to
 * the implementation.
 */
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Repositories;

public interface IJobArchieveRepository
{
    Task<RequestResult<JobArchieve>> CreateAsync(JobArchieveData data);
    Task<RequestResult<JobArchieve>> ReadAsync(Guid id, bool isDeep = false);
    Task<JobArchieve> ReadLastByPrinterIdAsync(Guid printerId);
    Task<RequestResult<IEnumerable<JobArchieve>>> ReadByCompanyIdAsync(Guid companyId,ArchieveJobQueryAdditions additions, bool isDeep);
    Task<RequestResult<IEnumerable<JobArchieve>>> ReadByUserIdAsync(Guid userId, ArchieveJobQueryAdditions additions, bool isDeep);
    Task<RequestResult<IEnumerable<JobArchieve>>> ReadByPrinterIdAsync(Guid printerId, ArchieveJobQueryAdditions additions = default, bool isDeep = false);
    Task<RequestResult<IEnumerable<JobArchieve>>> ReadBySourceIdAsync(Guid sourceId, ArchieveJobQueryAdditions additions = default, bool isDeep = false);
    Task<RequestResult<IEnumerable<(Guid id, int count)>>> ReadCountsAsync(IEnumerable<Guid> ids);
    /// <summary>
    /// Takes three period start dates, for week, month and year, and pairs each user id with one
    /// JobArchieveStatDataForUser.
    /// </summary>
    Task<RequestResult<IEnumerable<(Guid userId, JobArchieveStatDataForUser data)>>> ReadStatDatasByUserIdsAsync(IEnumerable<Guid> userIds, DateTime weekStart, DateTime monthStart, DateTime yearStart);
    /// <summary>
    /// Same three period starts, but the result is keyed by company id rather than user id.
    /// </summary>
    Task<RequestResult<IEnumerable<(Guid companyId, JobArchieveStatDataForUserUnknown data)>>> ReadStatDatasByUserUnknownAsync(IEnumerable<Guid> companyIds, DateTime weekStart, DateTime monthStart, DateTime yearStart);
    Task<IEnumerable<TotalPrintTimeByWeekDayCompanyStatData>> ReadTotalPrintTimeByWeekdayAsync();
    Task<RequestResult<IEnumerable<(Guid printerId, JobArchieveStatDataForPrinter data)>>> ReadStatDatasByPrinterIdsAsync(IEnumerable<Guid> printerIds, DateTime weekStart, DateTime monthStart, DateTime yearStart);
    Task<RequestResult<IEnumerable<JobArchieve>>> UpdateAsync(IEnumerable<JobArchieve> jobs, CancellationToken cancellationToken);
    Task<RequestResult<IEnumerable<JobArchieve>>> DeleteAsync(IEnumerable<JobArchieve> jobArchieves, CancellationToken cancellationToken);
}

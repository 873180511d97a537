/*
 * Storage contract for print jobs: reads by id, source, printer, user or company; reads of one
 * printer's jobs against an order threshold; a paged list of users by job count; and single or
 * batch create, update and delete. Most members take a CancellationToken and return RequestResult.
 * ReadUsersByJobCountPaged takes no token. ReadAdjacent neither takes a token nor wraps its
 * result.
 */
using Aura.Printing.Domain.Entities;
using Aura.API.Contract;
using Aura.Util;

namespace Aura.Printing.Domain.Repositories;

public interface IJobRepository
{
    Task<RequestResult<Job>> ReadAsync(Guid id, CancellationToken cancellationToken, bool isDeep = false);
    Task<RequestResult<IEnumerable<Job>>> ReadByIdsAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken, bool isDeep = false);
    Task<RequestResult<IEnumerable<Job>>> ReadByIdSourceAsync(Guid idPrintJobSource, CancellationToken cancellationToken, bool isDeep = false);
    Task<RequestResult<IEnumerable<Job>>> ReadByPrinterIdAsync(Guid printerId, JobQueryAdditions additions, bool isDeep, CancellationToken cancellationToken);
    /// <summary>
    /// This single-user overload accepts null additions, unlike the overload for several user ids
    /// below it.
    /// </summary>
    Task<RequestResult<IEnumerable<Job>>> ReadByUserIdAsync(Guid userId, JobQueryAdditions? additions, bool isDeep, CancellationToken cancellationToken);
    Task<RequestResult<IEnumerable<Job>>> ReadByUserIdAsync(IEnumerable<Guid> userIds, JobQueryAdditions additions, bool isDeep, CancellationToken cancellationToken);
    Task<RequestResult<IEnumerable<Job>>> ReadByIdCompanyAsync(Guid companyId, JobQueryAdditions additions, bool isDeep, CancellationToken cancellationToken);
    Task<RequestResult<IEnumerable<(Guid userId, int count)>>> ReadCountsAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken);
    Task<RequestResult<IEnumerable<Job>>> ReadToStartAsync(CancellationToken cancellationToken);
    /// <summary>
    /// ReadOrderMoreAsync and ReadOrderLessAsync name the printer parameter differently, idPrinter
    /// and printerId, but take the same arguments in the same order.
    /// </summary>
    Task<RequestResult<IEnumerable<Job>>> ReadOrderMoreAsync(Guid idPrinter, int orderThreshold, JobQueryAdditions additions, bool isDeep, CancellationToken cancellationToken);
    Task<RequestResult<IEnumerable<Job>>> ReadOrderLessAsync(Guid printerId, int orderThreshold, JobQueryAdditions additions, bool isDeep, CancellationToken cancellationToken);
    /// <summary>
    /// Returns user ids only, one page at a time within one company, with sortMode passed through.
    /// </summary>
    Task<RequestResult<IEnumerable<Guid>>> ReadUsersByJobCountPaged(Guid companyId, int pageSize, int page, SortMode sortMode);
    /// <summary>
    /// The order argument is a nullable int; the implementation decides what a null value matches.
    /// </summary>
    Task<RequestResult<Job>> ReadByPrinterIdOrderExactAsync(Guid printerId, int? order, CancellationToken cancellationToken);
    Task<IEnumerable<Job>> ReadAdjacent(Guid jobId, int count);


    Task<RequestResult<Job>> CreateAsync(JobData jobData, CancellationToken cancellationToken);
    Task<RequestResult<Job>> DeleteAsync(Job job, CancellationToken cancellationToken);
    Task<RequestResult<Job>> UpdateAsync(Job job, CancellationToken cancellationToken);
    Task<RequestResult<IEnumerable<Job>>> UpdateAsync(IEnumerable<Job> jobs, CancellationToken cancellationToken);
    Task<RequestResult<IEnumerable<Job>>> DeleteAsync(IEnumerable<Job> jobs, CancellationToken cancellationToken);
}

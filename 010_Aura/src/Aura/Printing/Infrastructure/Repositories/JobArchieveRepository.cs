/*
 * Stores and reads archived print job records through the printing EF Core context, and builds
 * per-user, per-printer, per-company and per-weekday statistics from them. Most methods first
 * check a cancellation token (the service's, or the caller's in DeleteAsync) and return BadRequest
 * without touching the database if it is already cancelled; the count, statistics and last-job
 * methods have no such check. List reads share one pipeline: a filter by owner, then SpecifyQuery
 * adds optional eager loading of Source and Printer, sorting with an Id tie-breaker, and
 * zero-based paging. The aggregate methods join an in-memory id list against the job table, group
 * the matches, and shape each group into a tuple after materializing.
 */
using Aura.API.Contract;
using Aura.Monolith.API.Contract.Requests.JobArchieve;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Infrastructure.Data;
using Aura.Util;
using Aura.Util.Attributes;
using Microsoft.EntityFrameworkCore;
using System.Collections.Concurrent;

namespace Aura.Printing.Infrastructure.Repositories;

public partial class JobArchieveRepository : IJobArchieveRepository
{
    [PrivateNamesGenerator("JobArchieveRepository")]
    public static partial class PrivateNames { }

    /// <summary>
    /// The one context every method reads and writes through; entities added, updated or removed
    /// here are written by its SaveChangesAsync calls.
    /// </summary>
    private readonly PrintingDbContext _monolithDbContext;
    private readonly ICancellationService _cancellationService;

    /// <summary>
    /// Read from the service on every access, so each check and query sees the token the service
    /// holds at that moment rather than one captured at construction.
    /// </summary>
    private CancellationToken _cancellationToken => _cancellationService.CancellationToken;

    public JobArchieveRepository(PrintingDbContext monolithDbContext, ICancellationService cancellationService)
    {
        _monolithDbContext = monolithDbContext;
        _cancellationService = cancellationService;
    }

    /// <summary>
    /// Copies every field of the data into a new entity, inserts and saves it, then rereads the row
    /// by the same Id without navigations, so the caller gets the entity as EF returns it. The
    /// reread checks the token again, so a cancellation arriving after the save yields BadRequest
    /// even though the row is stored.
    /// </summary>
    public async Task<RequestResult<JobArchieve>> CreateAsync(JobArchieveData data)
    {
        // Cancellation is reported as a BadRequest result rather than thrown, and nothing is added
        // to the context in that case.
        if (_cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<JobArchieve>(DbRequestStatus.BadRequest);
        }
        var entity = new JobArchieve(data.Id,
                                     data.CompanyId,
                                     data.SourceId,
                                     data.UserId,
                                     data.LocalFilename,
                                     data.PrinterId,
                                     data.CreationDateTime,
                                     data.ActualStartTime,
                                     data.EndTime,
                                     data.EndStatus,
                                     data.ErrorCount);

        await _monolithDbContext.JobArchieves.AddAsync(entity, _cancellationToken);
        // Saving must come before the reread; ReadAsync queries the database, where an addition
        // that is only tracked would not be found.
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);
        return await ReadAsync(data.Id, false);
    }

    /// <summary>
    /// Adds eager loading of Source and Printer when isDeep is set; otherwise the query comes back
    /// unchanged and those navigations stay unloaded on the results.
    /// </summary>
    protected virtual IQueryable<JobArchieve> SpecifyQueryDeep(IQueryable<JobArchieve> query, bool isDeep)
    {
        if (isDeep)
        {
            query = query.Include(a => a.Source);
            query = query.Include(a => a.Printer);
        }
        return query;
    }

    /// <summary>
    /// Shared shaping for every list read: deep loading, then sorting, then paging. Paging must
    /// come after sorting so Skip and Take cut the already sorted sequence.
    /// </summary>
    protected virtual IQueryable<JobArchieve> SpecifyQuery(IQueryable<JobArchieve> query, ArchieveJobQueryAdditions additions, bool isDeep)
    {
        query = SpecifyQueryDeep(query, isDeep);
        query = SpecifyQuerySortBy(query, additions);
        // Page is zero-based: PageSize 20 and Page 2 give Skip(40).Take(20), rows 41 to 60. A
        // PageSize of zero or less turns paging off and returns every matching row.
        if(additions.PageSize > 0) 
        {
            query = query.Skip(additions.PageSize * additions.Page).Take(additions.PageSize);
        }
        
        return query;
    }

    /// <summary>
    /// Sorting applies only when both SortBy and SortMode are given; Id keeps equal keys in a fixed order.
    /// </summary>
    protected virtual IQueryable<JobArchieve> SpecifyQuerySortBy(IQueryable<JobArchieve> query, ArchieveJobQueryAdditions additions)
    {
        if (!additions.SortBy.HasValue || !additions.SortMode.HasValue)
            return query;

        var asc = additions.SortMode.Value == SortMode.Ascending;
        // BY_PRINTER orders through the Printer navigation, which EF translates into a join, so it
        // works whether or not isDeep loaded Printer. Descending orders still break ties by
        // ascending Id, and an unrecognised SortBy value leaves the query unsorted.
        return additions.SortBy.Value switch
        {
            ArchieveJobSortBy.BY_FILE => asc ? query.OrderBy(a => a.LocalFilename).ThenBy(a => a.Id) : query.OrderByDescending(a => a.LocalFilename).ThenBy(a => a.Id),
            ArchieveJobSortBy.BY_PRINTER => asc ? query.OrderBy(a => a.Printer.Name).ThenBy(a => a.Id) : query.OrderByDescending(a => a.Printer.Name).ThenBy(a => a.Id),
            ArchieveJobSortBy.BY_DATE_END => asc ? query.OrderBy(a => a.EndTime).ThenBy(a => a.Id) : query.OrderByDescending(a => a.EndTime).ThenBy(a => a.Id),
            ArchieveJobSortBy.BY_STATUS => asc ? query.OrderBy(a => a.EndStatus).ThenBy(a => a.Id) : query.OrderByDescending(a => a.EndStatus).ThenBy(a => a.Id),
            _ => query
        };
    }

    /// <summary>
    /// Returns OK in every non-cancelled case, with a null entity when no row has the Id;
    /// SingleOrDefaultAsync throws if more than one row matches. The deep branch loads the same two
    /// navigations as SpecifyQueryDeep.
    /// </summary>
    public async Task<RequestResult<JobArchieve>> ReadAsync(Guid id, bool isDeep)
    {
        if (_cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<JobArchieve>(DbRequestStatus.BadRequest);
        }
        JobArchieve? job;
        if(isDeep)
        {
            job = await _monolithDbContext.JobArchieves
                                          .Include(a => a.Printer)
                                          .Include(a => a.Source)
                                          .SingleOrDefaultAsync(a => a.Id == id, 
                                                                _cancellationToken);
        }
        else
        {
            job = await _monolithDbContext.JobArchieves
                                          .SingleOrDefaultAsync(a => a.Id == id, 
                                                                _cancellationToken);
        }
        
        return new RequestResult<JobArchieve>(DbRequestStatus.OK, job);
    }

    /// <summary>
    /// Unlike the other list reads, the shaped query itself is handed back without ToList, so it
    /// runs against the context only when the caller enumerates it, with filter, sort and paging
    /// applied at that time.
    /// </summary>
    public async Task<RequestResult<IEnumerable<JobArchieve>>> ReadByCompanyIdAsync(Guid companyId, ArchieveJobQueryAdditions additions, bool isDeep)
    {
        if (_cancellationService.CancellationToken.IsCancellationRequested)
        {
            return new RequestResult<IEnumerable<JobArchieve>>(DbRequestStatus.BadRequest);
        }

        IQueryable<JobArchieve>? query = _monolithDbContext.JobArchieves.Where(a => a.CompanyId == companyId);

        query = SpecifyQuery(query, additions, isDeep);


        return new RequestResult<IEnumerable<JobArchieve>>(DbRequestStatus.OK, query);
    }

    /// <summary>
    /// Filters by user, shapes with SpecifyQuery and materializes the list before returning; an
    /// unknown user gives OK with an empty list.
    /// </summary>
    public async Task<RequestResult<IEnumerable<JobArchieve>>> ReadByUserIdAsync(Guid userId, ArchieveJobQueryAdditions additions, bool isDeep)
    {
        if (_cancellationService.CancellationToken.IsCancellationRequested)
        {
            return new RequestResult<IEnumerable<JobArchieve>>(DbRequestStatus.BadRequest);
        }

        // Jobs with a null UserId fail the null check and are never returned.
        IQueryable<JobArchieve>? query = _monolithDbContext.JobArchieves.Where(a => a.UserId != null && a.UserId == userId);

        query = SpecifyQuery(query, additions, isDeep);


        return new RequestResult<IEnumerable<JobArchieve>>(DbRequestStatus.OK, query.ToList());
    }

    /// <summary>
    /// Same pipeline as the user read, filtered on PrinterId and materialized with ToList.
    /// </summary>
    public async Task<RequestResult<IEnumerable<JobArchieve>>> ReadByPrinterIdAsync(Guid printerId, ArchieveJobQueryAdditions additions, bool isDeep)
    {
        if (_cancellationService.CancellationToken.IsCancellationRequested)
        {
            return new RequestResult<IEnumerable<JobArchieve>>(DbRequestStatus.BadRequest);
        }

        IQueryable<JobArchieve>? query = _monolithDbContext.JobArchieves.Where(a => a.PrinterId == printerId);

        query = SpecifyQuery(query, additions, isDeep);
        return new RequestResult<IEnumerable<JobArchieve>>(DbRequestStatus.OK, query.ToList());
    }

    /// <summary>
    /// Same pipeline, filtered on SourceId; an unknown source gives OK with an empty list.
    /// </summary>
    public async Task<RequestResult<IEnumerable<JobArchieve>>> ReadBySourceIdAsync(Guid sourceId, ArchieveJobQueryAdditions additions, bool isDeep)
    {
        if (_cancellationService.CancellationToken.IsCancellationRequested)
        {
            return new RequestResult<IEnumerable<JobArchieve>>(DbRequestStatus.BadRequest);
        }

        var query = _monolithDbContext.JobArchieves.Where(a => a.SourceId == sourceId);

        query = SpecifyQuery(query, additions, isDeep);

        return new RequestResult<IEnumerable<JobArchieve>>(DbRequestStatus.OK, query.ToList());
    }

    /// <summary>
    /// Counts successful jobs per requested user id, keeping ids that have no jobs at all. For
    /// example, ids A and B, where A has two Successful jobs and one Cancelled and B has none,
    /// yield (A, 2) and (B, 0).
    /// </summary>
    public async Task<RequestResult<IEnumerable<(Guid id, int count)>>> ReadCountsAsync(IEnumerable<Guid> ids)
    {
        // The outer source is the in-memory id sequence, so the group join runs through LINQ to
        // Objects and job rows are matched in memory. DefaultIfEmpty keeps a user without jobs as
        // a placeholder with an empty Guid and Failed status, which the count filter skips, so
        // that user still appears with zero. Duplicate ids fall into one group, but each
        // occurrence adds its matches again.
        var data = (from id in ids
                    join ja in _monolithDbContext.JobArchieves
                    on (Guid?)id equals ja.UserId into ps
                    from a in ps.DefaultIfEmpty<JobArchieve>()
                    select new { id = id, ja = a == null ? Guid.Empty : a.Id, status = a == null ? EndStatus.Failed : a.EndStatus })
                    .GroupBy(jwa => jwa.id)
                    .Select(gr => new { userId = gr.Key, count = gr.Count(a => a.ja != Guid.Empty && a.status == EndStatus.Successful) })
                    .ToList()
                    .Select(a => (a.userId, a.count))
                    ;

        return new RequestResult<IEnumerable<(Guid userId, int count)>>(DbRequestStatus.OK, data);
    }

    /// <summary>
    /// Builds week, month, year and all-time job counts, print seconds and material totals per
    /// user. The non-null filter drops the DefaultIfEmpty placeholders, so users without any job
    /// are absent from the result rather than reported with zeros.
    /// </summary>
    public async Task<RequestResult<IEnumerable<(Guid userId, JobArchieveStatDataForUser data)>>> ReadStatDatasByUserIdsAsync(IEnumerable<Guid> userIds,
                                                                                                                    DateTime weekStart,
                                                                                                                    DateTime monthStart,
                                                                                                                    DateTime yearStart)
    {
        // As in ReadCountsAsync, the join is driven by the in-memory id list; the Include makes
        // MaterialConsumptions load with each job so the material sums below see them.
        var data = (from id in userIds
                    join ja in _monolithDbContext.JobArchieves.Include(a => a.MaterialConsumptions) on (Guid?)id equals ja.UserId into ps
                    from a in ps.DefaultIfEmpty<JobArchieve?>()
                    where a is not null
                    select a)
                    .GroupBy(job => job.UserId!.Value)
                    .Select(g => new
                    {
                        // companyId is whatever the first job of the group carries. A job counts
                        // in a period when its ActualStartTime is on or after that period's start,
                        // with no upper bound; jobs never started count in no period, and print
                        // time also needs an EndTime. Each duration is truncated to whole seconds
                        // before summing, so a job from 10:00:00 to 10:30:45.6 adds 1845. Material
                        // sums take every job in the group, started or not.
                        userId = g.Key,
                        companyId = g.First().CompanyId,
                        jobCountWeek = g.Count(a => a.ActualStartTime.HasValue && a.ActualStartTime.Value >= weekStart),
                        jobCountMonth = g.Count(a => a.ActualStartTime.HasValue && a.ActualStartTime.Value >= monthStart),
                        jobCountYear = g.Count(a => a.ActualStartTime.HasValue && a.ActualStartTime.Value >= yearStart),
                        jobCountWhole = g.Count(a => a.ActualStartTime.HasValue),
                        printTimeWeekS = g.Where(a => a.EndTime.HasValue && a.ActualStartTime.HasValue && a.ActualStartTime.Value >= weekStart).Sum(a => (int)(a.EndTime!.Value - a.ActualStartTime!.Value).TotalSeconds),
                        printTimeMonthS = g.Where(a => a.EndTime.HasValue && a.ActualStartTime.HasValue && a.ActualStartTime.Value >= monthStart).Sum(a => (int)(a.EndTime!.Value - a.ActualStartTime!.Value).TotalSeconds),
                        printTimeYearS = g.Where(a => a.EndTime.HasValue && a.ActualStartTime.HasValue && a.ActualStartTime.Value >= yearStart).Sum(a => (int)(a.EndTime!.Value - a.ActualStartTime!.Value).TotalSeconds),
                        printTimeWholeS = g.Where(a => a.EndTime.HasValue && a.ActualStartTime.HasValue).Sum(a => (int)(a.EndTime!.Value - a.ActualStartTime!.Value).TotalSeconds),
                        plasticConsumedGr = g.Sum(a => a.MaterialConsumptions.Where(e => e.MaterialType == MaterialType.Plastic).Sum(u => u.Consumed)),
                        fiberConsumedGr = g.Sum(a => a.MaterialConsumptions.Where(e => e.MaterialType == MaterialType.Fiber).Sum(@as => @as.Consumed))
                    })
                    .ToList()
                    .Select(a => (a.userId, new JobArchieveStatDataForUser(a.companyId,
                                                                           a.userId,
                                                                           a.jobCountWeek,
                                                                           a.jobCountMonth,
                                                                           a.jobCountYear,
                                                                           a.jobCountWhole,
                                                                           a.printTimeWeekS,
                                                                           a.printTimeMonthS,
                                                                           a.printTimeYearS,
                                                                           a.printTimeWholeS,
                                                                           a.plasticConsumedGr,
                                                                           a.fiberConsumedGr)))
                                                                           ;

        return new RequestResult<IEnumerable<(Guid userId, JobArchieveStatDataForUser data)>>(DbRequestStatus.OK, data);
    }


    /// <summary>
    /// Same aggregation as ReadStatDatasByUserIdsAsync, grouped by PrinterId; printers with no jobs
    /// are absent, and companyId again comes from the first job of each group.
    /// </summary>
    public async Task<RequestResult<IEnumerable<(Guid printerId, JobArchieveStatDataForPrinter data)>>> ReadStatDatasByPrinterIdsAsync(IEnumerable<Guid> printerIds,
                                                                                                                                        DateTime weekStart,
                                                                                                                                        DateTime monthStart,
                                                                                                                                        DateTime yearStart)
    {
        var data = (from id in printerIds
                    join ja in _monolithDbContext.JobArchieves.Include(a => a.MaterialConsumptions) on id equals ja.PrinterId into ps
                    from a in ps.DefaultIfEmpty<JobArchieve?>()
                    where a is not null
                    select a)
                    .GroupBy(job => job.PrinterId)
                    .Select(g => new
                    {
                        printerId = g.Key,
                        companyId = g.First().CompanyId,
                        jobCountWeek = g.Count(a => a.ActualStartTime.HasValue && a.ActualStartTime.Value >= weekStart),
                        jobCountMonth = g.Count(a => a.ActualStartTime.HasValue && a.ActualStartTime.Value >= monthStart),
                        jobCountYear = g.Count(a => a.ActualStartTime.HasValue && a.ActualStartTime.Value >= yearStart),
                        jobCountWhole = g.Count(a => a.ActualStartTime.HasValue),
                        printTimeWeekS = g.Where(a => a.EndTime.HasValue && a.ActualStartTime.HasValue && a.ActualStartTime.Value >= weekStart).Sum(a => (int)(a.EndTime!.Value - a.ActualStartTime!.Value).TotalSeconds),
                        printTimeMonthS = g.Where(a => a.EndTime.HasValue && a.ActualStartTime.HasValue && a.ActualStartTime.Value >= monthStart).Sum(a => (int)(a.EndTime!.Value - a.ActualStartTime!.Value).TotalSeconds),
                        printTimeYearS = g.Where(a => a.EndTime.HasValue && a.ActualStartTime.HasValue && a.ActualStartTime.Value >= yearStart).Sum(a => (int)(a.EndTime!.Value - a.ActualStartTime!.Value).TotalSeconds),
                        printTimeWholeS = g.Where(a => a.EndTime.HasValue && a.ActualStartTime.HasValue).Sum(a => (int)(a.EndTime!.Value - a.ActualStartTime!.Value).TotalSeconds),
                        plasticConsumedGr = g.Sum(a => a.MaterialConsumptions.Where(e => e.MaterialType == MaterialType.Plastic).Sum(u => u.Consumed)),
                        fiberConsumedGr = g.Sum(a => a.MaterialConsumptions.Where(e => e.MaterialType == MaterialType.Fiber).Sum(@as => @as.Consumed))
                    })
                    .ToList()
                    .Select(a => (a.printerId, new JobArchieveStatDataForPrinter(a.companyId,
                                                                           a.printerId,
                                                                           a.jobCountWeek,
                                                                           a.jobCountMonth,
                                                                           a.jobCountYear,
                                                                           a.jobCountWhole,
                                                                           a.printTimeWeekS,
                                                                           a.printTimeMonthS,
                                                                           a.printTimeYearS,
                                                                           a.printTimeWholeS,
                                                                           a.plasticConsumedGr,
                                                                           a.fiberConsumedGr)))
                                                                           ;

        return new RequestResult<IEnumerable<(Guid printerId, JobArchieveStatDataForPrinter data)>>(DbRequestStatus.OK, data);
    }

    /// <summary>
    /// Same statistics for jobs that carry no user, grouped by company, so printing done without a
    /// user is still reported. Companies whose jobs all have a user, or that have no jobs, do not
    /// appear.
    /// </summary>
    public async Task<RequestResult<IEnumerable<(Guid companyId, JobArchieveStatDataForUserUnknown data)>>> ReadStatDatasByUserUnknownAsync(IEnumerable<Guid> companyIds, 
                                                                                                                                       DateTime weekStart, 
                                                                                                                                       DateTime monthStart, 
                                                                                                                                       DateTime yearStart)
    {
        // Keeping only jobs whose UserId is null makes this set disjoint from the jobs counted by
        // ReadStatDatasByUserIdsAsync.
        var data = (from id in companyIds
                    join ja in _monolithDbContext.JobArchieves.Include(a => a.MaterialConsumptions) on id equals ja.CompanyId into ps
                    from a in ps.DefaultIfEmpty<JobArchieve?>()
                    where a is not null && !a.UserId.HasValue
                    select a)
                    .GroupBy(job => job.CompanyId)
                    .Select(g => new
                    {
                        // No First() lookup is needed for the company here because it is the
                        // grouping key itself.
                        companyId = g.Key,
                        jobCountWeek = g.Count(a => a.ActualStartTime.HasValue && a.ActualStartTime.Value >= weekStart),
                        jobCountMonth = g.Count(a => a.ActualStartTime.HasValue && a.ActualStartTime.Value >= monthStart),
                        jobCountYear = g.Count(a => a.ActualStartTime.HasValue && a.ActualStartTime.Value >= yearStart),
                        jobCountWhole = g.Count(a => a.ActualStartTime.HasValue),
                        printTimeWeekS = g.Where(a => a.EndTime.HasValue && a.ActualStartTime.HasValue && a.ActualStartTime.Value >= weekStart).Sum(a => (int)(a.EndTime!.Value - a.ActualStartTime!.Value).TotalSeconds),
                        printTimeMonthS = g.Where(a => a.EndTime.HasValue && a.ActualStartTime.HasValue && a.ActualStartTime.Value >= monthStart).Sum(a => (int)(a.EndTime!.Value - a.ActualStartTime!.Value).TotalSeconds),
                        printTimeYearS = g.Where(a => a.EndTime.HasValue && a.ActualStartTime.HasValue && a.ActualStartTime.Value >= yearStart).Sum(a => (int)(a.EndTime!.Value - a.ActualStartTime!.Value).TotalSeconds),
                        printTimeWholeS = g.Where(a => a.EndTime.HasValue && a.ActualStartTime.HasValue).Sum(a => (int)(a.EndTime!.Value - a.ActualStartTime!.Value).TotalSeconds),
                        plasticConsumedGr = g.Sum(a => a.MaterialConsumptions.Where(e => e.MaterialType == MaterialType.Plastic).Sum(u => u.Consumed)),
                        fiberConsumedGr = g.Sum(a => a.MaterialConsumptions.Where(e => e.MaterialType == MaterialType.Fiber).Sum(@as => @as.Consumed))
                    })
                    .ToList()
                    .Select(a => (a.companyId, new JobArchieveStatDataForUserUnknown(a.companyId,
                                                                           a.jobCountWeek,
                                                                           a.jobCountMonth,
                                                                           a.jobCountYear,
                                                                           a.jobCountWhole,
                                                                           a.printTimeWeekS,
                                                                           a.printTimeMonthS,
                                                                           a.printTimeYearS,
                                                                           a.printTimeWholeS,
                                                                           a.plasticConsumedGr,
                                                                           a.fiberConsumedGr)))
                                                                           ;

        return new RequestResult<IEnumerable<(Guid companyId, JobArchieveStatDataForUserUnknown data)>>(DbRequestStatus.OK, data);
    }

    private static readonly Dictionary<EndStatus, int> enumOrder = new Dictionary<EndStatus, int>
    {
        { EndStatus.Cancelled, 1 },
        { EndStatus.Successful, 2 },
        { EndStatus.Failed, 3 }
    };

    /// <summary>
    /// Marks every job as modified and saves, then returns the same instances. The cancellation
    /// check reads the service token, while the save uses the caller's token.
    /// </summary>
    public async Task<RequestResult<IEnumerable<JobArchieve>>> UpdateAsync(IEnumerable<JobArchieve> jobs, CancellationToken cancellationToken)
    {
        if (_cancellationService.CancellationToken.IsCancellationRequested)
        {
            return new RequestResult<IEnumerable<JobArchieve>>(DbRequestStatus.BadRequest);
        }

        // Materializing once makes the saved and returned objects the same instances even if jobs
        // is a lazily built sequence.
        var listJobArchieves = jobs.ToList();
         // UpdateRange begins tracking each entity as Modified, so all its columns are written
         // whether or not they changed.
         _monolithDbContext.UpdateRange(listJobArchieves);
        await _monolithDbContext.SaveChangesAsync(cancellationToken);
        return new RequestResult<IEnumerable<JobArchieve>>(DbRequestStatus.OK, listJobArchieves);
    }

    /// <summary>
    /// Removes the given jobs, saves, and returns the removed instances; here the cancellation
    /// check reads the caller's token instead of the service's.
    /// </summary>
    public async Task<RequestResult<IEnumerable<JobArchieve>>> DeleteAsync(IEnumerable<JobArchieve> jobArchieves, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<IEnumerable<JobArchieve>>(DbRequestStatus.BadRequest);
        }

        var listJobArchieves = jobArchieves.ToList();
        _monolithDbContext.JobArchieves.RemoveRange(listJobArchieves);
        await _monolithDbContext.SaveChangesAsync(cancellationToken);
        return new RequestResult<IEnumerable<JobArchieve>>(DbRequestStatus.OK, listJobArchieves);
    }

    /// <summary>
    /// Returns the printer's job with the latest ActualStartTime, or null when it has none. No
    /// cancellation token is used, and where a null ActualStartTime sorts relative to dated ones is
    /// left to the database.
    /// </summary>
    public async Task<JobArchieve?> ReadLastByPrinterIdAsync(Guid printerId)
    {

        var job = await _monolithDbContext.JobArchieves.Where(a => a.PrinterId == printerId).OrderByDescending(a => a.ActualStartTime).FirstOrDefaultAsync();

        return job;
    }

    /// <summary>
    /// Totals print seconds per company for each weekday over every finished job, with no
    /// cancellation check.
    /// </summary>
    public async Task<IEnumerable<TotalPrintTimeByWeekDayCompanyStatData>> ReadTotalPrintTimeByWeekdayAsync()
    {
        // Loads every job that has both a start and an end time, untracked since they are only
        // read, and does all grouping afterwards in memory.
        var jobs = _monolithDbContext.JobArchieves.AsNoTracking().Where(a => a.EndTime != null && a.ActualStartTime != null).ToList();
        var companyGroups = jobs.Select(a => new { a.CompanyId, StartTime = a.ActualStartTime!.Value, EndTime = a.EndTime!.Value }).GroupBy(a => a.CompanyId);
        // A job is assigned wholly to the weekday of its EndTime: one starting Sunday 23:00 and
        // ending Monday 01:00 adds 7200 seconds to Monday. Durations are truncated per job and
        // summed as long; companies without finished jobs do not appear.
        var result = companyGroups.Select(group => new TotalPrintTimeByWeekDayCompanyStatData
        (
        group.Key,
        group.Where(a => a.EndTime.DayOfWeek == DayOfWeek.Monday).Sum(a => (long)(a.EndTime - a.StartTime).TotalSeconds),
        group.Where(a => a.EndTime.DayOfWeek == DayOfWeek.Tuesday).Sum(a => (long)(a.EndTime - a.StartTime).TotalSeconds),
        group.Where(a => a.EndTime.DayOfWeek == DayOfWeek.Wednesday).Sum(a => (long)(a.EndTime - a.StartTime).TotalSeconds),
        group.Where(a => a.EndTime.DayOfWeek == DayOfWeek.Thursday).Sum(a => (long)(a.EndTime - a.StartTime).TotalSeconds),
        group.Where(a => a.EndTime.DayOfWeek == DayOfWeek.Friday).Sum(a => (long)(a.EndTime - a.StartTime).TotalSeconds),
        group.Where(a => a.EndTime.DayOfWeek == DayOfWeek.Saturday).Sum(a => (long)(a.EndTime - a.StartTime).TotalSeconds),
        group.Where(a => a.EndTime.DayOfWeek == DayOfWeek.Sunday).Sum(a => (long)(a.EndTime - a.StartTime).TotalSeconds)

        ));
        // The rows are already loaded, so enumerating this lazily projected result repeats only
        // the in-memory grouping, not the database query.
        return result;
    }

}

/*
 * Stores and queries Source records through Entity Framework Core, wrapping every outcome in a
 * RequestResult that carries a DbRequestStatus and an optional payload. Nearly every method first
 * checks the cancellation token and, if it is already set, returns CancelledByUser without
 * touching the database. CreateAsync saves a new record and then reads it back through ReadAsync,
 * while DeleteAsync calls ReadAsync to find the tracked instance it removes. Both paged reads
 * build a filtered query, add navigation includes, and pass it to ApplySourceQuery for search,
 * sorting and paging. All methods share the one injected context, so entities loaded or attached
 * by one call stay tracked for later calls on the same instance.
 */
using Aura.API.Contract;
using Aura.Monolith.API.Contract.Requests.Source;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Infrastructure.Data;
using Aura.Util;
using Microsoft.EntityFrameworkCore;

namespace Aura.Printing.Infrastructure.Repositories;

public partial class SourceRepository : ISourceRepository
{
    /// <summary>
    /// Every read, write and deferred query in this class goes through this single context, so its
    /// change tracker is shared across calls.
    /// </summary>
    private readonly PrintingDbContext _monolithDbContext;

    public SourceRepository(PrintingDbContext monolithDbContext)
    {
        _monolithDbContext = monolithDbContext;
    }

    public async Task<RequestResult<Source?>> CreateAsync(
        Guid companyId,
        Guid userId,
        string codePath,
        string codeFileName,
        string? projectPath,
        string? projectFilename,
        TimeSpan? printDuration,
        string? printerModel,
        Guid? groupId,
        long codeSizeInBytes,
        long? projectSizeInBytes,
        CancellationToken cancellationToken)
    {
        // The token is checked only here; once work starts, it is passed on to the EF Core calls
        // instead.
        if (cancellationToken.IsCancellationRequested) return new RequestResult<Source?>(DbRequestStatus.CancelledByUser);
        var id = Guid.NewGuid();
        var now = DateTime.UtcNow;
        // A new random id and the current UTC time are fixed here, and the last two constructor
        // arguments are always null and 0 for a new source.
        var source = new Source(id, companyId, userId, now, codePath, codeFileName, codeSizeInBytes, null, 0);
        // Each optional value is assigned only when the caller supplies it, so a null argument
        // leaves whatever the constructor set.
        if (projectPath is not null) source.ProjectPath = projectPath;
        if (projectFilename is not null) source.ProjectFileName = projectFilename;
        if (printDuration is not null) source.PrintDuration = printDuration;
        if (printerModel is not null) source.PrinterModel = printerModel;
        if (groupId is not null) source.GroupId = groupId;
        if (projectSizeInBytes is not null) source.ProjectFileSize = projectSizeInBytes;

        await _monolithDbContext.Sources.AddAsync(source, cancellationToken);
        await _monolithDbContext.SaveChangesAsync(cancellationToken);

        // The saved record is returned through a shallow ReadAsync, so navigation properties are
        // not explicitly loaded and the status follows ReadAsync's rules.
        return await ReadAsync(id, cancellationToken);
    }

    /// <summary>
    /// With isDeep set, SourceGroup and MaterialConsumptions are loaded as well. An id that matches
    /// nothing still gives OK, with a null payload rather than NoRecordFound.
    /// </summary>
    public async Task<RequestResult<Source?>> ReadAsync(Guid id, CancellationToken cancellationToken, bool isDeep = false)
    {
        if (cancellationToken.IsCancellationRequested) return new RequestResult<Source?>(DbRequestStatus.CancelledByUser);
        var source = isDeep
                         ? await _monolithDbContext.Sources
                                                   .Include(a => a.SourceGroup)
                                                   .Include(a => a.MaterialConsumptions)
                                                   .SingleOrDefaultAsync(a => a.Id == id, cancellationToken)
                         : await _monolithDbContext.Sources
                                                   .SingleOrDefaultAsync(a => a.Id == id, cancellationToken);

        return new RequestResult<Source?>(DbRequestStatus.OK, source);
    }

    /// <summary>
    /// Returns OK with an empty list when the company has no sources. The isDeep flag loads the
    /// same two navigations as ReadAsync.
    /// </summary>
    public async Task<RequestResult<IEnumerable<Source>?>> ReadByIdCompanyAsync(
        Guid idCompany,
        CancellationToken cancellationToken,
        bool isDeep)
    {
        if (cancellationToken.IsCancellationRequested) return new RequestResult<IEnumerable<Source>?>(DbRequestStatus.CancelledByUser);
        var source = isDeep
                         ? await _monolithDbContext.Sources.Include(
                                                           a => a.SourceGroup)
                                                   .Include(a => a.MaterialConsumptions)
                                                   .Where(a => a.CompanyId == idCompany)
                                                   .ToListAsync(cancellationToken)
                         : await _monolithDbContext.Sources
                                                   .Where(a => a.CompanyId == idCompany)
                                                   .ToListAsync(cancellationToken);

        return new RequestResult<IEnumerable<Source>?>(DbRequestStatus.OK, source);
    }

    /// <summary>
    /// On cancellation the payload is -1, which keeps it apart from a real total of zero.
    /// </summary>
    public async Task<RequestResult<long>> ReadTotalSizeByCompanyIdAsync(Guid companyId, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested) return new RequestResult<long>(DbRequestStatus.CancelledByUser, -1L);

        // Each row adds its code size plus its project size, counting a missing project as 0. For
        // example, code 1000 with no project gives 1000, and code 1000 with project 500 gives
        // 1500.
        var total = _monolithDbContext.Sources
                                      .Where(a => a.CompanyId == companyId)
                                      .Sum(a => a.CodeFileSize + ((a.ProjectFileSize == null) ? 0 : a.ProjectFileSize));

        // The summed expression is a nullable long, so GetValueOrDefault turns a null total into
        // 0.
        return new RequestResult<long>(DbRequestStatus.OK, total.GetValueOrDefault());
    }

    public async Task<RequestResult<IEnumerable<Source>?>> ReadByGroupIdAsync(Guid groupId, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested) return new RequestResult<IEnumerable<Source>?>(DbRequestStatus.CancelledByUser);
        // The payload is an unexecuted query, so it runs against this context only when the caller
        // enumerates it.
        var source = _monolithDbContext.Sources.Where(a => a.GroupId != null && a.GroupId == groupId);

        return new RequestResult<IEnumerable<Source>?>(DbRequestStatus.OK, source);
    }

    public async Task<RequestResult<IEnumerable<Source>?>> ReadByUserIdAsync(Guid userId, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested) return new RequestResult<IEnumerable<Source>?>(DbRequestStatus.CancelledByUser);
        // As with the group read, the filter runs only when the caller enumerates the returned
        // query.
        var source = _monolithDbContext.Sources.Where(a => a.UserId == userId);

        return new RequestResult<IEnumerable<Source>?>(DbRequestStatus.OK, source);
    }

    public async Task<RequestResult<IEnumerable<Source>?>> ReadByUserIdsAsync(IEnumerable<Guid> userIds, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested) return new RequestResult<IEnumerable<Source>?>(DbRequestStatus.CancelledByUser);
        // The Contains over the id list is translated into a set-membership test in SQL, and an
        // empty list matches no rows.
        var source = _monolithDbContext.Sources.Where(a => userIds.Contains(a.UserId));

        return new RequestResult<IEnumerable<Source>?>(DbRequestStatus.OK, source);
    }

    /// <summary>
    /// Users who own no sources are left out of the result rather than reported with a count of 0.
    /// </summary>
    public async Task<RequestResult<IEnumerable<(Guid odUser, int count)>?>> ReadCountsForUserAsync(
        IEnumerable<Guid> userIds,
        CancellationToken cancellationToken)
    {
        // Grouping and counting run in the database and are projected to an anonymous type,
        // because C# expression trees cannot contain tuple literals.
        var results = await _monolithDbContext.Sources.Where(s => userIds.Contains(s.UserId))
                                              .GroupBy(s => s.UserId)
                                              .Select(g => new
                                                  {
                                                      userId = g.Key,
                                                      sourceCount = g.Count()
                                                  })
                                              .ToListAsync(cancellationToken);

        // The tuples are built in memory from the loaded list, and this Select stays lazy until
        // the caller enumerates it.
        return new RequestResult<IEnumerable<(Guid userId, int count)>?>(DbRequestStatus.OK,
                                                                         results.Select(a => (a.userId, a.sourceCount)));
    }

    /// <summary>
    /// The page number is zero-based, and a pageSize of zero or less returns every match; see
    /// ApplySourceQuery.
    /// </summary>
    public async Task<RequestResult<IEnumerable<Source>?>> ReadMoreByCompanyIdAsync(
        Guid companyId,
        int page,
        int pageSize,
        bool isDeep,
        SourceSortBy? sortBy,
        SortMode? sortMode,
        string? search,
        CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested) return new RequestResult<IEnumerable<Source>?>(DbRequestStatus.CancelledByUser);
        var sources = _monolithDbContext.Sources.Where(a => a.CompanyId.Equals(companyId));
        // MaterialConsumptions are loaded only for a deep read.
        if (isDeep) sources = sources.Include(a => a.MaterialConsumptions);
        // Sorting by group needs SourceGroup loaded even for a shallow read, so the group is
        // included whenever isDeep is set or that sort is chosen.
        if (isDeep || sortBy.HasValue && sortBy.Value == SourceSortBy.BY_GROUP) sources = sources.Include(a => a.SourceGroup);

        // Includes are attached before filtering, sorting and paging so they apply to the final
        // query. ToList below then runs it synchronously.
        sources = ApplySourceQuery(page, pageSize, sortBy, sortMode, search, sources);

        return new RequestResult<IEnumerable<Source>?>(DbRequestStatus.OK, sources.ToList());
    }

    /// <summary>
    /// Ids with no matching record are simply absent from the result, and a repeated id does not
    /// produce a repeated row.
    /// </summary>
    public async Task<RequestResult<IEnumerable<Source>?>> ReadByIdsAsync(
        IEnumerable<Guid> ids,
        CancellationToken cancellationToken,
        bool isDeep)
    {
        if (cancellationToken.IsCancellationRequested) return new RequestResult<IEnumerable<Source>?>(DbRequestStatus.CancelledByUser);
        var sources = isDeep
                          ? await _monolithDbContext.Sources.Include(a => a.SourceGroup)
                                                   .Include(a => a.MaterialConsumptions)
                                                   .Where(a => ids.Contains(a.Id))
                                                   .ToListAsync(cancellationToken)
                          : await _monolithDbContext.Sources.Where(a => ids.Contains(a.Id))
                                                    .ToListAsync(cancellationToken);

        return new RequestResult<IEnumerable<Source>?>(DbRequestStatus.OK, sources);
    }

    public async Task<RequestResult<Source?>> UpdateAsync(Source source, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested) return new RequestResult<Source?>(DbRequestStatus.CancelledByUser);
        // Update attaches the entity and the graph it reaches, marking keyed entities as Modified,
        // so every column is written rather than only the changed ones.
        var res = _monolithDbContext.Update(source);
        await _monolithDbContext.SaveChangesAsync(cancellationToken);

        // The payload is the tracked entity returned by Update, not a fresh read from the
        // database.
        return new RequestResult<Source?>(DbRequestStatus.OK, res.Entity);
    }

    public async Task<RequestResult<IEnumerable<Source>?>> UpdateAsync(IEnumerable<Source> sources, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested) return new RequestResult<IEnumerable<Source>?>(DbRequestStatus.CancelledByUser);
        // The payload below is the same sequence the caller passed in, after the save.
        _monolithDbContext.UpdateRange(sources);
        await _monolithDbContext.SaveChangesAsync(cancellationToken);

        return new RequestResult<IEnumerable<Source>?>(DbRequestStatus.OK, sources);
    }

    public async Task<RequestResult<Source?>> DeleteAsync(Guid id, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested) return new RequestResult<Source?>(DbRequestStatus.CancelledByUser);
        // The shallow read yields the tracked instance that Remove needs. A failed or empty read
        // is reported as NoRecordFound.
        var readResult = await ReadAsync(id, cancellationToken);
        if (!readResult.IsOk() || readResult.Payload is null) return new RequestResult<Source?>(DbRequestStatus.NoRecordFound);

        var res = _monolithDbContext.Sources.Remove(readResult.Payload);
        await _monolithDbContext.SaveChangesAsync(cancellationToken);

        return new RequestResult<Source?>(DbRequestStatus.OK, res.Entity);
    }

    /// <summary>
    /// Unlike ReadMoreByCompanyIdAsync, this read always loads both MaterialConsumptions and
    /// SourceGroup, whatever the sort.
    /// </summary>
    public async Task<RequestResult<IEnumerable<Source>?>> ReadMoreByGroupIdAsync(Guid? groupId,
                                                                                   int page,
                                                                                   int pageSize,
                                                                                   SourceSortBy? sortBy,
                                                                                   SortMode? sortMode,
                                                                                   string? search,
                                                                                   CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested) return new RequestResult<IEnumerable<Source>?>(DbRequestStatus.CancelledByUser);
        IQueryable<Source> sources = _monolithDbContext.Sources.Where(a => a.GroupId.Equals(groupId))
                                        .Include(a => a.MaterialConsumptions)
                                        .Include(a => a.SourceGroup);
        sources = ApplySourceQuery(page, pageSize, sortBy, sortMode, search, sources);

        return new RequestResult<IEnumerable<Source>?>(DbRequestStatus.OK, sources.ToList());
    }

    /// <summary>
    /// Keeps the sources whose code file name holds the search text, sorts them when both sortBy and
    /// sortMode are given (Id keeps equal keys in a fixed order), then takes the page.
    /// </summary>
    private static IQueryable<Source> ApplySourceQuery(int page, int pageSize, SourceSortBy? sortBy, SortMode? sortMode,
        string? search, IQueryable<Source> sources)
    {
        // A null or empty search applies no filter. Any other text is matched as a substring of
        // CodeFileName inside the database query.
        if (!string.IsNullOrEmpty(search))
            sources = sources.Where(a => a.CodeFileName.Contains(search));

        // If either sortBy or sortMode is missing, no ordering is applied and page contents follow
        // whatever order the database returns.
        if (sortBy.HasValue && sortMode.HasValue)
        {
            var asc = sortMode.Value == SortMode.Ascending;
            // A sortBy value not listed below falls through to the default arm and leaves the
            // query unsorted.
            sources = sortBy.Value switch
            {
                SourceSortBy.BY_FILENAME => asc ? sources.OrderBy(a => a.CodeFileName).ThenBy(a => a.Id) : sources.OrderByDescending(a => a.CodeFileName).ThenBy(a => a.Id),
                SourceSortBy.BY_AUTHOR => asc ? sources.OrderBy(a => a.UserId).ThenBy(a => a.Id) : sources.OrderByDescending(a => a.UserId).ThenBy(a => a.Id),
                SourceSortBy.BY_GROUP => asc ? sources.OrderBy(a => a.SourceGroup!.Name).ThenBy(a => a.Id) : sources.OrderByDescending(a => a.SourceGroup!.Name).ThenBy(a => a.Id),
                SourceSortBy.BY_DATE => asc ? sources.OrderBy(a => a.LastPrint).ThenBy(a => a.Id) : sources.OrderByDescending(a => a.LastPrint).ThenBy(a => a.Id),
                SourceSortBy.BY_CODE_SIZE => asc ? sources.OrderBy(a => a.CodeFileSize).ThenBy(a => a.Id) : sources.OrderByDescending(a => a.CodeFileSize).ThenBy(a => a.Id),
                SourceSortBy.BY_PRINT_COUNT => asc ? sources.OrderBy(a => a.PrintCount).ThenBy(a => a.Id) : sources.OrderByDescending(a => a.PrintCount).ThenBy(a => a.Id),
                SourceSortBy.BY_CREATED_DATE => asc ? sources.OrderBy(a => a.CreationDateTime).ThenBy(a => a.Id) : sources.OrderByDescending(a => a.CreationDateTime).ThenBy(a => a.Id),
                _ => sources
            };
        }

        // Skip and Take give a zero-based page. For example, page 2 with pageSize 10 skips 20 rows
        // and returns rows 21 to 30.
        if (pageSize > 0)
            sources = sources.Skip(pageSize * page).Take(pageSize);

        return sources;
    }
}

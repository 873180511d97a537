/*
 * Reads and writes Printer rows through an EF Core PrintingDbContext, wrapping most results in a
 * RequestResult that carries a DbRequestStatus and a payload. Every method except the paged read
 * first checks the cancellation token and returns Cancelled with a null payload rather than
 * throwing. The isDeep flag decides which navigations are eagerly loaded. Some reads materialize a
 * list, while ReadByUserIdAsync, ReadByUserIdsAsync, ReadExceptsAsync and ReadExcessAsync hand
 * back deferred queries that run only when enumerated, so the context must still be alive then.
 * CreateAsync and DeleteAsync both go through a shallow ReadByIdAsync.
 */
using System.Linq.Expressions;
using Aura.API.Contract;
using Aura.Monolith.API.Contract.Requests.Printer;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Infrastructure.Data;
using Aura.Util;
using Microsoft.EntityFrameworkCore;

namespace Aura.Printing.Infrastructure.Repositories;

public class PrinterRepository : IPrinterRepository
{
    /// <summary>
    /// Shared by every method, so SaveChangesAsync in any write commits whatever else is currently
    /// tracked by this same context instance.
    /// </summary>
    private readonly PrintingDbContext _monolithDbContext;

    public PrinterRepository(PrintingDbContext monolithDbContext)
    {
        _monolithDbContext = monolithDbContext;
    }

    public async Task<RequestResult<Printer>> CreateAsync(Guid companyId, Guid userId,
        Guid printerModelId, string name,
        string? description, CancellationToken cancellationToken)
    {
        // The token is only checked here; once past this point, cancellation surfaces through the
        // EF calls that receive the token.
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<Printer>(DbRequestStatus.Cancelled, null, null);

        var id = Guid.NewGuid();

        // A fresh Guid and the current UTC time are assigned here, and the boolean argument is
        // passed as false.
        var printer = new Printer(id, companyId, userId, printerModelId, name, DateTime.UtcNow, false)
        {
            Description = description
        };

        await _monolithDbContext.Printers.AddAsync(printer, cancellationToken);
        await _monolithDbContext.SaveChangesAsync(cancellationToken);

        // The printer is read back by id after saving, shallow, so PrinterModel and PrintJobs are
        // not eagerly loaded by this read.
        return await ReadByIdAsync(id, cancellationToken, false);
    }

    public async Task<RequestResult<Printer>> ReadByIdAsync(Guid id, CancellationToken cancellationToken,
        bool isDeep)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<Printer>(DbRequestStatus.Cancelled, null, null);

        Printer? printer = null;

        // Deep reads load PrinterModel and PrintJobs but not ArchieveJobs.
        if (isDeep)
            printer = await _monolithDbContext.Printers
                .Include(a => a.PrinterModel)
                .Include(a => a.PrintJobs)
                .SingleOrDefaultAsync(a => a.Id == id, cancellationToken);
        else
            printer = await _monolithDbContext.Printers
                .SingleOrDefaultAsync(a => a.Id == id, cancellationToken);
        

        // The status is OK even when no row matches; the payload is then null, which DeleteAsync
        // checks for. SingleOrDefaultAsync throws if more than one row has the id.
        return new RequestResult<Printer>(DbRequestStatus.OK, printer, null);
    }

    public async Task<RequestResult<IEnumerable<Printer>>> ReadByUserIdAsync(Guid userId,
        CancellationToken cancellationToken, bool isDeep)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Printer>>(DbRequestStatus.Cancelled, null, null);

        IEnumerable<Printer>? printers = null;

        // Nothing is queried here: the IQueryable is returned as-is and executes against the
        // context each time the caller enumerates it.
        if (isDeep)
            printers = _monolithDbContext.Printers
                .Include(a => a.PrinterModel)
                .Include(a => a.PrintJobs)
                .Where(a => a.UserId == userId);
        else
            printers = _monolithDbContext.Printers
                .Where(a => a.UserId == userId);

        return new RequestResult<IEnumerable<Printer>>(DbRequestStatus.OK, printers, null);
    }

    public async Task<RequestResult<IEnumerable<Printer>>> ReadByUserIdsAsync(IEnumerable<Guid> userIds,
        CancellationToken cancellationToken, bool isDeep)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Printer>>(DbRequestStatus.Cancelled, null, null);

        IEnumerable<Printer>? printers = null;

        if (isDeep)
            printers = _monolithDbContext.Printers
                .Include(a => a.PrinterModel)
                .Include(a => a.PrintJobs)
                .Where(a => userIds.Contains(a.UserId));
        else
            printers = _monolithDbContext.Printers
                .Where(a => userIds.Contains(a.UserId));

        return new RequestResult<IEnumerable<Printer>>(DbRequestStatus.OK, printers, null);
    }

    public async Task<RequestResult<IEnumerable<Printer>>> ReadAllByIdCompanyAsync(Guid companyId,
        CancellationToken cancellationToken, bool isDeep)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Printer>>(DbRequestStatus.Cancelled, null, null);

        IEnumerable<Printer>? printers = null;

        // Unlike the other deep reads except ReadAllAsync, this one also loads ArchieveJobs, and
        // the result is materialized before returning.
        if (isDeep)
            printers = await _monolithDbContext.Printers
                .Include(a => a.PrinterModel)
                .Include(a => a.PrintJobs)
                .Include(a => a.ArchieveJobs)
                .Where(a => a.CompanyId == companyId).ToListAsync(cancellationToken);
        else
            printers = await _monolithDbContext.Printers
                .Where(a => a.CompanyId == companyId).ToListAsync(cancellationToken);

        return new RequestResult<IEnumerable<Printer>>(DbRequestStatus.OK, printers, null);
    }

    public async Task<RequestResult<IEnumerable<Printer>>> ReadAllAsync(CancellationToken cancellationToken,
        bool isDeep)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Printer>>(DbRequestStatus.Cancelled, null, null);

        IEnumerable<Printer>? printers = null;

        // Deep loading here covers all three navigations, PrinterModel, ArchieveJobs and
        // PrintJobs, for every printer in the table.
        if (isDeep)
            printers = await
                _monolithDbContext.Printers
                    .Include(a => a.PrinterModel)
                    .Include(a => a.ArchieveJobs)
                    .Include(a => a.PrintJobs)
                    .ToListAsync(cancellationToken);
        else
            printers = await
                _monolithDbContext.Printers
                    .ToListAsync(cancellationToken);

        return new RequestResult<IEnumerable<Printer>>(DbRequestStatus.OK, printers, null);
    }

    public async Task<RequestResult<IEnumerable<Printer>>> ReadByIdsAsync(IEnumerable<Guid> ids,
        CancellationToken cancellationToken, bool isDeep)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Printer>>(DbRequestStatus.Cancelled, null, null);

        // Materialized with ToListAsync, so ids that match no printer simply do not appear and the
        // list may be shorter than ids.
        List<Printer> printers = null;

        if (isDeep)
            printers = await _monolithDbContext.Printers
                .Include(a => a.PrinterModel)
                .Include(a => a.PrintJobs)
                .Where(a => ids.Contains(a.Id))
                .ToListAsync(cancellationToken);
        else
            printers = await _monolithDbContext.Printers
                .Where(a => ids.Contains(a.Id))
                .ToListAsync(cancellationToken);

        return new RequestResult<IEnumerable<Printer>>(DbRequestStatus.OK, printers, null);
    }

    public async Task<RequestResult<Printer>> UpdateAsync(Printer printer, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<Printer>(DbRequestStatus.Cancelled, null, null);

        // Update marks the entity, and reachable entities, as modified, so all columns are written
        // rather than only changed ones; result.Entity is the instance that was passed in.
        var result = _monolithDbContext.Update(printer);

        await _monolithDbContext.SaveChangesAsync(cancellationToken);

        return new RequestResult<Printer>(DbRequestStatus.OK, result.Entity, null);
    }

    public async Task<RequestResult<IEnumerable<Printer>>> UpdateAsync(IEnumerable<Printer> printers,
        CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Printer>>(DbRequestStatus.Cancelled, null, null);

        // Copying to a list once means the same instances are given to UpdateRange and returned,
        // and the input sequence is enumerated only once.
        var listPrinters = printers.ToList();

        _monolithDbContext.UpdateRange(listPrinters);

        await _monolithDbContext.SaveChangesAsync(cancellationToken);

        return new RequestResult<IEnumerable<Printer>>(DbRequestStatus.OK, listPrinters, null);
    }

    public async Task<RequestResult<Printer>> DeleteAsync(Guid id, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<Printer>(DbRequestStatus.Cancelled, null, null);

        // The token was checked just above; if it is cancelled in between, the Cancelled read is
        // not OK and is reported as NotFound.
        var readResult = await ReadByIdAsync(id, cancellationToken, false);

        if (!readResult.IsOk() || readResult.Payload is null)
            return new RequestResult<Printer>(DbRequestStatus.NotFound, null, null);

        // Remove only marks the tracked entity as deleted; the row is deleted by the following
        // SaveChangesAsync.
        var deleteResult = _monolithDbContext.Printers.Remove(readResult.Payload);

        await _monolithDbContext.SaveChangesAsync(cancellationToken);

        return new RequestResult<Printer>(DbRequestStatus.OK, deleteResult.Entity, null);
    }

    public Task<RequestResult<IEnumerable<Printer>>> ReadExceptsAsync(IEnumerable<Guid> ids,
        CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return Task.FromResult(new RequestResult<IEnumerable<Printer>>(DbRequestStatus.Cancelled, null, null));

        // Runs synchronously and returns a deferred query of printers whose Id is not in ids; an
        // empty ids returns every printer.
        return Task.FromResult(
            new RequestResult<IEnumerable<Printer>>(DbRequestStatus.OK,
                _monolithDbContext.Printers.Where(a => !ids.Contains(a.Id)),
                null));
    }

    public async Task<RequestResult<IEnumerable<Guid>>> ReadExcessAsync(IEnumerable<Guid> ids,
        CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Guid>>(DbRequestStatus.Cancelled, null, null);

        // allIds stays an IQueryable while ids.Where runs in memory, so the result is lazy and
        // each element checked on enumeration tests allIds.Contains against the database. With ids
        // {A, B} and only A stored, the result is {B}.
        IQueryable<Guid> allIds = _monolithDbContext.Printers.Select(b => b.Id);

        return new RequestResult<IEnumerable<Guid>>(
            DbRequestStatus.OK, ids.Where(a => !allIds.Contains(a)), null);
    }

    public async Task<RequestResult<IEnumerable<Guid>>> ReadAllIdsAsync(CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Guid>>(DbRequestStatus.Cancelled, null, null);

        // Only the Id column is selected and materialized, not whole printers.
        var ids = await _monolithDbContext.Printers.Select(a => a.Id).ToListAsync(cancellationToken);

        return new RequestResult<IEnumerable<Guid>>(DbRequestStatus.OK, ids, null);
    }

    public async Task<IEnumerable<Printer>> ReadByCompanyIdPagedAsync(Guid companyId,
        SortMode? sortMode,
        PrinterSortBy? sortBy,
        int page, int pageSize, CancellationToken cancellationToken)
    {
        // PrintJobs is always loaded here; there is no cancellation check, and the list is
        // returned without a RequestResult.
        var query = _monolithDbContext.Printers
            .Where(a => a.CompanyId == companyId)
            .Include(a => a.PrintJobs)
            .AsQueryable();

        // Sorting applies only when both sortBy and sortMode are given; otherwise, and for the
        // default arm, rows come in database order. ThenBy(Id) is ascending in both modes so ties
        // keep a fixed order across pages. The queued count counts only jobs whose Order is not
        // null.
        if (sortBy.HasValue && sortMode.HasValue)
            query = sortBy switch
            {
                PrinterSortBy.BY_PRINTER_NAME => sortMode.Value == SortMode.Ascending
                    ? query.OrderBy(a => a.Name).ThenBy(a => a.Id)
                    : query.OrderByDescending(a => a.Name).ThenBy(a => a.Id),
                PrinterSortBy.BY_JOB_COUNT => sortMode.Value == SortMode.Ascending
                    ? query.OrderBy(a => a.PrintJobs.Count()).ThenBy(a => a.Id)
                    : query.OrderByDescending(a => a.PrintJobs.Count()).ThenBy(a => a.Id),
                PrinterSortBy.BY_QUEUED_JOB_COUNT => sortMode.Value == SortMode.Ascending
                    ? query.OrderBy(a => a.PrintJobs.Where(a => a.Order != null).Count()).ThenBy(a => a.Id)
                    : query.OrderByDescending(a => a.PrintJobs.Where(a => a.Order != null).Count())
                        .ThenBy(a => a.Id),
                PrinterSortBy.BY_PRINTER_MODEL => sortMode.Value == SortMode.Ascending
                    ? query.OrderBy(a => a.PrinterModel.Name).ThenBy(a => a.Id)
                    : query.OrderByDescending(a => a.PrinterModel.Name).ThenBy(a => a.Id),
                _ => query
            };

        // page is zero-based: with pageSize 10 and page 2, 20 rows are skipped and rows 21–30 are
        // taken. A pageSize of zero or less returns every matching row.
        if (pageSize > 0)
            query = query.Skip(pageSize * page)
                .Take(pageSize);

        var result = await query.ToListAsync(cancellationToken);

        return result;
    }
}

/*
 * Stores and reads printer statistics through an Entity Framework Core context, wrapping each
 * outcome in a RequestResult with a status. Every method first checks the token taken from the
 * injected cancellation service and, if cancellation is already requested, returns a Cancelled
 * status without touching the database; most of them then pass the same token to their EF calls.
 * The create methods assign new Guid keys in code, save, then read the rows back through ReadAsync
 * or ReadByIdsAsync, so their results come from the same query path as ordinary reads. Lookups
 * that find nothing still report Ok, with a null or empty value.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Aura.Printing.Infrastructure.Data;

namespace Aura.Printing.Infrastructure.Repositories;

public class PrinterStatRepository : IPrinterStatRepository
{
    private readonly PrintingDbContext _monolithDbContext;
    private readonly ICancellationService _cancellationService;

    /// <summary>
    /// Read through the service on each access, so every call checks whatever token the service
    /// holds at that moment.
    /// </summary>
    private CancellationToken _cancellationToken => _cancellationService.CancellationToken;


    public PrinterStatRepository(PrintingDbContext monolithDbContext, ICancellationService cancellationService)
    {
        _monolithDbContext = monolithDbContext;
        _cancellationService = cancellationService;
    }

    public async Task<RequestResult<PrinterStat>> CreateAsync(PrinterStatData data)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<PrinterStat>(DbRequestStatus.Cancelled);

        // The key is made here, before saving, so the new row can be read back by it at the end of
        // the method.
        var id = Guid.NewGuid();
        var stat = new PrinterStat(id, data.PrinterId, data.CompanyId, data.JobCountWeek, data.JobCountMonth, data.JobCountYear, data.JobCountWhole, data.PrintTimeWeekS, data.PrintTimeMonthS,
                         data.PrintTimeYearS, data.PrintTimeWholeS, data.PlasticConsumedGr, data.CompositeConsumedM, data.CreationDate, data.WorkloadAvg);

        await _monolithDbContext.PrinterStats.AddAsync(stat, _cancellationToken);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);

        // Because ReadAsync checks the token again, a cancellation requested after
        // SaveChangesAsync yields a Cancelled result even though the row is already stored.
        return await ReadAsync(id);
    }

    public async Task<RequestResult<IEnumerable<PrinterStat>>> CreateManyAsync(IEnumerable<PrinterStatData> datas)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<PrinterStat>>(DbRequestStatus.Cancelled);

        // ToList fixes the generated Guids; without it, the Select would run again at each later
        // enumeration, producing fresh keys, and the read-back by Id would match none of the saved
        // rows.
        var objs = datas
                  .Select(a => new PrinterStat(Guid.NewGuid(), a.PrinterId, a.CompanyId, a.JobCountWeek, a.JobCountMonth, a.JobCountYear, a.JobCountWhole, a.PrintTimeWeekS, a.PrintTimeMonthS,
                         a.PrintTimeYearS, a.PrintTimeWholeS, a.PlasticConsumedGr, a.CompositeConsumedM, a.CreationDate, a.WorkloadAvg))
                  .ToList();

        await _monolithDbContext.PrinterStats.AddRangeAsync(objs, _cancellationToken);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);

        return await ReadByIdsAsync(objs.Select(a => a.Id));
    }

    public async Task<RequestResult<PrinterStat>> ReadAsync(Guid id)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<PrinterStat>(DbRequestStatus.Cancelled);

        // A missing id gives a null value with status Ok; more than one row with the id makes
        // SingleOrDefaultAsync throw.
        var obj = await _monolithDbContext.PrinterStats.SingleOrDefaultAsync(a => a.Id == id, _cancellationToken);
        return new RequestResult<PrinterStat>(DbRequestStatus.Ok, obj);
    }

    public async Task<RequestResult<IEnumerable<PrinterStat>>> ReadByIdsAsync(IEnumerable<Guid> ids)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<PrinterStat>>(DbRequestStatus.Cancelled);

        // EF translates Contains into an IN filter; ids with no row are simply absent, so the list
        // can be shorter than the input, and an empty input yields an empty list.
        var objs = await _monolithDbContext.PrinterStats.Where(a => ids.Contains(a.Id)).ToListAsync(_cancellationToken);
        return new RequestResult<IEnumerable<PrinterStat>>(DbRequestStatus.Ok, objs);
    }

    public async Task<RequestResult<PrinterStat>> ReadByPrinterIdAsync(Guid printerId)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<PrinterStat>(DbRequestStatus.Cancelled);

        // SingleOrDefaultAsync throws InvalidOperationException if a printer has two or more stat
        // rows, and returns null with status Ok if it has none.
        var obj = await _monolithDbContext.PrinterStats.SingleOrDefaultAsync(a => a.PrinterId == printerId, _cancellationToken);
        return new RequestResult<PrinterStat>(DbRequestStatus.Ok, obj);
    }

    public async Task<RequestResult<IEnumerable<PrinterStat>>> ReadByPrinterIdsAsync(IEnumerable<Guid> printerIds)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<PrinterStat>>(DbRequestStatus.Cancelled);

        var objs = await _monolithDbContext.PrinterStats.Where(a => printerIds.Contains(a.PrinterId)).ToListAsync(_cancellationToken);
        return new RequestResult<IEnumerable<PrinterStat>>(DbRequestStatus.Ok, objs);
    }

    public async Task<RequestResult<IEnumerable<PrinterStat>>> ReadByCompanyIdAsync(Guid companyId)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<PrinterStat>>(DbRequestStatus.Cancelled);

        // One stat per printer, so a company's read holds a stat for each of its printers.
        var objs = await _monolithDbContext.PrinterStats.Where(a => a.CompanyId == companyId).ToListAsync(_cancellationToken);
        return new RequestResult<IEnumerable<PrinterStat>>(DbRequestStatus.Ok, objs);
    }

    public async Task<RequestResult<IEnumerable<(IEnumerable<PrinterStat>, Guid)>>> ReadByCompanyIdsAsync(IEnumerable<Guid> companyIds)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<(IEnumerable<PrinterStat>, Guid)>>(DbRequestStatus.Cancelled);

        // Since companyIds is a plain IEnumerable, this is a deferred in-memory Enumerable.Join:
        // it reads PrinterStats only when the caller enumerates the result, without the
        // cancellation token. A company with no stats produces no tuple, and a company id listed
        // twice puts each of its stats in its group twice.
        var result = companyIds
                     .Join(_monolithDbContext.PrinterStats,
                           companyId => companyId,
                           s => s.CompanyId,
                           (companyId, s) => (Stat: s, CompanyId: companyId))
                     .GroupBy(g => g.CompanyId)
                     .Select(gr => (gr.Select(a => a.Stat), gr.Key));

        return new RequestResult<IEnumerable<(IEnumerable<PrinterStat>, Guid)>>(DbRequestStatus.Ok, result);
    }


    public async Task<RequestResult<IEnumerable<Guid>>> ReadAllPrinterIdsAsync()
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Guid>>(DbRequestStatus.Cancelled);

        // One entry per stat row, in no set order and without removing repeats.
        var objs = await _monolithDbContext.PrinterStats.Select(a => a.PrinterId).ToListAsync(_cancellationToken);
        return new RequestResult<IEnumerable<Guid>>(DbRequestStatus.Ok, objs);
    }

    public async Task<RequestResult<PrinterStat>> UpdateAsync(PrinterStat stat)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<PrinterStat>(DbRequestStatus.Cancelled);

        // Update marks the entity Modified so SaveChangesAsync writes all its columns;
        // entry.Entity is the same instance that was passed in.
        EntityEntry<PrinterStat> entry = _monolithDbContext.PrinterStats.Update(stat);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);

        return new RequestResult<PrinterStat>(DbRequestStatus.Ok, entry.Entity);
    }

    public async Task<RequestResult<IEnumerable<PrinterStat>>> UpdateAsync(IEnumerable<PrinterStat> stats)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<PrinterStat>>(DbRequestStatus.Cancelled);

        // Materialising once means the input is enumerated a single time and the returned list
        // holds exactly the instances that were updated.
        var listCompanyStats = stats.ToList();

        _monolithDbContext.UpdateRange(listCompanyStats);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);

        return new RequestResult<IEnumerable<PrinterStat>>(DbRequestStatus.Ok, listCompanyStats);
    }

    public async Task<RequestResult<PrinterStat>> DeleteAsync(PrinterStat stat)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<PrinterStat>(DbRequestStatus.Cancelled);

        // Remove marks the entity Deleted, attaching it first if it is not tracked; the returned
        // value is the caller's object, not a fresh read.
        _monolithDbContext.PrinterStats.Remove(stat);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);

        return new RequestResult<PrinterStat>(DbRequestStatus.Ok, stat);
    }

}

/*
 * An Entity Framework Core repository for UserUnknownStat rows with create, read, update and
 * delete methods. Each method checks the cancellation token from ICancellationService first and
 * returns a Canceled result with null data instead of touching the database. Otherwise it returns
 * an Ok result. The create methods generate Guid ids, save, and then query the rows back by those
 * ids. Saves pass the same token, so a cancellation that comes after the first check surfaces as
 * an exception from EF Core.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Infrastructure.Data;
using Aura.Util;
using Microsoft.EntityFrameworkCore;

namespace Aura.Printing.Infrastructure.Repositories;

public class UserUnknownStatRepository : IUserUnknownStatRepository
{
    private readonly PrintingDbContext _monolithDbContext;

    private readonly ICancellationService _cancellationService;

    /// <summary>
    /// Read through the service on every access, so each check and query sees the service's current
    /// token.
    /// </summary>
    private CancellationToken _cancellationToken => _cancellationService.CancellationToken;

    public UserUnknownStatRepository(PrintingDbContext monolithDbContext, ICancellationService cancellationService)
    {
        _monolithDbContext = monolithDbContext;
        _cancellationService = cancellationService;
    }

    public async Task<RequestResult<UserUnknownStat>> CreateAsync(UserUnknownStatData data)
    {
        // An early cancel gives (Canceled, null) and leaves the context untouched.
        if (_cancellationToken.IsCancellationRequested) return new(DbRequestStatus.Canceled, null);

        // The id is made here rather than by the database so the saved row can be read back by it
        // after saving.
        Guid id = Guid.NewGuid();

        UserUnknownStat e = new(id,
            data.CompanyId,
            data.JobCountWeek,
            data.JobCountMonth,
            data.JobCountYear,
            data.JobCountWhole,
            data.PrintTimeWeekS,
            data.PrintTimeMonthS,
            data.PrintTimeYearS,
            data.PrintTimeWholeS,
            data.PlasticConsumedGr,
            data.CompositeConsumedM);

        await _monolithDbContext.UserUnknownStats.AddAsync(e, _cancellationToken);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);

        // A second round trip returns the stored row as a fresh RequestResult, and it can report
        // Canceled if cancellation arrives after the save.
        return await ReadAsync(id);
    }

    public async Task<RequestResult<IEnumerable<UserUnknownStat>>> CreateManyAsync(IEnumerable<UserUnknownStatData> datas)
    {
        if (_cancellationToken.IsCancellationRequested) return new(DbRequestStatus.Canceled, null);

        // ToList is required because Select is lazy: without it, enumerating objs again at the
        // read-back would call Guid.NewGuid anew and query ids that were never saved.
        List<UserUnknownStat> objs = datas.Select(a => new UserUnknownStat(Guid.NewGuid(),
                a.CompanyId,
                a.JobCountWeek,
                a.JobCountMonth,
                a.JobCountYear,
                a.JobCountWhole,
                a.PrintTimeWeekS,
                a.PrintTimeMonthS,
                a.PrintTimeYearS,
                a.PrintTimeWholeS,
                a.PlasticConsumedGr,
                a.CompositeConsumedM))
            .ToList();

        await _monolithDbContext.UserUnknownStats.AddRangeAsync(objs, _cancellationToken);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);

        // With empty input nothing is added, and the read-back returns an empty list.
        return await ReadByIdsAsync(objs.Select(a => a.Id));
    }

    public async Task<RequestResult<UserUnknownStat>> ReadAsync(Guid id)
    {
        if (_cancellationToken.IsCancellationRequested) return new(DbRequestStatus.Canceled, null);

        // SingleOrDefault gives null when no row matches and throws if more than one does.
        UserUnknownStat? obj = await _monolithDbContext.UserUnknownStats
            .SingleOrDefaultAsync(a => a.Id == id, _cancellationToken);
        return new(DbRequestStatus.Ok, obj);
    }

    public async Task<RequestResult<IEnumerable<UserUnknownStat>>> ReadByIdsAsync(IEnumerable<Guid> ids)
    {
        if (_cancellationToken.IsCancellationRequested) return new(DbRequestStatus.Canceled, null);

        // Contains over the id list becomes an IN filter, and ids with no row are simply absent
        // from the result.
        List<UserUnknownStat> objs = await _monolithDbContext.UserUnknownStats
            .Where(a => ids.Contains(a.Id))
            .ToListAsync(_cancellationToken);
        return new(DbRequestStatus.Ok, objs);
    }

    public async Task<RequestResult<UserUnknownStat?>> ReadByCompanyIdAsync(Guid companyId)
    {
        if (_cancellationToken.IsCancellationRequested) return new(DbRequestStatus.Canceled, null);

        // This assumes at most one stat per company, since a second matching row makes
        // SingleOrDefault throw.
        UserUnknownStat? obj = await _monolithDbContext.UserUnknownStats
            .SingleOrDefaultAsync(a => a.CompanyId == companyId, _cancellationToken);
        return new(DbRequestStatus.Ok, obj);
    }

    public async Task<RequestResult<IEnumerable<UserUnknownStat>>> ReadByCompanyIdsAsync(IEnumerable<Guid> companyIds)
    {
        if (_cancellationToken.IsCancellationRequested) return new(DbRequestStatus.Canceled, null);

        List<UserUnknownStat> objs = await _monolithDbContext.UserUnknownStats
            .Where(a => companyIds.Contains(a.CompanyId))
            .ToListAsync(_cancellationToken);
        return new(DbRequestStatus.Ok, objs);
    }

    public async Task<RequestResult<UserUnknownStat>> UpdateAsync(UserUnknownStat stat)
    {
        if (_cancellationToken.IsCancellationRequested) return new(DbRequestStatus.Canceled, null);

        // Update attaches the object and marks all its properties modified, so the whole row is
        // written; entry.Entity is the same instance that was passed in.
        var entry = _monolithDbContext.UserUnknownStats.Update(stat);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);
        return new(DbRequestStatus.Ok, entry.Entity);
    }

    public async Task<RequestResult<IEnumerable<UserUnknownStat>>> UpdateAsync(IEnumerable<UserUnknownStat> stats)
    {
        if (_cancellationToken.IsCancellationRequested) return new(DbRequestStatus.Canceled, null);

        // The input is materialized once so the list that is updated and the list that is returned
        // are the same objects.
        List<UserUnknownStat> listCompanyStats = stats.ToList();
        _monolithDbContext.UpdateRange(listCompanyStats);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);
        return new(DbRequestStatus.Ok, listCompanyStats);
    }

    public async Task<RequestResult<UserUnknownStat>> DeleteAsync(UserUnknownStat stat)
    {
        if (_cancellationToken.IsCancellationRequested) return new(DbRequestStatus.Canceled, null);

        // Remove marks the entity deleted, and the caller's object is returned unchanged after the
        // save.
        _monolithDbContext.UserUnknownStats.Remove(stat);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);
        return new(DbRequestStatus.Ok, stat);
    }
}

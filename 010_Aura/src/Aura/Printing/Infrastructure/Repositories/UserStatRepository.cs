/*
 * Stores and loads UserStat rows through the PrintingDbContext, wrapping each outcome in a
 * RequestResult. Every public method first checks the token from the cancellation service and
 * returns HardError without touching the database if cancellation was already requested. Create
 * methods assign new Guid ids, save, and then read the rows back by id. Update and delete save the
 * change and return the caller's own instances instead of re-reading them.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Infrastructure.Data;
using Aura.Util;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Aura.Printing.Infrastructure.Repositories;

public class UserStatRepository : IUserStatRepository
{
    private readonly PrintingDbContext _monolithDbContext;

    private readonly ICancellationService _cancellationService;
    /// <summary>
    /// Read from the service on every access, so each call sees the service's current token rather
    /// than one captured at construction.
    /// </summary>
    private CancellationToken _cancellationToken => _cancellationService.CancellationToken;


    public UserStatRepository(PrintingDbContext monolithDbContext, ICancellationService cancellationService)
    {
        _monolithDbContext = monolithDbContext;
        _cancellationService = cancellationService;
    }

    public async Task<RequestResult<UserStat>> CreateAsync(UserStatData data)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<UserStat>(DbRequestStatus.HardError);

        // The id is generated here rather than by the database, so it is already known for the
        // read-back after saving.
        var id = Guid.NewGuid();
        UserStat obj = new(id, data.UserId, data.CompanyId, data.JobCountWeek, data.JobCountMonth,
            data.JobCountYear, data.JobCountWhole, data.SourceCount, data.PrintTimeWeekS, data.PrintTimeMonthS,
            data.PrintTimeYearS, data.PrintTimeWholeS, data.PlasticConsumedGr, data.CompositeConsumedM);

        await _monolithDbContext.UserStats.AddAsync(obj, _cancellationToken);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);

        // The read-back is a second database round trip. If cancellation is requested after the
        // save, it returns HardError even though the row was stored.
        return await ReadAsync(id);
    }

    public async Task<RequestResult<IEnumerable<UserStat>>> CreateManyAsync(IEnumerable<UserStatData> datas)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<UserStat>>(DbRequestStatus.HardError);

        // ToList matters here. Without it, the Select at the return would re-run this projection
        // and produce new Guids that match none of the saved rows.
        var objs = datas.Select(a => new UserStat(Guid.NewGuid(), a.UserId, a.CompanyId, a.JobCountWeek, a.JobCountMonth, a.JobCountYear, a.JobCountWhole, a.SourceCount, 
            a.PrintTimeWeekS, a.PrintTimeMonthS, a.PrintTimeYearS, a.PrintTimeWholeS, a.PlasticConsumedGr, a.CompositeConsumedM)).ToList();
        await _monolithDbContext.UserStats.AddRangeAsync(objs, _cancellationToken);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);

        return await ReadByIdsAsync(objs.Select(a => a.Id));
    }

    public async Task<RequestResult<UserStat>> UpdateAsync(UserStat stat)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<UserStat>(DbRequestStatus.HardError);

        // Update attaches the instance and marks all of its properties modified, so every column
        // is written, not just the changed ones. The returned entry wraps the same object the
        // caller passed in.
        var obj = _monolithDbContext.UserStats.Update(stat);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);

        return new RequestResult<UserStat>(DbRequestStatus.Success, obj.Entity);
    }

    public async Task<RequestResult<IEnumerable<UserStat>>> UpdateAsync(IEnumerable<UserStat> stats)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<UserStat>>(DbRequestStatus.HardError);

        _monolithDbContext.UpdateRange(stats);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);

        // Returns the input sequence unchanged rather than re-reading it. Any values the database
        // sets during the save appear only if EF wrote them back onto these instances.
        return new RequestResult<IEnumerable<UserStat>>(DbRequestStatus.Success, stats);
    }

    public async Task<RequestResult<UserStat>> DeleteAsync(UserStat stat)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<UserStat>(DbRequestStatus.HardError);

        var obj = _monolithDbContext.UserStats.Remove(stat);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);

        return new RequestResult<UserStat>(DbRequestStatus.Success, obj.Entity);
    }

    public async Task<RequestResult<UserStat>> ReadAsync(Guid id)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<UserStat>(DbRequestStatus.HardError);

        // Returns Success with a null value when no row has this id. SingleOrDefaultAsync throws
        // if more than one row matches.
        var stat = await _monolithDbContext.UserStats.SingleOrDefaultAsync(a => a.Id == id, _cancellationToken);
        return new RequestResult<UserStat>(DbRequestStatus.Success, stat);
    }

    public async Task<RequestResult<IEnumerable<UserStat>>> ReadByIdsAsync(IEnumerable<Guid> ids)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<UserStat>>(DbRequestStatus.HardError);

        // The Contains is translated into an IN filter. Unknown ids are simply absent from the
        // result, and the rows are not returned in the order of the ids.
        var stats = await _monolithDbContext.UserStats.Where(a => ids.Contains(a.Id)).ToListAsync(_cancellationToken);
        return new RequestResult<IEnumerable<UserStat>>(DbRequestStatus.Success, stats);
    }

    public async Task<RequestResult<UserStat>> ReadByUserIdAsync(Guid userId)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<UserStat>(DbRequestStatus.HardError);

        // Assumes at most one stat per user. Two rows with the same UserId make
        // SingleOrDefaultAsync throw instead of choosing one.
        var stat = await _monolithDbContext.UserStats.SingleOrDefaultAsync(a => a.UserId == userId, _cancellationToken);
        return new RequestResult<UserStat>(DbRequestStatus.Success, stat);
    }

    public async Task<RequestResult<IEnumerable<UserStat>>> ReadByUserIdsAsync(IEnumerable<Guid> ids)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<UserStat>>(DbRequestStatus.HardError);

        var stats = await _monolithDbContext.UserStats.Where(a => ids.Contains(a.UserId)).ToListAsync(_cancellationToken);
        return new RequestResult<IEnumerable<UserStat>>(DbRequestStatus.Success, stats);
    }

    public async Task<RequestResult<IEnumerable<UserStat>>> ReadByCompanyIdAsync(Guid companyId)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<UserStat>>(DbRequestStatus.HardError);

        var stats = await _monolithDbContext.UserStats.Where(a => a.CompanyId == companyId).ToListAsync(_cancellationToken);
        return new RequestResult<IEnumerable<UserStat>>(DbRequestStatus.Success, stats);
    }

    public async Task<RequestResult<IEnumerable<(IEnumerable<UserStat> userStats, Guid companyId)>>> ReadByCompanyIdsAsync(IEnumerable<Guid> companyIds)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<(IEnumerable<UserStat> stats, Guid companyId)>>(DbRequestStatus.HardError);

        // Because the outer sequence is the in-memory companyIds, this is LINQ-to-objects, and the
        // whole UserStats table is enumerated in memory. Nothing runs until the caller enumerates
        // the result, so the context must still be alive then, and the token is never passed. A
        // company with no stats gets no group. If the same id appears twice in the input, each of
        // its stats appears twice in that group.
        var statsWithCompanyIds = companyIds.Join(
            _monolithDbContext.UserStats,
            companyId => companyId,
            s => s.CompanyId,
            (companyId, s) => (stat: s, companyId)
            );
        var statsGroupedByCompanyId = statsWithCompanyIds.GroupBy(g => g.companyId);
        var stats = statsGroupedByCompanyId.Select(gr => (gr.Select(a => a.stat), gr.Key));

        return new RequestResult<IEnumerable<(IEnumerable<UserStat> stats, Guid companyId)>>(DbRequestStatus.Success, stats);
    }

    public async Task<RequestResult<IEnumerable<Guid>>> ReadAllUserIdsAsync()
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Guid>>(DbRequestStatus.HardError);

        // Projects only UserId, so no full entities are loaded. It returns one id per row in the
        // table.
        var ids = await _monolithDbContext.UserStats.Select(a => a.UserId).ToListAsync(_cancellationToken);
        return new RequestResult<IEnumerable<Guid>>(DbRequestStatus.Success, ids);
    }
}

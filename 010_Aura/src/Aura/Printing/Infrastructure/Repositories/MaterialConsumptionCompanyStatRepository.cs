/*
 * Stores per-company material consumption totals and lets callers create, read, update and delete
 * them through the shared PrintingDbContext. The create methods assign new Guid keys on the
 * client. The update and delete methods hand the given entities to the context and save at once,
 * so each call is its own save. Reads filter by one company, by several companies or by exact
 * material name and type pairs, or they return every row. Each method checks the token from the
 * injected cancellation service before doing anything.
 */
using Aura.API.Contract;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Infrastructure.Data;
using Aura.Util;
using Microsoft.EntityFrameworkCore;

namespace Aura.Printing.Infrastructure.Repositories;

public class MaterialConsumptionCompanyStatRepository : IMaterialConsumptionCompanyStatRepository
{
    private readonly PrintingDbContext _monolithDbContext;
    private readonly ICancellationService _cancellationService;
    /// <summary>
    /// This is evaluated on every access, so each call sees the token the service holds at that
    /// moment.
    /// </summary>
    private CancellationToken _cancellationToken =>
        _cancellationService.CancellationToken;

    public MaterialConsumptionCompanyStatRepository(
        PrintingDbContext monolithDbContext,
        ICancellationService cancellationService)
    {
        _monolithDbContext = monolithDbContext;
        _cancellationService = cancellationService;
    }

    public async Task<MaterialConsumptionCompanyStat> CreateAsync(MaterialConsumptionCompanyStatData data)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        // The key is created here, so the returned stat already has its Id.
        var newStat = new MaterialConsumptionCompanyStat(
            Guid.NewGuid(), data.CompanyId, data.MaterialName, data.MaterialType,
            data.ConsumedWeek, data.ConsumedMonth, data.ConsumedYear, data.ConsumedWhole);
        _monolithDbContext.MaterialConsumptionCompanyStats.Add(newStat);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);
        return newStat;
    }

    public async Task<IEnumerable<MaterialConsumptionCompanyStat>> CreateAsync(IEnumerable<MaterialConsumptionCompanyStatData> datas)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        var newStats = new List<MaterialConsumptionCompanyStat>();
        // Entities are only added to the context inside the loop, and one save after it writes the
        // batch. An empty input yields an empty list.
        foreach(var data in datas)
        {
            var newStat = new MaterialConsumptionCompanyStat(
                Guid.NewGuid(), data.CompanyId, data.MaterialName, data.MaterialType,
                data.ConsumedWeek, data.ConsumedMonth, data.ConsumedYear, data.ConsumedWhole);
            _monolithDbContext.MaterialConsumptionCompanyStats.Add(newStat);
            newStats.Add(newStat);
        }
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);
        return newStats;
    }

    public async Task DeleteAsync(MaterialConsumptionCompanyStat stat)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        // Remove also attaches a stat the context is not tracking and marks it deleted, so the
        // save issues the delete by its key.
        _monolithDbContext.MaterialConsumptionCompanyStats.Remove(stat);
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task DeleteAsync(IEnumerable<MaterialConsumptionCompanyStat> stats)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        // An empty sequence leaves nothing to delete, and the save then writes nothing.
        _monolithDbContext.MaterialConsumptionCompanyStats.RemoveRange(stats);
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task<IEnumerable<MaterialConsumptionCompanyStat>> ReadByCompanyIdAsync(Guid companyId)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        return await _monolithDbContext.MaterialConsumptionCompanyStats
            .Where(a => a.CompanyId == companyId).ToListAsync();
    }

    public async Task<IEnumerable<MaterialConsumptionCompanyStat>> ReadByNameAndMaterialTypeAsync(
        IEnumerable<(string MaterialName, MaterialType MateralType)> namesAndTypes
    )
    {
        _cancellationToken.ThrowIfCancellationRequested();
        // Names and types are matched separately in the database query, and the rows are then
        // narrowed in memory to the exact pairs passed in. The sequence is enumerated once, and an
        // empty input matches nothing.
        var pairs = namesAndTypes.ToHashSet();
        // The hash set drops duplicate pairs, but these lists can still repeat values, for example
        // one name shared by two types.
        var names = pairs.Select(a => a.MaterialName).ToList();
        var types = pairs.Select(a => a.MateralType).ToList();
        var rows = await _monolithDbContext.MaterialConsumptionCompanyStats
                        .Where(a => names.Contains(a.MaterialName) && types.Contains(a.MaterialType))
                        .ToListAsync();
        // With pairs (A, T1) and (B, T2), the database filter also returns rows (A, T2) and (B,
        // T1), and this tuple lookup drops them.
        return rows.Where(a => pairs.Contains((a.MaterialName, a.MaterialType))).ToList();
    }

    public async Task UpdateAsync(MaterialConsumptionCompanyStat stat)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        // Update marks every property of the stat as modified and attaches the stat if it is
        // untracked, so the save writes all columns, not only the changed ones.
        _monolithDbContext.MaterialConsumptionCompanyStats.Update(stat);
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task UpdateAsync(IEnumerable<MaterialConsumptionCompanyStat> stats)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        _monolithDbContext.MaterialConsumptionCompanyStats.UpdateRange(stats);
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task<IEnumerable<MaterialConsumptionCompanyStat>> ReadByCompanyIdsAsync(IEnumerable<Guid> companyIds)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        // The id sequence becomes an IN list in the query, and an empty sequence returns no rows.
        return await _monolithDbContext.MaterialConsumptionCompanyStats
            .Where(a => companyIds.Contains(a.CompanyId)).ToListAsync();
    }

    public async Task<IEnumerable<MaterialConsumptionCompanyStat>> ReadAllAsync()
    {
        _cancellationToken.ThrowIfCancellationRequested();
        // This loads the whole table into memory.
        return await _monolithDbContext.MaterialConsumptionCompanyStats
            .ToListAsync();
    }
}

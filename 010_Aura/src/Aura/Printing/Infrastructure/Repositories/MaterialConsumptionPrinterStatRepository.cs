/*
 * Stores per-printer material consumption totals, each also tagged with its company, and lets
 * callers create, read, update and delete them through the shared PrintingDbContext. The create
 * methods assign new Guid keys on the client and save once per call, even for a batch. The update
 * and delete methods hand the given entities to the context and save immediately. Reads filter by
 * one printer, by several printers or by exact material name and type pairs, or they return every
 * row. Each method first checks the token from the injected cancellation service.
 */
using Aura.API.Contract;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Infrastructure.Data;
using Aura.Util;
using Microsoft.EntityFrameworkCore;

namespace Aura.Printing.Infrastructure.Repositories;

public class MaterialConsumptionPrinterStatRepository : IMaterialConsumptionPrinterStatRepository
{
    private readonly PrintingDbContext _monolithDbContext;
    private readonly ICancellationService _cancellationService;
    /// <summary>
    /// This is evaluated on every access, so each call uses the token the service currently holds.
    /// </summary>
    private CancellationToken _cancellationToken =>
        _cancellationService.CancellationToken;

    public MaterialConsumptionPrinterStatRepository(
        PrintingDbContext monolithDbContext,
        ICancellationService cancellationService)
    {
        _monolithDbContext = monolithDbContext;
        _cancellationService = cancellationService;
    }

    public async Task<MaterialConsumptionPrinterStat> CreateAsync(MaterialConsumptionPrinterStatData data)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        // The entity constructor takes PrinterId before CompanyId, and because both are Guids,
        // swapped arguments would still compile.
        var newStat = new MaterialConsumptionPrinterStat(
            Guid.NewGuid(),
            data.PrinterId,
            data.CompanyId,
            data.MaterialName,
            data.MaterialType,
            data.ConsumedWeek,
            data.ConsumedMonth,
            data.ConsumedYear,
            data.ConsumedWhole
        );
        _monolithDbContext.MaterialConsumptionPrinterStats.Add(newStat);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);
        return newStat;
    }

    public async Task<IEnumerable<MaterialConsumptionPrinterStat>> CreateAsync(IEnumerable<MaterialConsumptionPrinterStatData> datas)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        var newStats = new List<MaterialConsumptionPrinterStat>();
        // Entities are only tracked in the loop, and the one save after it writes them all. An
        // empty input returns an empty list.
        foreach(var data in datas)
        {
            var newStat = new MaterialConsumptionPrinterStat(
                Guid.NewGuid(), data.PrinterId, data.CompanyId, data.MaterialName, data.MaterialType,
                data.ConsumedWeek, data.ConsumedMonth, data.ConsumedYear, data.ConsumedWhole);
            _monolithDbContext.MaterialConsumptionPrinterStats.Add(newStat);
            newStats.Add(newStat);
        }
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);
        return newStats;
    }

    public async Task DeleteAsync(MaterialConsumptionPrinterStat stat)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        // Remove attaches an untracked stat in the deleted state, so the save deletes it by key.
        _monolithDbContext.MaterialConsumptionPrinterStats.Remove(stat);
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task DeleteAsync(IEnumerable<MaterialConsumptionPrinterStat> stats)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        _monolithDbContext.MaterialConsumptionPrinterStats.RemoveRange(stats);
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task<IEnumerable<MaterialConsumptionPrinterStat>> ReadByPrinterIdAsync(Guid printerId)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        // This returns an empty list when the printer has no stats.
        return await _monolithDbContext.MaterialConsumptionPrinterStats
            .Where(a => a.PrinterId == printerId).ToListAsync();
    }

    public async Task<IEnumerable<MaterialConsumptionPrinterStat>> ReadByNameAndMaterialTypeAsync(
        IEnumerable<(string MaterialName, MaterialType MateralType)> namesAndTypes
    )
    {
        _cancellationToken.ThrowIfCancellationRequested();
        // Names and types are first matched separately in the database, then the rows are narrowed
        // in memory to the exact pairs passed in. The sequence is enumerated more than once, and an
        // empty input matches nothing.
        var names = namesAndTypes.Select(a => a.MaterialName).ToList();
        var types = namesAndTypes.Select(a => a.MateralType).ToList();
        var pairs = namesAndTypes.ToList();
        var candidates = await _monolithDbContext.MaterialConsumptionPrinterStats
                        .Where(a => names.Contains(a.MaterialName) && types.Contains(a.MaterialType))
                        .ToListAsync();
        // Because pairs is a list, each candidate is checked by scanning all pairs. With pairs (A,
        // T1) and (B, T2), the database also returns rows (A, T2) and (B, T1), and this step drops
        // them.
        return candidates.Where(a => pairs.Contains((a.MaterialName, a.MaterialType))).ToList();
    }

    public async Task UpdateAsync(MaterialConsumptionPrinterStat stat)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        // Update marks all properties modified, attaching the stat if it is untracked, so the save
        // writes every column.
        _monolithDbContext.MaterialConsumptionPrinterStats.Update(stat);
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task UpdateAsync(IEnumerable<MaterialConsumptionPrinterStat> stats)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        // UpdateRange does the same for each stat, and one save writes them all.
        _monolithDbContext.MaterialConsumptionPrinterStats.UpdateRange(stats);
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task<IEnumerable<MaterialConsumptionPrinterStat>> ReadByPrinterIdsAsync(IEnumerable<Guid> printerIds)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        // The printer ids become an IN list in the query, and an empty sequence returns no rows.
        return await _monolithDbContext.MaterialConsumptionPrinterStats
            .Where(a => printerIds.Contains(a.PrinterId)).ToListAsync();
    }

    public async Task<IEnumerable<MaterialConsumptionPrinterStat>> ReadAllAsync()
    {
        _cancellationToken.ThrowIfCancellationRequested();
        // This loads the whole table into memory.
        return await _monolithDbContext.MaterialConsumptionPrinterStats
            .ToListAsync();
    }
}

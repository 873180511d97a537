/*
 * Persists and queries per-company weekly print-time stats through the shared PrintingDbContext
 * using Entity Framework Core. Each public method first checks the token from the cancellation
 * service and throws if cancellation was requested, then passes the same token into the EF call.
 * Writes stage their changes on the stats set and commit them with one SaveChangesAsync, so a
 * batch create, delete or update is saved in a single call. Reads return entities or ids straight
 * from queries on the set.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Infrastructure.Data;
using Aura.Util;
using Microsoft.EntityFrameworkCore;

namespace Aura.Printing.Infrastructure.Repositories;

public class TotalPrintTimeByWeekDayCompanyStatRepository : ITotalPrintTimeByWeekDayCompanyStatRepository
{
    private readonly PrintingDbContext _monolithDbContext;
    private readonly ICancellationService _cancellationService;

    /// <summary>
    /// Read from the service on every access rather than stored, so each call uses whatever token
    /// the service holds at that moment.
    /// </summary>
    private CancellationToken _cancellationToken => _cancellationService.CancellationToken;
    
    public TotalPrintTimeByWeekDayCompanyStatRepository(PrintingDbContext monolithDbContext,
        ICancellationService cancellationService)
    {
        _monolithDbContext = monolithDbContext;
        _cancellationService = cancellationService;
    }

    public async Task<TotalPrintTimeByWeekDayCompanyStat> CreateAsync(TotalPrintTimeByWeekDayCompanyStatData data)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        
        // The id is generated here, not by the database, so the returned entity already carries
        // its Id before the save.
        TotalPrintTimeByWeekDayCompanyStat newStat = new TotalPrintTimeByWeekDayCompanyStat(Guid.NewGuid(),
            data.CompanyId, data.MondayTimeS,
            data.TuesdayTimeS, data.WednesdayTimeS, data.ThursdayTimeS, data.FridayTimeS, data.SaturdayTimeS,
            data.SundayTimeS);
        
        _monolithDbContext.TotalPrintTimeByWeekDayCompanyStats.Add(newStat);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);
        return newStat;
    }

    public async Task<IEnumerable<TotalPrintTimeByWeekDayCompanyStat>> CreateAsync(
        IEnumerable<TotalPrintTimeByWeekDayCompanyStatData> datas)
    {
        _cancellationToken.ThrowIfCancellationRequested();

        // Collects the new entities so the caller receives the same instances that were added,
        // with their generated ids, once the save below completes; an empty input adds nothing and
        // returns an empty list.
        var newStats = new List<TotalPrintTimeByWeekDayCompanyStat>();
        foreach (TotalPrintTimeByWeekDayCompanyStatData data in datas)
        {
            TotalPrintTimeByWeekDayCompanyStat newStat = new TotalPrintTimeByWeekDayCompanyStat(Guid.NewGuid(),
                data.CompanyId, data.MondayTimeS,
                data.TuesdayTimeS, data.WednesdayTimeS, data.ThursdayTimeS, data.FridayTimeS, data.SaturdayTimeS,
                data.SundayTimeS);
            
            _monolithDbContext.TotalPrintTimeByWeekDayCompanyStats.Add(newStat);
            newStats.Add(newStat);
        }
        
        // Saved once after the loop, so all added entities go to the database in a single
        // SaveChangesAsync call rather than one per item.
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);

        return newStats;
    }

    public async Task DeleteAsync(TotalPrintTimeByWeekDayCompanyStat stat)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        
        _monolithDbContext.TotalPrintTimeByWeekDayCompanyStats.Remove(stat);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);
    }

    public async Task DeleteAsync(IEnumerable<TotalPrintTimeByWeekDayCompanyStat> stats)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        
        _monolithDbContext.TotalPrintTimeByWeekDayCompanyStats.RemoveRange(stats);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);
    }

    public async Task<TotalPrintTimeByWeekDayCompanyStat?> ReadByCompanyIdAsync(Guid companyId)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        
        // Returns null when the company has no stat row.
        return await _monolithDbContext.TotalPrintTimeByWeekDayCompanyStats
            .FirstOrDefaultAsync(a => a.CompanyId == companyId, _cancellationToken);
    }

    public async Task<IEnumerable<TotalPrintTimeByWeekDayCompanyStat>> ReadByCompanyIdsAsync(
        IEnumerable<Guid> companyIds)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        
        // Contains over the id sequence becomes an IN filter in SQL; ids with no row are simply
        // absent from the result, and an empty sequence yields an empty list.
        return await _monolithDbContext.TotalPrintTimeByWeekDayCompanyStats.Where(a => companyIds.Contains(a.CompanyId))
            .ToListAsync(_cancellationToken);
    }

    public async Task<IEnumerable<Guid>> ReadAllCompanyIdsAsync()
    {
        _cancellationToken.ThrowIfCancellationRequested();
        
        // One id per stat row with no Distinct, so a company with several rows appears several
        // times.
        return await _monolithDbContext.TotalPrintTimeByWeekDayCompanyStats.Select(a => a.CompanyId)
            .ToListAsync(_cancellationToken);
    }

    public async Task<IEnumerable<TotalPrintTimeByWeekDayCompanyStat>> ReadByIdsAsync(IEnumerable<Guid> ids)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        
        return await _monolithDbContext.TotalPrintTimeByWeekDayCompanyStats.Where(a => ids.Contains(a.Id))
            .ToListAsync(_cancellationToken);
    }

    public async Task UpdateAsync(TotalPrintTimeByWeekDayCompanyStat stat)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        
        // Update attaches the entity as Modified, so its columns are written on save even if this
        // context did not load it.
        _monolithDbContext.TotalPrintTimeByWeekDayCompanyStats.Update(stat);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);
    }

    public async Task UpdateAsync(IEnumerable<TotalPrintTimeByWeekDayCompanyStat> stats)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        
        _monolithDbContext.TotalPrintTimeByWeekDayCompanyStats.UpdateRange(stats);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);
    }
}

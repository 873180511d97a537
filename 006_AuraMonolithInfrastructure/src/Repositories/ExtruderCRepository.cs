/*
 * Persists and queries ExtruderC rows through a MonolithDbContext, with every write saved at once
 * by SaveChangesAsync. Reads select rows by company, by company and user (both only where
 * ProjectId is unset), by printer within a scope, or by full scoped id. ReadByPrinterId alone
 * returns an unexecuted query rather than a loaded list.
 */
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Infrastructure.Data;
using Aura.API.Contract;
using Microsoft.EntityFrameworkCore;

namespace Aura.Monolith.Infrastructure.Repositories;

public class ExtruderCRepository : IExtruderCRepository
{
    protected ExtruderCRepository() { }

    public ExtruderCRepository(MonolithDbContext monolithDbContext)
    {
        _monolithDbContext = monolithDbContext;
    }

    protected virtual MonolithDbContext _monolithDbContext { get; }

    public async Task<ExtruderC> CreateAsync(ScopedId targetId, Guid printerId, int printerKey)
    {
        // ExtruderC.Create builds the entity from the scoped id and both printer values before it
        // is added and saved.
        var extruderC = ExtruderC.Create(targetId, printerId, printerKey);
        await _monolithDbContext.ExtruderCs.AddAsync(extruderC);
        await _monolithDbContext.SaveChangesAsync();
        return extruderC;
    }

    public async Task ApplyChangesAsync(ExtruderC extruderC, ExtruderC changes)
    {
        // Copies the scalar values of changes onto the tracked extruderC, with no property held
        // back.
        _monolithDbContext.Entry(extruderC).CurrentValues.SetValues(changes);
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task UpdateAsync(ExtruderC extruderC)
    {
        // The single item is wrapped in a one-element array and sent through UpdateRange.
        _monolithDbContext.ExtruderCs.UpdateRange(new[] { extruderC });
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task UpdateAsync(IEnumerable<ExtruderC> extruderCs)
    {
        _monolithDbContext.ExtruderCs.UpdateRange(extruderCs);
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task DeleteAsync(ExtruderC extruderC)
    {
        _monolithDbContext.ExtruderCs.Remove(extruderC);
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task DeleteAsync(IEnumerable<ExtruderC> extruderCs)
    {
        _monolithDbContext.ExtruderCs.RemoveRange(extruderCs);
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task<IEnumerable<ExtruderC>> ReadByCompanyIdAsync(Guid companyId) =>
        await _monolithDbContext.ExtruderCs
            .Where(a => a.CompanyId == companyId)
            .Where(a => a.ProjectId == null)
            .ToListAsync();

    public async Task<IEnumerable<ExtruderC>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId)
    {
        // Company and user ids are matched through their string forms, not as Guids.
        string companyIdStr = companyId.ToString();
        string userIdStr = userId.ToString();
        return await _monolithDbContext.ExtruderCs
            .Where(a => a.CompanyId.ToString() == companyIdStr)
            .Where(a => a.UserId.ToString() == userIdStr)
            .Where(a => a.ProjectId == null)
            .ToListAsync();
    }

    /// <summary>
    /// The query is deferred and runs against the context each time the result is enumerated. It
    /// joins the printer Id test with the scope test built from printerId.
    /// </summary>
    public IEnumerable<ExtruderC> ReadByPrinterId(ScopedId printerId) =>
        _monolithDbContext.ExtruderCs
            .Where(a => a.PrinterId == printerId.Id)
            .Where(printerId.ToScopeEqualityExpression<ExtruderC>());

    /// <summary>
    /// Returns null when no row matches the scoped id, and more than one match throws.
    /// </summary>
    public async Task<ExtruderC> ReadByIdAsync(ScopedId id) =>
        await _monolithDbContext.ExtruderCs.SingleOrDefaultAsync(id.ToEqualityExpression<ExtruderC>());

    public static class PrivateNames
    {
        public static string _monolithDbContext => nameof(_monolithDbContext);
    }
}

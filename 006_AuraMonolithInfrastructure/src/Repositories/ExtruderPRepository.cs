/*
 * Persists and queries ExtruderP rows through a MonolithDbContext, with every write saved at once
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

public class ExtruderPRepository : IExtruderPRepository
{
    protected ExtruderPRepository() { }

    public ExtruderPRepository(MonolithDbContext monolithDbContext)
    {
        _monolithDbContext = monolithDbContext;
    }

    protected virtual MonolithDbContext _monolithDbContext { get; }

    public async Task<ExtruderP> CreateAsync(ScopedId targetId, Guid printerId, int printerKey)
    {
        // ExtruderP.Create builds the entity from the scoped id and both printer values before it
        // is added and saved.
        var extruderP = ExtruderP.Create(targetId, printerId, printerKey);
        await _monolithDbContext.ExtruderPs.AddAsync(extruderP);
        await _monolithDbContext.SaveChangesAsync();
        return extruderP;
    }

    public async Task ApplyChangesAsync(ExtruderP extruderP, ExtruderP changes)
    {
        // Copies the scalar values of changes onto the tracked extruderP, with no property held
        // back.
        _monolithDbContext.Entry(extruderP).CurrentValues.SetValues(changes);
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task UpdateAsync(ExtruderP extruderP)
    {
        // The single item is wrapped in a one-element array and sent through UpdateRange.
        _monolithDbContext.ExtruderPs.UpdateRange(new[] { extruderP });
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task UpdateAsync(IEnumerable<ExtruderP> extruderPs)
    {
        _monolithDbContext.ExtruderPs.UpdateRange(extruderPs);
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task DeleteAsync(ExtruderP extruderP)
    {
        _monolithDbContext.ExtruderPs.Remove(extruderP);
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task DeleteAsync(IEnumerable<ExtruderP> extruderPs)
    {
        _monolithDbContext.ExtruderPs.RemoveRange(extruderPs);
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task<IEnumerable<ExtruderP>> ReadByCompanyIdAsync(Guid companyId) =>
        await _monolithDbContext.ExtruderPs
            .Where(a => a.CompanyId == companyId)
            .Where(a => a.ProjectId == null)
            .ToListAsync();

    public async Task<IEnumerable<ExtruderP>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId)
    {
        // Company and user ids are matched through their string forms, not as Guids.
        string companyIdStr = companyId.ToString();
        string userIdStr = userId.ToString();
        return await _monolithDbContext.ExtruderPs
            .Where(a => a.CompanyId.ToString() == companyIdStr)
            .Where(a => a.UserId.ToString() == userIdStr)
            .Where(a => a.ProjectId == null)
            .ToListAsync();
    }

    /// <summary>
    /// The query is deferred and runs against the context each time the result is enumerated. It
    /// joins the printer Id test with the scope test built from printerId.
    /// </summary>
    public IEnumerable<ExtruderP> ReadByPrinterId(ScopedId printerId) =>
        _monolithDbContext.ExtruderPs
            .Where(a => a.PrinterId == printerId.Id)
            .Where(printerId.ToScopeEqualityExpression<ExtruderP>());

    /// <summary>
    /// Returns null when no row matches the scoped id, and more than one match throws.
    /// </summary>
    public async Task<ExtruderP> ReadByIdAsync(ScopedId id) =>
        await _monolithDbContext.ExtruderPs.SingleOrDefaultAsync(id.ToEqualityExpression<ExtruderP>());

    public static class PrivateNames
    {
        public static string _monolithDbContext => nameof(_monolithDbContext);
    }
}

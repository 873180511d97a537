/*
 * Persists and queries Composite rows through a MonolithDbContext, with each write saved at once
 * by SaveChangesAsync. Most reads keep only rows with no ProjectId or only rows where it is set.
 * OriginalApTemplateId is guarded on writes: CreateAsync and DuplicateAsync set it explicitly,
 * ApplyChangesAsync restores it after copying values, and both UpdateAsync overloads reload the
 * stored value first, so those paths cannot change it.
 */
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Infrastructure.Data;
using Aura.API.Contract;
using Microsoft.EntityFrameworkCore;

namespace Aura.Monolith.Infrastructure.Repositories;

public class CompositeRepository : ICompositeRepository
{
    /// <summary>
    /// Leaves _monolithDbContext unset, so a derived type must override the virtual property to
    /// supply a context.
    /// </summary>
    protected CompositeRepository() { }

    public CompositeRepository(MonolithDbContext monolithDbContext)
    {
        _monolithDbContext = monolithDbContext;
    }

    protected virtual MonolithDbContext _monolithDbContext { get; }

    /// <summary>
    /// Composite.Create builds the entity for targetId. It is then marked Regular with no source
    /// project, and the template id is stored as given, including null.
    /// </summary>
    public async Task<Composite> CreateAsync(ScopedId targetId, Guid? originalApTemplateId = null)
    {
        var composite = Composite.Create(targetId);
        composite.SourceType = Composite.CompositeSourceType.Regular;
        composite.SourceProjectId = null;
        composite.OriginalApTemplateId = originalApTemplateId;
        await _monolithDbContext.Composites.AddAsync(composite);
        await _monolithDbContext.SaveChangesAsync();
        return composite;
    }

    public async Task<Composite> DuplicateAsync(
        ScopedId originId, ScopedId targetId,
        Guid? originalApTemplateId = null)
    {
        var origin = await ReadByIdAsync(originId);
        // The second DeepCopy argument is null when origin and target share both Id and CompanyId,
        // and false otherwise. UserId and ProjectId play no part in it.
        var newComposite = origin.DeepCopy(targetId, originId.Id == targetId.Id && originId.CompanyId == targetId.CompanyId ? null : false);
        newComposite.SourceType = Composite.CompositeSourceType.Regular;
        // First non-null wins: the explicit argument, then the origin's own template origin, then
        // the origin's Id if it is IsBelmetoApproved. A copy of a copy therefore still points at
        // the first approved template.
        newComposite.OriginalApTemplateId = originalApTemplateId ?? origin.OriginalApTemplateId ?? (origin.IsBelmetoApproved ? origin.Id : null);
        // Renaming depends on Id alone. Copying "Base" to a new Id gives "Copy of Base", while a
        // copy that keeps the Id, such as one into another company, keeps the name.
        if (originId.Id != targetId.Id) newComposite.Name = "Copy of " + origin.Name;
        await _monolithDbContext.Composites.AddAsync(newComposite);
        await _monolithDbContext.SaveChangesAsync();
        return newComposite;
    }

    public async Task<Composite> AddAsync(Composite composite)
    {
        await _monolithDbContext.Composites.AddAsync(composite);
        await _monolithDbContext.SaveChangesAsync();
        return composite;
    }

    public async Task AddAsync(IEnumerable<Composite> composites)
    {
        _monolithDbContext.Composites.AddRangeAsync(composites);
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task ApplyChangesAsync(Composite composite, Composite changes)
    {
        // SetValues copies every scalar property of changes, OriginalApTemplateId included. The
        // current value is therefore kept here and written back afterwards, and without that
        // restore the template link would be overwritten.
        var originalApTemplateId = composite.OriginalApTemplateId;
        _monolithDbContext.Entry(composite).CurrentValues.SetValues(changes);
        composite.OriginalApTemplateId = originalApTemplateId;
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task UpdateAsync(Composite composite)
    {
        // Replaces the in-memory OriginalApTemplateId with the stored one before Update marks the
        // entity modified. If no stored row matches the composite's scoped id, the value becomes
        // null.
        composite.OriginalApTemplateId = await ReadOriginalApTemplateIdAsync(composite);
        _monolithDbContext.Composites.Update(composite);
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task UpdateAsync(IEnumerable<Composite> composites)
    {
        // Materialising first lets the same list serve both the per-item reads and UpdateRange
        // without enumerating the caller's sequence twice.
        var items = composites.ToList();
        foreach (var c in items)
        {
            c.OriginalApTemplateId = await ReadOriginalApTemplateIdAsync(c);
        }
        _monolithDbContext.Composites.UpdateRange(items);
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task DeleteAsync(Composite composite)
    {
        _monolithDbContext.Composites.Remove(composite);
        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task DeleteAsync(IEnumerable<Composite> composites)
    {
        _monolithDbContext.Composites.RemoveRange(composites);
        await _monolithDbContext.SaveChangesAsync();
    }

    /// <summary>
    /// Returns only company-wide rows. Rows attached to a project are excluded.
    /// </summary>
    public async Task<IEnumerable<Composite>> ReadByCompanyIdAsync(Guid companyId) =>
        await _monolithDbContext.Composites
            .Where(a => a.CompanyId == companyId)
            .Where(a => a.ProjectId == null)
            .ToListAsync();

    public async Task<IEnumerable<Composite>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId) =>
        await _monolithDbContext.Composites
            .Where(a => a.CompanyId == companyId)
            .Where(a => a.UserId == userId)
            .Where(a => a.ProjectId == null)
            .ToListAsync();

    public async Task<IEnumerable<Composite>> ReadByCompanyAndUserIdAndProjectNotNullAsync(Guid companyId, Guid userId, Guid id) =>
        await _monolithDbContext.Composites
            .Where(a => a.CompanyId == companyId)
            .Where(a => a.UserId == userId)
            .Where(a => a.Id == id)
            .Where(a => a.ProjectId != null)
            .ToListAsync();

    public async Task<IEnumerable<Composite>> ReadByIdAndProjectNotNullAsync(ScopedId id) =>
        await _monolithDbContext.Composites
            .Where(a => a.Id == id.Id)
            .Where(a => a.CompanyId == id.CompanyId)
            .Where(a => a.UserId == id.UserId)
            .Where(a => a.ProjectId != null)
            .ToListAsync();

    public async Task<IEnumerable<Composite>> ReadBySourceProjectIdAsync(
        Guid companyId, Guid userId, Guid sourceProjectId, Composite.CompositeSourceType sourceType)
    {
        // Both sides are compared as text, and rows with no SourceProjectId are skipped.
        // SourceType is matched on its integer value.
        string sourceProjectIdStr = sourceProjectId.ToString();
        return await _monolithDbContext.Composites
            .Where(a => a.CompanyId == companyId)
            .Where(a => a.UserId == userId)
            .Where(a => (int)a.SourceType == (int)sourceType)
            .Where(a => a.SourceProjectId.HasValue && a.SourceProjectId.Value.ToString() == sourceProjectIdStr)
            .ToListAsync();
    }

    /// <summary>
    /// Goes through UpdateAsync, so the new source fields are saved while OriginalApTemplateId is
    /// reloaded from the database.
    /// </summary>
    public async Task UpdateSourceAsync(Composite composite, Composite.CompositeSourceType sourceType, Guid? sourceProjectId)
    {
        composite.SourceType = sourceType;
        composite.SourceProjectId = sourceProjectId;
        await UpdateAsync(composite);
    }

    /// <summary>
    /// Matches on the full scoped id. It returns null when nothing matches and throws if more than
    /// one row does.
    /// </summary>
    public async Task<Composite> ReadByIdAsync(ScopedId id) =>
        await _monolithDbContext.Composites.SingleOrDefaultAsync(id.ToEqualityExpression<Composite>());

    private async Task<Guid?> ReadOriginalApTemplateIdAsync(Composite composite)
    {
        // Reads only the stored column without tracking, so the entity the context already tracks
        // is neither replaced nor altered.
        var scopedId = new ScopedId(composite.Id, composite.CompanyId, composite.UserId, composite.ProjectId);
        return await _monolithDbContext.Composites
            .AsNoTracking()
            .Where(scopedId.ToEqualityExpression<Composite>())
            .Select(a => a.OriginalApTemplateId)
            .SingleOrDefaultAsync();
    }

    public static class PrivateNames
    {
        /// <summary>
        /// Yields the text "_monolithDbContext".
        /// </summary>
        public static string _monolithDbContext => nameof(_monolithDbContext);
    }
}

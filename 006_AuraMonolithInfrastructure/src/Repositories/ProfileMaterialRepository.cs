/*
 * Stores and queries profile materials, which are rows holding a profile group id and optional
 * plastic and composite ids, through the monolith EF Core context. Writes save at once, one
 * SaveChangesAsync per call, with overloads for single items and ranges. The synchronous Read
 * methods return unexecuted queries that run only when enumerated. The async methods load lists or
 * a single row.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Infrastructure.Data;
using Microsoft.EntityFrameworkCore;

namespace Aura.Monolith.Infrastructure.Repositories;

/// <summary>
/// Retrieves profile materials
/// </summary>
public class ProfileMaterialRepository(
    MonolithDbContext monolithDbContext
) : IProfileMaterialRepository
{
    /// <summary>
    /// Gets monolith database context
    /// </summary>
    protected virtual MonolithDbContext _monolithDbContext => monolithDbContext;

    /// <summary>
    /// With a null context, the class works only if a subclass overrides _monolithDbContext.
    /// </summary>
    protected ProfileMaterialRepository() : this(null!)
    {
    }

    /// <inheritdoc />
    public async Task<ProfileMaterial> CreateAsync(ScopedId targetId,
        Guid profileGroupId,
        Guid? plasticId,
        Guid? compositeId,
        int profileGroupKey = 0)
    {
        // ProfileMaterial.Create takes the whole ScopedId, and profileGroupKey is 0 when callers
        // omit it.
        var pm = ProfileMaterial.Create(targetId, profileGroupId, plasticId, compositeId, profileGroupKey);

        await this._monolithDbContext.ProfileMaterials.AddAsync(pm);
        await this._monolithDbContext.SaveChangesAsync();

        return pm;
    }

    /// <inheritdoc />
    public async Task UpdateAsync(ProfileMaterial profileMaterial)
    {
        _monolithDbContext.ProfileMaterials.Update(profileMaterial);
        await _monolithDbContext.SaveChangesAsync();
    }

    /// <inheritdoc />
    public async Task UpdateAsync(IEnumerable<ProfileMaterial> profileMaterials)
    {
        // UpdateRange marks every item modified, and a single save writes them all together.
        _monolithDbContext.ProfileMaterials.UpdateRange(profileMaterials);
        await _monolithDbContext.SaveChangesAsync();
    }

    /// <inheritdoc />
    public async Task DeleteAsync(ProfileMaterial profileMaterial)
    {
        // One save per call, so deleting many items is cheaper through the range overload.
        this._monolithDbContext.ProfileMaterials.Remove(profileMaterial);
        await _monolithDbContext.SaveChangesAsync();
    }

    /// <inheritdoc />
    public async Task DeleteAsync(IEnumerable<ProfileMaterial> profileMaterial)
    {
        this._monolithDbContext.ProfileMaterials.RemoveRange(profileMaterial);
        await _monolithDbContext.SaveChangesAsync();
    }

    /// <inheritdoc />
    public IEnumerable<ProfileMaterial> ReadAll()
    {
        // Returns the DbSet itself. Nothing loads until enumeration, and LINQ a caller adds to
        // this IEnumerable runs in memory.
        return _monolithDbContext.ProfileMaterials;
    }

    /// <inheritdoc />
    public IEnumerable<ProfileMaterial> ReadByProfileGroupId(ScopedId profileGroupId)
    {
        // The first filter matches the group id, and the second, built from the ScopedId, narrows
        // by its scope. Enumerate before the context is disposed.
        return this._monolithDbContext.ProfileMaterials
            // ProfileId is the stored column behind the ProfileGroupId alias.
            .Where(a => a.ProfileId == profileGroupId.Id)
            .Where(profileGroupId.ToScopeEqualityExpression<ProfileMaterial>());
    }

    /// <inheritdoc />
    public IEnumerable<ProfileMaterial> ReadByPlasticId(ScopedId plasticId)
    {
        // Rows with no plastic are excluded before the id comparison.
        return this._monolithDbContext.ProfileMaterials
            .Where(a => a.PlasticId != null && a.PlasticId == plasticId.Id)
            .Where(plasticId.ToScopeEqualityExpression<ProfileMaterial>());
    }

    /// <inheritdoc />
    public IEnumerable<ProfileMaterial> ReadByCompositeId(ScopedId compositeId)
    {
        return this._monolithDbContext.ProfileMaterials
            .Where(a => a.CompositeId != null && a.CompositeId == compositeId.Id)
            .Where(compositeId.ToScopeEqualityExpression<ProfileMaterial>());
    }

    public async Task<IEnumerable<ProfileMaterial>> ReadByCompanyIdAsync(Guid companyId)
    {
        // Only company-level materials are returned, because rows with a project are filtered out.
        return await this._monolithDbContext.ProfileMaterials
            .Where(a => a.CompanyId == companyId)
            .Where(a => a.ProjectId == null)
            .ToListAsync();
    }

    public async Task<IEnumerable<ProfileMaterial>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId)
    {
        // Ids are compared by their string form on both sides.
        var companyIdStr = companyId.ToString();
        var userIdStr = userId.ToString();
        return await this._monolithDbContext.ProfileMaterials
            .Where(a => a.CompanyId.ToString() == companyIdStr)
            .Where(a => a.UserId.ToString() == userIdStr)
            .Where(a => a.ProjectId == null)
            .ToListAsync();
    }

    /// <inheritdoc />
    public async Task<ProfileMaterial?> ReadByIdAsync(ScopedId id)
    {
        // Returns null when nothing matches, and throws if more than one row matches.
        return await _monolithDbContext.ProfileMaterials.SingleOrDefaultAsync(id.ToEqualityExpression<ProfileMaterial>());
    }

    public static class PrivateNames
    {
        public static string _monolithDbContext => nameof(ProfileMaterialRepository._monolithDbContext);
    }
}

/*
 * Stores and queries profile groups through the monolith EF Core context. Each write changes the
 * tracked set and calls SaveChangesAsync at once, so every call saves on its own. Reads return
 * either groups with a null ProjectId (company-wide or user-scoped) or groups tied to a project.
 * All access goes through the virtual _monolithDbContext property.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Infrastructure.Data;
using Microsoft.EntityFrameworkCore;

namespace Aura.Monolith.Infrastructure.Repositories;

/// <summary>
/// Retrieves profile groups
/// </summary>
public class ProfileGroupRepository(
    MonolithDbContext monolithDbContext
) : IProfileGroupRepository
{
    /// <summary>
    /// Gets monolith database context
    /// </summary>
    protected virtual MonolithDbContext _monolithDbContext => monolithDbContext;

    /// <summary>
    /// Passes a null context, so instances built this way work only if a subclass overrides
    /// _monolithDbContext.
    /// </summary>
    protected ProfileGroupRepository() : this(null!)
    {
    }

    public async Task<ProfileGroup> CreateAsync(
        ScopedId targetId,
        string name,
        int printerType,
        bool isBelmetoApproved,
        ProfileGroupSourceType sourceType = ProfileGroupSourceType.Manual,
        Guid? sourceProjectId = null,
        Guid? originalApTemplateId = null)
    {
        // ScopedId deconstructs as id, company, project, user, the same order the ProfileGroup
        // constructor takes them.
        var (id, companyId, projectId, userId) = targetId;

        var profileGroup = new ProfileGroup(id, companyId, projectId, userId, name, printerType, isBelmetoApproved, sourceType, sourceProjectId, originalApTemplateId);

        await this._monolithDbContext.ProfileGroups.AddAsync(profileGroup);
        // The row is stored before the task completes, so the returned entity is already
        // persisted.
        await this._monolithDbContext.SaveChangesAsync();

        return profileGroup;
    }

    public async Task UpdateNameAsync(ProfileGroup profileGroup, string newName)
    {
        profileGroup.Name = newName;
        // Update marks the whole entity modified, so every column is written, not only Name.
        this._monolithDbContext.ProfileGroups.Update(profileGroup);
        await this._monolithDbContext.SaveChangesAsync();
    }

    public async Task UpdateSourceAsync(ProfileGroup profileGroup, ProfileGroupSourceType sourceType, Guid? sourceProjectId)
    {
        profileGroup.SourceType = sourceType;
        profileGroup.SourceProjectId = sourceProjectId;
        this._monolithDbContext.ProfileGroups.Update(profileGroup);
        await this._monolithDbContext.SaveChangesAsync();
    }

    public async Task DeleteAsync(ProfileGroup profileGroup)
    {
        this._monolithDbContext.ProfileGroups.Remove(profileGroup);
        await this._monolithDbContext.SaveChangesAsync();
    }

    public async Task<IEnumerable<ProfileGroup>> ReadByCompanyIdAsync(Guid companyId)
    {
        // The null ProjectId filter leaves out groups that belong to a project.
        return await this._monolithDbContext.ProfileGroups
            .Where(a => a.CompanyId == companyId)
            .Where(a => a.ProjectId == null)
            .ToListAsync();
    }

    public async Task<IEnumerable<ProfileGroup>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId)
    {
        // Both sides are compared in Guid string form, on the stored ids and on these locals.
        var companyIdStr = companyId.ToString();
        var userIdStr = userId.ToString();
        return await this._monolithDbContext.ProfileGroups
            .Where(a => a.CompanyId.ToString() == companyIdStr)
            .Where(a => a.UserId.ToString() == userIdStr)
            .Where(a => a.ProjectId == null)
            .ToListAsync();
    }

    /// <summary>
    /// Matches id, company and user exactly but requires a project, and returns a list rather than
    /// a single row.
    /// </summary>
    public async Task<IEnumerable<ProfileGroup>> ReadByIdAndProjectNotNullAsync(ScopedId id)
    {
        return await this._monolithDbContext.ProfileGroups
            .Where(a => a.Id == id.Id)
            .Where(a => a.CompanyId == id.CompanyId)
            .Where(a => a.UserId == id.UserId)
            .Where(a => a.ProjectId != null)
            .ToListAsync();
    }

    public async Task<IEnumerable<ProfileGroup>> ReadBySourceProjectIdAsync(Guid companyId, Guid userId, Guid sourceProjectId, ProfileGroupSourceType sourceType)
    {
        var companyIdStr = companyId.ToString();
        var userIdStr = userId.ToString();
        var sourceProjectIdStr = sourceProjectId.ToString();
        // Casting both sides to int compares the enum's numbers. SourceProjectId must have a value
        // before its string form is compared, so groups with no source project never match.
        return await this._monolithDbContext.ProfileGroups
            .Where(a => a.CompanyId.ToString() == companyIdStr)
            .Where(a => a.UserId.ToString() == userIdStr)
            .Where(a => a.ProjectId == null)
            .Where(a => (int)a.SourceType == (int)sourceType)
            .Where(a => a.SourceProjectId.HasValue && a.SourceProjectId.Value.ToString() == sourceProjectIdStr)
            .ToListAsync();
    }

    public async Task<ProfileGroup?> ReadByIdAsync(ScopedId id)
    {
        // SingleOrDefaultAsync returns null when nothing matches and throws if more than one row
        // matches the predicate.
        return await this._monolithDbContext.ProfileGroups.SingleOrDefaultAsync(id.ToEqualityExpression<ProfileGroup>());
    }

    public static class PrivateNames
    {
        public static string _monolithDbContext => nameof(ProfileGroupRepository._monolithDbContext);
    }
}

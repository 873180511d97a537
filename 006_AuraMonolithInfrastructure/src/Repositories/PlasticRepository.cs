using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Infrastructure.Data;
using Microsoft.EntityFrameworkCore;

namespace Aura.Monolith.Infrastructure.Repositories;

/// <summary>
/// Repository for managing Plastic entities.
/// </summary>
public class PlasticRepository : IPlasticRepository
{
    /// <summary>
    /// This is virtual so a subclass can supply the context. With the parameterless constructor it
    /// stays null unless overridden.
    /// </summary>
    protected virtual MonolithDbContext _monolithDbContext { get; }

    /// <summary>
    /// This is only reachable from subclasses. It assigns no context.
    /// </summary>
    protected PlasticRepository() { }

    /// <summary>
    /// Initializes a new instance of the <see cref="Repositories.PlasticRepository"/> class.
    /// </summary>
    /// <param name="monolithDbContext">The database context instance.</param>
    public PlasticRepository(MonolithDbContext monolithDbContext)
    {
        _monolithDbContext = monolithDbContext;
    }

    /// <summary>
    /// Creates a new plastic and saves it to the database.
    /// </summary>
    /// <param name="targetId">
    /// Scoped identifier representing the context in which the entity is being created.
    /// Includes company, user, project, and command IDs to ensure proper scope and traceability.
    /// </param>
    /// <param name="originalApTemplateId">
    /// The original AP template this plastic was created from, if applicable.
    /// </param>
    /// <returns>The newly created plastic.</returns>
    public async Task<Plastic> CreateAsync(ScopedId targetId, Guid? originalApTemplateId = null)
    {
        Plastic newPlastic = Plastic.Create(targetId);

        // A plastic created here always starts as External with no source project, whatever
        // Plastic.Create set.
        newPlastic.SourceType = Plastic.PlasticSourceType.External;
        newPlastic.SourceProjectId = null;
        newPlastic.OriginalApTemplateId = originalApTemplateId;

        await _monolithDbContext.Plastics.AddAsync(newPlastic);
        await _monolithDbContext.SaveChangesAsync();

        return newPlastic;
    }

    /// <summary>
    /// Duplicates an existing plastic.
    /// </summary>
    /// <param name="originId">
    /// Scoped identifier representing the context in which the original entity was read from.
    /// </param>
    /// <param name="targetId">
    /// Scoped identifier representing the context in which the entity is being duplicated to.
    /// Includes company, user, project, and command IDs to ensure proper scoping and association.
    /// </param>
    /// <param name="originalApTemplateId">
    /// The original AP template this plastic was created from, if applicable.
    /// </param>
    /// <returns>The duplicated plastic.</returns>
    public async Task<Plastic> DuplicateAsync(ScopedId originId, ScopedId targetId, Guid? originalApTemplateId = null)
    {
        // The origin is read by its full scope, so originId must match the stored company, user
        // and project.
        Plastic originalPlastic = await ReadByIdAsync(originId);
        // The third DeepCopy argument is null only when origin and target share both plastic Id
        // and CompanyId. Any change of id or company passes false.
        Plastic newPlastic = originalPlastic.DeepCopy(targetId, originId.Id == targetId.Id && originId.CompanyId == targetId.CompanyId ? null : false);

        // Every duplicate is marked External whatever the origin's source type. SourceProjectId is
        // left as DeepCopy produced it.
        newPlastic.SourceType = Plastic.PlasticSourceType.External;
        // The template link is chosen in this order: the explicit argument, then the origin's own
        // link, then the origin's Id if it is approved. For example, with no argument, an unlinked
        // approved origin with Id A gives a copy linked to A. An unlinked unapproved origin gives
        // null.
        newPlastic.OriginalApTemplateId = originalApTemplateId ?? originalPlastic.OriginalApTemplateId ?? (originalPlastic.IsBelmetoApproved ? originalPlastic.Id : null);

        // The name prefix depends only on the plastic Id. A copy into another company under the
        // same Id keeps the original name.
        if (originId.Id != targetId.Id)
        {
            newPlastic.Name = "Copy of " + originalPlastic.Name;
        }

        await _monolithDbContext.Plastics.AddAsync(newPlastic);
        await _monolithDbContext.SaveChangesAsync();

        return newPlastic;
    }

    /// <summary>
    /// Adds a new plastic to the database.
    /// </summary>
    /// <param name="plastic">The plastic to add.</param>
    /// <returns>The added plastic.</returns>
    public async Task<Plastic> AddAsync(Plastic plastic)
    {
        await _monolithDbContext.Plastics.AddAsync(plastic);
        await _monolithDbContext.SaveChangesAsync();

        return plastic;
    }

    /// <summary>
    /// Adds a collection of plastics to the database.
    /// </summary>
    /// <param name="plastics">The plastics to add.</param>
    public async Task AddAsync(IEnumerable<Plastic> plastics)
    {
        await _monolithDbContext.Plastics.AddRangeAsync(plastics);
        await _monolithDbContext.SaveChangesAsync();
    }

    /// <summary>
    /// Updates an existing plastic in the database while preserving its OriginalApTemplateId.
    /// </summary>
    /// <param name="plastic">The plastic to update.</param>
    /// <param name="changes">The changes to apply to the plastic.</param>
    public async Task ApplyChangesAsync(Plastic plastic, Plastic changes)
    {
        Guid? originalApTemplateId = plastic.OriginalApTemplateId;

        // SetValues copies every matching scalar property, including OriginalApTemplateId, so the
        // link is captured before and written back after.
        _monolithDbContext.Entry(plastic).CurrentValues.SetValues(changes);

        plastic.OriginalApTemplateId = originalApTemplateId;

        await _monolithDbContext.SaveChangesAsync();
    }

    /// <summary>
    /// Updates an existing plastic in the database while preserving its OriginalApTemplateId.
    /// </summary>
    /// <param name="plastic">The plastic to update.</param>
    public async Task UpdateAsync(Plastic plastic)
    {
        // The stored link overwrites whatever the caller set, so a template link cannot be changed
        // through UpdateAsync. If no row matches the plastic's scope, the link becomes null.
        plastic.OriginalApTemplateId = await ReadOriginalApTemplateIdAsync(plastic);

        _monolithDbContext.Plastics.Update(plastic);
        await _monolithDbContext.SaveChangesAsync();
    }

    /// <summary>
    /// Updates a collection of plastics in the database while preserving their OriginalApTemplateIds.
    /// </summary>
    /// <param name="plastics">The plastics to update.</param>
    public async Task UpdateAsync(IEnumerable<Plastic> plastics)
    {
        // The input is materialised once so the loop and UpdateRange work on the same instances.
        List<Plastic> plastiList = plastics.ToList();

        foreach (Plastic plastic in plastiList)
        {
            // This issues one query per plastic, one after another, before any entity is attached.
            // The values are read from the database as it stood before this batch.
            plastic.OriginalApTemplateId = await ReadOriginalApTemplateIdAsync(plastic);
        }

        _monolithDbContext.Plastics.UpdateRange(plastiList);
        await _monolithDbContext.SaveChangesAsync();
    }

    /// <summary>
    /// Deletes a plastic from the database.
    /// </summary>
    /// <param name="plastic">The plastic to delete.</param>
    public async Task DeleteAsync(Plastic plastic)
    {
        _monolithDbContext.Plastics.Remove(plastic);
        await _monolithDbContext.SaveChangesAsync();
    }

    /// <summary>
    /// Deletes a collection of plastics from the database.
    /// </summary>
    /// <param name="plastics">The plastics to delete.</param>
    public async Task DeleteAsync(IEnumerable<Plastic> plastics)
    {
        _monolithDbContext.Plastics.RemoveRange(plastics);
        await _monolithDbContext.SaveChangesAsync();
    }

    /// <summary>
    /// Reads plastics by company id.
    /// </summary>
    /// <param name="companyId">The company id of the plastics to read.</param>
    /// <returns>An array of plastics associated with the specified company.</returns>
    public async Task<IEnumerable<Plastic>> ReadByCompanyIdAsync(Guid companyId)
    {
        // Only company-level plastics are returned. Project-scoped rows, those with a ProjectId,
        // are excluded.
        return await _monolithDbContext.Plastics
            .Where(a => a.CompanyId == companyId)
            .Where(a => a.ProjectId == null)
            .ToListAsync();
    }

    /// <summary>
    /// Reads plastics by company and user id.
    /// </summary>
    /// <param name="companyId">The company id of the plastics to read.</param>
    /// <param name="userId">The user id of the plastics to read.</param>
    /// <returns>An array of plastics associated with the specified company.</returns>
    public async Task<IEnumerable<Plastic>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId)
    {
        // As above, only plastics outside a project are returned, narrowed to one user.
        return await _monolithDbContext.Plastics
            .Where(a => a.CompanyId == companyId)
            .Where(a => a.UserId == userId)
            .Where(a => a.ProjectId == null)
            .ToListAsync();
    }

    /// <summary>
    /// This is the counterpart of the reads above. It returns only project-scoped rows with this
    /// Id, company and user, ignoring the ScopedId's ProjectId.
    /// </summary>
    public async Task<IEnumerable<Plastic>> ReadByIdAndProjectNotNullAsync(ScopedId id)
    {
        return await _monolithDbContext.Plastics
            .Where(a => a.Id == id.Id)
            .Where(a => a.CompanyId == id.CompanyId)
            .Where(a => a.UserId == id.UserId)
            .Where(a => a.ProjectId != null)
            .ToListAsync();
    }

    /// <summary>
    /// Reads plastics by SourceProjectId and SourceType.
    /// </summary>
    /// <param name="companyId">The company identifier.</param>
    /// <param name="userId">The user identifier.</param>
    /// <param name="sourceProjectId">The source project id of the plastics to read.</param>
    /// <param name="sourceType">The source type of the plastics to read.</param>
    /// <returns>An array of plastics associated with the specified SourceProjectId and SourceType.</returns>
    public async Task<IEnumerable<Plastic>> ReadBySourceProjectIdAsync(Guid companyId, Guid userId, Guid sourceProjectId, Plastic.PlasticSourceType sourceType)
    {
        // The id is compared in its string form against the stored SourceProjectId. Rows with no
        // source project never match.
        string sourceProjectIdStr = sourceProjectId.ToString();

        return await _monolithDbContext.Plastics
            .Where(a => a.CompanyId == companyId)
            .Where(a => a.UserId == userId)
            .Where(a => (int)a.SourceType == (int)sourceType)
            .Where(a => a.SourceProjectId.HasValue && a.SourceProjectId.Value.ToString() == sourceProjectIdStr)
            .ToListAsync();
    }

    /// <summary>
    /// Applies SourceType and SourceProjectId to a plastic and updates it in the database.
    /// </summary>
    /// <param name="plastic">The plastic to update.</param>
    /// <param name="sourceType">The source type to set.</param>
    /// <param name="sourceProjectId">The source project id to set.</param>
    public async Task UpdateSourceAsync(Plastic plastic, Plastic.PlasticSourceType sourceType, Guid? sourceProjectId)
    {
        // These are set before UpdateAsync, which then restores the stored template link. The
        // source fields change, the link does not.
        plastic.SourceType = sourceType;
        plastic.SourceProjectId = sourceProjectId;

        await UpdateAsync(plastic);
    }

    /// <summary>
    /// Reads a single plastic by its id. For cloning purposes only. For update/delete operations use a method where IDs for project, user and company are specified and compared.
    /// </summary>
    /// <param name="id">The plastic id of the plastic to read.</param>
    /// <returns>The plastic with the specified id, or null if not found.</returns>
    public async Task<Plastic> ReadByIdAsync(ScopedId id)
    {
        // SingleOrDefaultAsync returns null when nothing matches and throws when more than one row
        // matches the scoped expression.
        return await _monolithDbContext.Plastics
            .SingleOrDefaultAsync(id.ToEqualityExpression<Plastic>());
    }

    /// <summary>
    /// This reads the persisted link without tracking. A second tracked instance of the same key is
    /// then never attached to the context before Update.
    /// </summary>
    private async Task<Guid?> ReadOriginalApTemplateIdAsync(Plastic plastic)
    {
        // The lookup scope is rebuilt from the plastic's own Id, CompanyId, UserId and ProjectId.
        // A plastic whose scope fields were changed in memory will not find its stored row.
        ScopedId id = new ScopedId(plastic.Id, plastic.CompanyId, plastic.UserId, plastic.ProjectId);

        return await _monolithDbContext.Plastics
            .AsNoTracking()
            .Where(id.ToEqualityExpression<Plastic>())
            .Select(a => a.OriginalApTemplateId)
            .SingleOrDefaultAsync();
    }

    /// <summary>
    /// The property's name is exposed as a string constant so code outside the class can refer to
    /// it by name.
    /// </summary>
    public static class PrivateNames
    {
        public static string _monolithDbContext => "_monolithDbContext";
    }
}

/*
 * Defines persistence for composites addressed through ScopedId values. A composite can be created
 * empty in a target scope, duplicated from an origin scope into a target scope, or added as a
 * ready entity. Both creation paths accept an optional originalApTemplateId that defaults to null.
 * Reads filter by company, by company plus user, or by source project. Source tracking is updated
 * separately through UpdateSourceAsync.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Repositories;

public interface ICompositeRepository
{
    Task<Composite> CreateAsync(ScopedId targetId, Guid? originalApTemplateId = default);
    Task<Composite> DuplicateAsync(ScopedId originId, ScopedId targetId, Guid? originalApTemplateId = default);
    Task<Composite> AddAsync(Composite composite);
    Task AddAsync(IEnumerable<Composite> composites);
    /// <summary>
    /// Takes the stored composite and a second composite holding the values to apply to it.
    /// </summary>
    Task ApplyChangesAsync(Composite composite, Composite changes);
    Task UpdateAsync(Composite composite);
    Task UpdateAsync(IEnumerable<Composite> composites);
    Task DeleteAsync(Composite composite);
    Task DeleteAsync(IEnumerable<Composite> composites);

    Task<IEnumerable<Composite>> ReadByCompanyIdAsync(Guid companyId);
    Task<IEnumerable<Composite>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId);
    /// <summary>
    /// Takes one more Guid than the company-and-user read, and its name limits results to
    /// composites with a project set.
    /// </summary>
    Task<IEnumerable<Composite>> ReadByCompanyAndUserIdAndProjectNotNullAsync(Guid companyId, Guid userId, Guid id);
    Task<IEnumerable<Composite>> ReadByIdAndProjectNotNullAsync(ScopedId id);
    Task<IEnumerable<Composite>> ReadBySourceProjectIdAsync(Guid companyId, Guid userId, Guid sourceProjectId, Composite.CompositeSourceType sourceType);
    Task UpdateSourceAsync(Composite composite, Composite.CompositeSourceType sourceType, Guid? sourceProjectId);
    Task<Composite> ReadByIdAsync(ScopedId id);
}

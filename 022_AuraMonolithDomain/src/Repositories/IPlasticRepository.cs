/*
 * Defines persistence for plastics addressed through ScopedId. The static import lets
 * PlasticSourceType, nested in Plastic, be named without qualification. Creation and duplication
 * take an optional originalApTemplateId that defaults to null. Changes can be applied from a
 * second Plastic instance or written in single and bulk updates.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;
using static Aura.Monolith.Domain.Entities.Plastic;

namespace Aura.Monolith.Domain.Repositories;

public interface IPlasticRepository
{
    Task<Plastic> CreateAsync(ScopedId targetId, Guid? originalApTemplateId = default);
    Task<Plastic> DuplicateAsync(ScopedId originId, ScopedId targetId, Guid? originalApTemplateId = default);
    Task<Plastic> AddAsync(Plastic plastic);
    Task AddAsync(IEnumerable<Plastic> plastics);
    Task ApplyChangesAsync(Plastic plastic, Plastic changes);
    Task UpdateAsync(Plastic plastic);
    Task UpdateAsync(IEnumerable<Plastic> plastics);
    Task DeleteAsync(Plastic plastic);
    Task DeleteAsync(IEnumerable<Plastic> plastics);

    Task<IEnumerable<Plastic>> ReadByCompanyIdAsync(Guid companyId);
    Task<IEnumerable<Plastic>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId);
    /// <summary>
    /// Returns a collection even though it is given a single ScopedId.
    /// </summary>
    Task<IEnumerable<Plastic>> ReadByIdAndProjectNotNullAsync(ScopedId id);
    Task<IEnumerable<Plastic>> ReadBySourceProjectIdAsync(Guid companyId, Guid userId, Guid sourceProjectId, PlasticSourceType sourceType);
    /// <summary>
    /// Records how the plastic was sourced; the project id is nullable, so a source may carry no
    /// project.
    /// </summary>
    Task UpdateSourceAsync(Plastic plastic, PlasticSourceType sourceType, Guid? sourceProjectId);
    Task<Plastic> ReadByIdAsync(ScopedId id);
}

/*
 * Defines persistence for profiles addressed through ScopedId. Creation and duplication take no
 * template id, unlike the plastic and composite contracts. Most asynchronous reads take an isDeep
 * flag that defaults to false.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Repositories;

public interface IProfileRepository
{
    Task<Profile> CreateAsync(ScopedId targetId);
    Task<Profile> DuplicateAsync(ScopedId originId, ScopedId targetId);
    Task<Profile> AddAsync(Profile profile);
    Task AddAsync(IEnumerable<Profile> profiles);
    Task ApplyChangesAsync(Profile profile, Profile changes);
    Task UpdateAsync(Profile profile);
    Task UpdateAsync(IEnumerable<Profile> profiles);
    Task DeleteAsync(Profile profile);
    Task DeleteAsync(IEnumerable<Profile> profiles);

    /// <summary>
    /// Takes the group as a plain Guid, while the synchronous overload below takes a ScopedId.
    /// </summary>
    Task<IEnumerable<Profile>> ReadByProfileGroupIdAsync(Guid profileGroupId, bool isDeep = false);
    Task<IEnumerable<Profile>> ReadByCompanyIdAsync(Guid companyId, bool isDeep = false);
    Task<IEnumerable<Profile>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId, bool isDeep = false);
    Task<Profile> ReadByIdAsync(ScopedId id, bool isDeep = false);
    IEnumerable<Profile> ReadByProfileGroupId(ScopedId id);
    /// <summary>
    /// Takes one ScopedId, the same as ReadByIdAsync, but its name says it matches on both the
    /// profile id and the group id.
    /// </summary>
    Task<Profile> ReadByIdAndGroupIdAsync(ScopedId id, bool isDeep = false);
}

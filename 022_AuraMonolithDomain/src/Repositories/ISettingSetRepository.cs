/*
 * Defines persistence for setting sets from the Entitites namespace. Creation takes a complete
 * SettingSet rather than a target ScopedId. The lookup by printer is synchronous, while the
 * lookups by id and project are asynchronous.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entitites;

namespace Aura.Monolith.Domain.Repositories;

public interface ISettingSetRepository
{
    Task<SettingSet> CreateAsync(SettingSet set);
    Task ApplyChangesAsync(SettingSet set, SettingSet changes);
    Task UpdateAsync(SettingSet set);
    Task UpdateAsync(IEnumerable<SettingSet> sets);
    Task DeleteAsync(SettingSet set);
    Task DeleteAsync(IEnumerable<SettingSet> sets);
    IEnumerable<SettingSet> ReadByPrinterId(ScopedId printerId);
    Task<IEnumerable<SettingSet>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId);
    Task<SettingSet> ReadByIdAsync(ScopedId id);
    /// <summary>
    /// Returns a single set for a project rather than a collection.
    /// </summary>
    Task<SettingSet> ReadByProjectIdAsync(Guid projectId);
}

/*
 * Defines persistence for profile groups. There is no general update here: only the name and the
 * source can be changed after creation. Groups are read by company, by company plus user, by
 * source project, or by ScopedId.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Repositories;

public interface IProfileGroupRepository
{
    /// <summary>
    /// Only the target, name, printer type and approval flag are required. The source type defaults
    /// to ManualCreate, and both sourceProjectId and originalApTemplateId default to null.
    /// </summary>
    Task<ProfileGroup> CreateAsync(ScopedId targetId, string name, int printerType, bool isBelmetoApproved, ProfileGroupSourceType sourceType = ProfileGroupSourceType.ManualCreate, Guid? sourceProjectId = default, Guid? originalApTemplateId = default);

    Task UpdateNameAsync(ProfileGroup profileGroup, string newName);
    Task UpdateSourceAsync(ProfileGroup profileGroup, ProfileGroupSourceType sourceType, Guid? sourceProjectId);

    Task DeleteAsync(ProfileGroup profileGroup);

    Task<IEnumerable<ProfileGroup>> ReadByCompanyIdAsync(Guid companyId);
    Task<IEnumerable<ProfileGroup>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId);
    Task<IEnumerable<ProfileGroup>> ReadByIdAndProjectNotNullAsync(ScopedId id);
    Task<IEnumerable<ProfileGroup>> ReadBySourceProjectIdAsync(Guid companyId, Guid userId, Guid sourceProjectId, ProfileGroupSourceType sourceType);
    Task<ProfileGroup> ReadByIdAsync(ScopedId id);
}

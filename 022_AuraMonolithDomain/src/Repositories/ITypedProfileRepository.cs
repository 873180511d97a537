/*
 * Declares reads, bulk inserts and a group delete for three typed profile kinds, Speedy,
 * ReinForced and Fortified, with a parallel method for each kind. Reads filter either by profile
 * group id or by company and user id. Each read also takes an optional isDeep flag that defaults
 * to false.
 */
using Aura.API.Contract;
using Aura.Models.Entities.TypedProfiles;

namespace Aura.Monolith.Domain.Repositories;

public interface ITypedProfileRepository
{
    Task<IEnumerable<SpeedyProfileEntity>> ReadSpeedyByProfileGroupIdAsync(Guid profileGroupId, bool isDeep = false);
    Task<IEnumerable<ReinForcedProfileEntity>> ReadReinForcedByProfileGroupIdAsync(Guid profileGroupId, bool isDeep = false);
    Task<IEnumerable<FortifiedProfileEntity>> ReadFortifiedByProfileGroupIdAsync(Guid profileGroupId, bool isDeep = false);

    Task<IEnumerable<SpeedyProfileEntity>> ReadSpeedyByCompanyAndUserIdAsync(Guid companyId, Guid userId, bool isDeep = false);
    Task<IEnumerable<ReinForcedProfileEntity>> ReadReinForcedByCompanyAndUserIdAsync(Guid companyId, Guid userId, bool isDeep = false);
    Task<IEnumerable<FortifiedProfileEntity>> ReadFortifiedByCompanyAndUserIdAsync(Guid companyId, Guid userId, bool isDeep = false);

    Task AddSpeedyAsync(IEnumerable<SpeedyProfileEntity> profiles);
    Task AddReinForcedAsync(IEnumerable<ReinForcedProfileEntity> profiles);
    Task AddFortifiedAsync(IEnumerable<FortifiedProfileEntity> profiles);

    /// <summary>
    /// Deletion is keyed by a ScopedId rather than the plain Guid the reads take. It has no
    /// per-kind variant.
    /// </summary>
    Task DeleteByProfileGroupIdAsync(ScopedId profileGroupId);
}

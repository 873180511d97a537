using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Repositories;

/// <summary>
/// Storage contract for live per-user statistics.
/// </summary>
public interface IUserStatRepository
{
    Task<RequestResult<UserStat>> CreateAsync(UserStatData data);
    Task<RequestResult<IEnumerable<UserStat>>> CreateManyAsync(IEnumerable<UserStatData> datas);

    Task<RequestResult<UserStat>> UpdateAsync(UserStat stat);
    Task<RequestResult<IEnumerable<UserStat>>> UpdateAsync(IEnumerable<UserStat> stats);

    Task<RequestResult<UserStat>> DeleteAsync(UserStat stat);

    Task<RequestResult<UserStat>> ReadAsync(Guid id);
    Task<RequestResult<UserStat>> ReadByUserIdAsync(Guid userId);

    Task<RequestResult<IEnumerable<UserStat>>> ReadByUserIdsAsync(IEnumerable<Guid> ids);

    /// <summary>
    /// Prend en paramètre un groupe de compagnie.
    /// Retourne autant de groupe d'user stats que le nombre de compagnie en paramètre.
    /// </summary>
    Task<RequestResult<IEnumerable<(IEnumerable<UserStat> userStats, Guid companyId)>>> ReadByCompanyIdsAsync(
        IEnumerable<Guid> companyIds);

    /// <summary>
    /// The single-company form returns a flat sequence rather than a company-tagged group.
    /// </summary>
    Task<RequestResult<IEnumerable<UserStat>>> ReadByCompanyIdAsync(Guid companyId);
    Task<RequestResult<IEnumerable<Guid>>> ReadAllUserIdsAsync();
}

/*
 * Declares storage for archived user statistics: single and batch creation plus reads by id, user
 * id or lists of either, each returned in RequestResult.
 */
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Repositories;

public interface IUserStatArchieveRepository
{
    Task<RequestResult<UserStatArchieve>> CreateAsync(UserStatArchieveData data);
    Task<RequestResult<IEnumerable<UserStatArchieve>>> CreateManyAsync(IEnumerable<UserStatArchieveData> datas);

    Task<RequestResult<UserStatArchieve>> ReadByUserIdAsync(Guid userId);
    Task<RequestResult<IEnumerable<UserStatArchieve>>> ReadByUserIdsAsync(IEnumerable<Guid> ids);

    Task<RequestResult<UserStatArchieve>> ReadAsync(Guid id);
    Task<RequestResult<IEnumerable<UserStatArchieve>>> ReadByIdsAsync(IEnumerable<Guid> ids);

    /// <summary>
    /// Each returned element pairs a group of archived user stats with the company id it belongs
    /// to.
    /// </summary>
    Task<RequestResult<IEnumerable<(IEnumerable<UserStatArchieve> userStats, Guid companyId)>>> ReadByCompanyIdsAsync(
        IEnumerable<Guid> companyIds);
}

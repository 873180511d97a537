/*
 * Declares storage for user unknown statistics with single and batch create and update, delete,
 * and reads by id, id list or company.
 */
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Repositories;

public interface IUserUnknownStatRepository
{
    Task<RequestResult<UserUnknownStat>> CreateAsync(UserUnknownStatData data);
    Task<RequestResult<IEnumerable<UserUnknownStat>>> CreateManyAsync(IEnumerable<UserUnknownStatData> datas);

    Task<RequestResult<UserUnknownStat>> UpdateAsync(UserUnknownStat stat);
    Task<RequestResult<IEnumerable<UserUnknownStat>>> UpdateAsync(IEnumerable<UserUnknownStat> stats);

    Task<RequestResult<UserUnknownStat>> DeleteAsync(UserUnknownStat stat);

    Task<RequestResult<UserUnknownStat>> ReadAsync(Guid id);
    Task<RequestResult<IEnumerable<UserUnknownStat>>> ReadByIdsAsync(IEnumerable<Guid> ids);
    /// <summary>
    /// This read returns a single stat per company, and ReadByCompanyIdsAsync returns a flat list
    /// rather than company-keyed groups.
    /// </summary>
    Task<RequestResult<UserUnknownStat>> ReadByCompanyIdAsync(Guid companyId);

    Task<RequestResult<IEnumerable<UserUnknownStat>>> ReadByCompanyIdsAsync(
        IEnumerable<Guid> companyIds);
}

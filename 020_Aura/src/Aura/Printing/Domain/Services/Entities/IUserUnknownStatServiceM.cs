/*
 * Declares the contract for a company's unknown-user statistic. Creation and deletion are keyed by
 * company id, and the statistic can absorb a user's stat or a job's data.
 */
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Services.Entities;

public interface IUserUnknownStatServiceM
{
    Task<RequestResult<UserUnknownStat>> CreateAsync(Guid companyId);
    Task<RequestResult> CreateManyAsync(IEnumerable<Guid> companyIds);

    /// <summary>
    /// Takes only the source UserStat. Unlike the user variant, there is no target argument.
    /// </summary>
    Task<RequestResult<UserUnknownStat>> UpdateAddFromAnotherAsync(UserStat from);
    Task<RequestResult<UserUnknownStat>> UpdateAddJobDataAsync(
        Guid companyId,
        int? jobDurationS,
        double? plasticConsumedGr,
        double? compositeConsumedM);
    Task<RequestResult> UpdateToDataAsync(IEnumerable<UpdateToDataUserUnknownStat> datas);
    Task<RequestResult<UserUnknownStat>> UpdateAsync(UserUnknownStat stat);
    Task<RequestResult> UpdateAsync(IEnumerable<UserUnknownStat> stats);
    Task<RequestResult<UserUnknownStat>> DeleteAsync(Guid companyId);
}

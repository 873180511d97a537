/*
 * Declares the contract for per-user statistics inside a company. It covers creation; merging one
 * user's stat into another; adjusting the source count; adding job data; overwriting from data;
 * persistence; and deletion.
 */
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Services.Entities;

public interface IUserStatServiceM
{
    Task<RequestResult<UserStat>> CreateAsync(Guid userId, Guid companyId);
    Task<RequestResult> CreateManyAsync(IEnumerable<(Guid userId, Guid companyId)> datas);

    Task<RequestResult<UserStat>> UpdateAddFromAnotherAsync(UserStat from, UserStat to);
    /// <summary>
    /// The delta is a signed int, so the count can be moved up or down.
    /// </summary>
    Task<RequestResult<UserStat>> UpdateSourcesCountAsync(Guid userId, int delta);
    Task<RequestResult<UserStat>> UpdateAddJobDataAsync(
        Guid userId,
        int? jobDurationS,
        double? plasticConsumedGr,
        double? compositeConsumedM);
    Task<RequestResult> UpdateToData(IEnumerable<UpdateToDataUserStat> datas);
    Task<RequestResult<UserStat>> UpdateAsync(UserStat userStat);
    Task<RequestResult> UpdateAsync(IEnumerable<UserStat> stats);
    Task<RequestResult<UserStat>> DeleteAsync(Guid id);
}

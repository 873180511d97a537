using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

/// <summary>
/// <inheritdoc cref="IUserStatMapper"/>
/// </summary>
public class UserStatMapper : IUserStatMapper
{
    /// <summary>
    /// <inheritdoc cref="IUserStatMapper.Map"/>
    /// </summary>
    public ResponseUserStat Map(UserStat userStat) =>
        new(userStat.Id, userStat.UserId, userStat.JobCountWeek, userStat.JobCountMonth, userStat.JobCountYear, userStat.JobCountWhole, userStat.SourceCount,
            userStat.PrintTimeWeekS, userStat.PrintTimeMonthS, userStat.PrintTimeYearS, userStat.PrintTimeWholeS, userStat.PlasticConsumedGr, userStat.CompositeConsumedM);
}

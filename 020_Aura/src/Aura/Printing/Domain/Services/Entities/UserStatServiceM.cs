/*
 * Manages per-user print statistics and keeps the owning company's aggregates in step with them.
 * Job and source-count changes read the user's stat as a RequestResult, adjust it, pass the same
 * delta to the company stat service, then save through UpdateAsync. UpdateAsync raises the hub
 * update event only when the save succeeds with a payload. Creation starts every counter at zero
 * and raises the company's user count; deletion archives a copy of the removed stat and lowers
 * that count again. Failed or empty repository results are returned to the caller unchanged and
 * stop the remaining steps.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Hub;
using Aura.Printing.Domain.Repositories;
using Aura.Util;

namespace Aura.Printing.Domain.Services.Entities;

public record UpdateToDataUserStat(Guid UserId, Guid CompanyId, JobArchieveStatDataForUser StatData, int? SourceCount);

public class UserStatServiceM: IUserStatServiceM
{
    private readonly IUserStatRepository _userStatRepository;
    private readonly IUserStatArchieveRepository _userStatArchieveRepository;
    private readonly ICompanyStatServiceM _companyStatService;
    private readonly IPrintingHubService _hubService;

    /// <summary>
    /// These are the initial values for every counter of a new stat; all are zero.
    /// </summary>
    private const int JOB_COUNT_WEEK_NO = 0;
    private const int JOB_COUNT_MONTH_NO = 0;
    private const int JOB_COUNT_YEAR_NO = 0;
    private const int JOB_COUNT_WHOLE_NO = 0;
    private const int SOURCE_COUNT_NO = 0;
    private const int PRINT_TIME_WEEK_NO = 0;
    private const int PRINT_TIME_MONTH_NO = 0;
    private const int PRINT_TIME_YEAR_NO = 0;
    private const int PRINT_TIME_WHOLE_NO = 0;
    private const int PLASTIC_CONSUMED_NO = 0;
    private const int COMPOSITE_CONSUMED_NO = 0;

    /// <summary>
    /// These deltas are applied to the company's user count when a single stat is created or
    /// deleted.
    /// </summary>
    private const int ADD_ONE = 1;
    private const int DEL_ONE = -1;

    public UserStatServiceM(
        IUserStatRepository userStatRepository, 
        IUserStatArchieveRepository userStatArchieveRepository, 
        ICompanyStatServiceM companyStatService, 
        IPrintingHubService hubService)
    {
        _userStatRepository = userStatRepository;
        _userStatArchieveRepository = userStatArchieveRepository;
        _companyStatService = companyStatService;
        _hubService = hubService;
    }

    #region CRUD
    public async Task<RequestResult<UserStat>> CreateAsync(Guid userId, Guid companyId)
    {
        var data = new UserStatData(userId, companyId
            , JOB_COUNT_WEEK_NO
            , JOB_COUNT_MONTH_NO, JOB_COUNT_YEAR_NO
            , JOB_COUNT_WHOLE_NO, SOURCE_COUNT_NO
            , PRINT_TIME_WEEK_NO, PRINT_TIME_MONTH_NO
            , PRINT_TIME_YEAR_NO, PRINT_TIME_WHOLE_NO
            , PLASTIC_CONSUMED_NO, COMPOSITE_CONSUMED_NO);
        var res = await _userStatRepository.CreateAsync(data);
        // On failure or an empty payload nothing else happens: the company's user count is not
        // raised and no hub event is sent.
        if (!res.IsOk() || res.Payload == null)
        {
            return res;
        }

        await _companyStatService.UpdateUsersCountAsync(companyId, ADD_ONE);
        _hubService.OnUserStatCreate(res.Payload, companyId);
        return res;
    }

    public virtual async Task<RequestResult> CreateManyAsync(IEnumerable<(Guid userId, Guid companyId)> datas)
    {
        var datasList = datas.ToList();
        
        var datasToCreate = datasList.Select(
            d => new UserStatData(d.userId, d.companyId
                , JOB_COUNT_WEEK_NO
                , JOB_COUNT_MONTH_NO, JOB_COUNT_YEAR_NO
                , JOB_COUNT_WHOLE_NO, SOURCE_COUNT_NO
                , PRINT_TIME_WEEK_NO, PRINT_TIME_MONTH_NO
                , PRINT_TIME_YEAR_NO, PRINT_TIME_WHOLE_NO
                , PLASTIC_CONSUMED_NO, COMPOSITE_CONSUMED_NO))
            .ToList();
        var resCreate = await _userStatRepository.CreateManyAsync(datasToCreate);
        if (!resCreate.IsOk() || resCreate.Payload == null)
        {
            return resCreate;
        }

        // Each company's user count grows by the number of input pairs for it; e.g.
        // (u1,c1),(u2,c1),(u3,c2) adds 2 to c1 and 1 to c2. These counts come from the input list,
        // not from the stats returned.
        var companyGroups = datasList.GroupBy(d => d.companyId);
        foreach (var companyGroup in companyGroups)
        {
            await _companyStatService.UpdateUsersCountAsync(companyGroup.Key, companyGroup.Count());
        }
        
        foreach (var userStat in resCreate.Payload)
        {
            // The company id is looked up again by user id in the input list; Single throws if
            // that user id was supplied more than once.
            var companyId = datasList.Single(d => d.userId.Equals(userStat.UserId)).companyId;
            _hubService.OnUserStatUpdate(userStat, companyId);
        }
        return resCreate;
    }

    public virtual async Task<RequestResult<UserStat>> UpdateSourcesCountAsync(Guid userId, int delta)
    {
        var data = await _userStatRepository.ReadByUserIdAsync(userId);
        if (!data.IsOk() || data.Payload == null)
        {
            return data;
        }

        // delta may be negative to remove sources. The company total is changed by the same delta
        // before the user stat is saved.
        data.Payload.SourceCount += delta;
        await _companyStatService.UpdateSourcesCountAsync(data.Payload.CompanyId, delta);
        return await UpdateAsync(data.Payload);
    }

    public virtual async Task<RequestResult<UserStat>> UpdateAddJobDataAsync(Guid userId, int? jobDurationS, double? plasticConsumedGr, double? compositeConsumedM)
    {
        var userStat = await _userStatRepository.ReadByUserIdAsync(userId);
        if (!userStat.IsOk() || userStat.Payload == null)
        {
            return userStat;
        }

        // Each job counts once in all four windows: week, month, year and whole.
        userStat.Payload.JobCountWeek++;
        userStat.Payload.JobCountMonth++;
        userStat.Payload.JobCountYear++;
        userStat.Payload.JobCountWhole++;

        // A null argument leaves its totals untouched; e.g. jobDurationS 120 adds 120 to each of
        // the four print-time totals, while a null plastic weight keeps PlasticConsumedGr as it
        // was.
        if (jobDurationS.HasValue)
        {
            userStat.Payload.PrintTimeWeekS += jobDurationS.Value;
            userStat.Payload.PrintTimeMonthS += jobDurationS.Value;
            userStat.Payload.PrintTimeYearS += jobDurationS.Value;
            userStat.Payload.PrintTimeWholeS += jobDurationS.Value;
        }
        if (plasticConsumedGr.HasValue) userStat.Payload.PlasticConsumedGr += plasticConsumedGr.Value;
        if (compositeConsumedM.HasValue) userStat.Payload.CompositeConsumedM += compositeConsumedM.Value;

        // The company stat receives the same nullable values before the user stat is saved.
        await _companyStatService.UpdateAddJobDataAsync(userStat.Payload.CompanyId, jobDurationS, plasticConsumedGr, compositeConsumedM);
        return await UpdateAsync(userStat.Payload);
    }

    public virtual async Task<RequestResult<UserStat>> UpdateAddFromAnotherAsync(UserStat from, UserStat to)
    {
        // Only SourceCount is merged. The sum is applied to to before the company check, so when
        // the companies differ, the exception leaves to changed in memory but not saved.
        to.SourceCount += from.SourceCount;
        if (to.CompanyId != from.CompanyId)
        {
            throw new Exception("Нужно удалить статистику по компании из старой компании и добавить к новой");
        }
        return await UpdateAsync(to);
    }

    public virtual async Task<RequestResult<UserStat>> UpdateAsync(UserStat userStat)
    {
        var res = await _userStatRepository.UpdateAsync(userStat);
        if (!res.IsOk() || res.Payload == null)
        {
            return res;
        }
        // The event uses the company id from the saved stat returned by the repository.
        _hubService.OnUserStatUpdate(res.Payload, res.Payload.CompanyId);
        return res;
    }

    public virtual async Task<RequestResult> UpdateAsync(IEnumerable<UserStat> stats)
    {
        // The input is materialised once so the repository call and the hub loop work on the same
        // objects; the events carry these input objects, not the result payload.
        var userStats = stats.ToList();
        var res = await _userStatRepository.UpdateAsync(userStats);
        if(!res.IsOk() || res.Payload == null)
        {
            return res;
        }
        
        foreach (var userStat in userStats)
        {
            _hubService.OnUserStatUpdate(userStat, userStat.CompanyId);    
        }
        return res;
    }

    /// <summary>
    /// Указанные в параметрах данные заменяют данные в БД
    /// </summary>
    public virtual async Task<RequestResult> UpdateToData(IEnumerable<UpdateToDataUserStat> datas)
    {
        var datasList = datas.ToList();
        var userIds = datasList.Select(a => a.UserId).Distinct().ToList();
        var inRepoStats = await _userStatRepository.ReadByUserIdsAsync(userIds);
        if (!inRepoStats.IsOk() || inRepoStats.Payload == null)
        {
            return inRepoStats;
        }
        // Only users with a stored stat are updated; input entries for users without one are
        // ignored.
        foreach (var stat in inRepoStats.Payload)
        {
            // Single throws if a user id appears more than once in the input.
            var (_, _, statData, sourceCount) = datasList.Single(a => a.UserId.Equals(stat.UserId));
            // A null StatData resets the job and print-time counters to zero, and a null
            // SourceCount resets sources to zero; plastic and composite totals are kept.
            stat.JobCountWeek = statData?.JobCountWeek ?? 0;
            stat.JobCountMonth = statData?.JobCountMonth ?? 0;
            stat.JobCountYear = statData?.JobCountYear ?? 0;
            stat.JobCountWhole = statData?.JobCountWhole ?? 0;
            stat.PrintTimeWeekS = statData?.PrintTimeWeekS ?? 0;
            stat.PrintTimeMonthS = statData?.PrintTimeMonthS ?? 0;
            stat.PrintTimeYearS = statData?.PrintTimeYearS ?? 0;
            stat.PrintTimeWholeS = statData?.PrintTimeWholeS ?? 0;
            stat.SourceCount = sourceCount ?? 0;
        }

        // A failed batch result is returned; otherwise the caller gets the read result with the
        // updated stats.
        var resUpdate = await UpdateAsync(inRepoStats.Payload);
        if (!resUpdate.IsOk())
        {
            return resUpdate;
        }
        
        return inRepoStats;
    }

    public async Task<RequestResult<UserStat>> DeleteAsync(Guid id)
    {
        var userStat = await _userStatRepository.ReadAsync(id);
        if (!userStat.IsOk() || userStat.Payload == null)
        {
            return userStat;
        }

        // The stat is read first so the archive copy and the company id are still available after
        // the row is removed.
        var res = await _userStatRepository.DeleteAsync(userStat.Payload);
        if (!res.IsOk() || res.Payload == null)
        {
            return res;
        }
        var archieveData = new UserStatArchieveData(userStat.Payload);
        // The users count drops by one and the hub event is sent after this archive write, whose
        // result is not inspected.
        await _userStatArchieveRepository.CreateAsync(archieveData);

        await _companyStatService.UpdateUsersCountAsync(userStat.Payload.CompanyId, DEL_ONE);
        // The event carries the delete result's payload but the company id of the stat as it was
        // read before deletion.
        _hubService.OnUserStatDelete(res.Payload, userStat.Payload!.CompanyId);
        return res;
    }
    #endregion CRUD
}

/*
 * Keeps per-company statistics for jobs with no known user, and every read and write goes through
 * the injected repository. New records start with every counter at zero. Each update reads the
 * company's record, changes its counters in memory and passes the record to UpdateAsync to be
 * saved. A failed read, or one with no payload, is returned as is and nothing is written. Bulk
 * overwrites read all named companies in one call and save them in one batch update.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Util;

namespace Aura.Printing.Domain.Services.Entities;

public class UserUnknownStatServiceM : IUserUnknownStatServiceM
{
    private readonly IUserUnknownStatRepository _userUnknownStatRepository;

    /// <summary>
    /// These are the starting values for a new record, so every period counter and material total
    /// begins at zero.
    /// </summary>
    private const int JOB_COUNT_WEEK_NO = 0;
    private const int JOB_COUNT_MONTH_NO = 0;
    private const int JOB_COUNT_YEAR_NO = 0;
    private const int JOB_COUNT_WHOLE_NO = 0;
    private const int PRINT_TIME_WEEK_NO = 0;
    private const int PRINT_TIME_MONTH_NO = 0;
    private const int PRINT_TIME_YEAR_NO = 0;
    private const int PRINT_TIME_WHOLE_NO = 0;
    private const int PLASTIC_CONSUMED_NO = 0;
    private const int COMPOSITE_CONSUMED_NO = 0;

    public UserUnknownStatServiceM(IUserUnknownStatRepository userUnknownStatRepository)
    {
        _userUnknownStatRepository = userUnknownStatRepository;
    }

    /// <summary>
    /// Builds one all-zero record for the company and returns whatever the repository's create call
    /// returns.
    /// </summary>
    public async Task<RequestResult<UserUnknownStat>> CreateAsync(Guid companyId)
    {
        var data = new UserUnknownStatData(companyId, JOB_COUNT_WEEK_NO, JOB_COUNT_MONTH_NO, JOB_COUNT_YEAR_NO, JOB_COUNT_WHOLE_NO,
            PRINT_TIME_WEEK_NO, PRINT_TIME_MONTH_NO, PRINT_TIME_YEAR_NO, PRINT_TIME_WHOLE_NO,
            PLASTIC_CONSUMED_NO, COMPOSITE_CONSUMED_NO);
        return await _userUnknownStatRepository.CreateAsync(data);
    }

    /// <summary>
    /// Builds one all-zero record per company id and creates them all in one repository call; an
    /// empty input passes an empty list.
    /// </summary>
    public virtual async Task<RequestResult> CreateManyAsync(IEnumerable<Guid> companyIds)
    {
        var datas = companyIds.ToList().Select(a =>
            new UserUnknownStatData(a, JOB_COUNT_WEEK_NO, JOB_COUNT_MONTH_NO, JOB_COUNT_YEAR_NO, JOB_COUNT_WHOLE_NO,
                PRINT_TIME_WEEK_NO, PRINT_TIME_MONTH_NO, PRINT_TIME_YEAR_NO, PRINT_TIME_WHOLE_NO,
                PLASTIC_CONSUMED_NO, COMPOSITE_CONSUMED_NO)).ToList();
        return await _userUnknownStatRepository.CreateManyAsync(datas);

    }

    /// <summary>
    /// Only the whole-period totals are added here: job count, print seconds, plastic and
    /// composite. The week, month and year counters are left as they are.
    /// </summary>
    public virtual async Task<RequestResult<UserUnknownStat>> UpdateAddFromAnotherAsync(UserStat from)
    {
        var readUserUnknownStatResult = await _userUnknownStatRepository.ReadByCompanyIdAsync(from.CompanyId);
        if (!readUserUnknownStatResult.IsOk() || readUserUnknownStatResult.Payload == null)
            return readUserUnknownStatResult;
        readUserUnknownStatResult.Payload.JobCountWhole += from.JobCountWhole;
        readUserUnknownStatResult.Payload.PrintTimeWholeS += from.PrintTimeWholeS;
        readUserUnknownStatResult.Payload.PlasticConsumedGr += from.PlasticConsumedGr;
        readUserUnknownStatResult.Payload.CompositeConsumedM += from.CompositeConsumedM;
        return await UpdateAsync(readUserUnknownStatResult.Payload);
    }
    /// <summary>
    /// A job always adds one to all four job counts. A null duration or material leaves that field
    /// unchanged. For example, a 120 s job with null plastic adds 120 to each of the four
    /// print-time fields and leaves plastic as it was.
    /// </summary>
    public virtual async Task<RequestResult<UserUnknownStat>> UpdateAddJobDataAsync(Guid companyId, int? jobDurationS, double? plasticConsumedGr, double? compositeConsumedM)
    {
        var readUserUnknownStatResult = await _userUnknownStatRepository.ReadByCompanyIdAsync(companyId);
        if (!readUserUnknownStatResult.IsOk() || readUserUnknownStatResult.Payload == null)
            return readUserUnknownStatResult;
        readUserUnknownStatResult.Payload.JobCountWeek++;
        readUserUnknownStatResult.Payload.JobCountMonth++;
        readUserUnknownStatResult.Payload.JobCountYear++;
        readUserUnknownStatResult.Payload.JobCountWhole++;
        if (jobDurationS != null)
        {
            readUserUnknownStatResult.Payload.PrintTimeWeekS += jobDurationS.Value;
            readUserUnknownStatResult.Payload.PrintTimeMonthS += jobDurationS.Value;
            readUserUnknownStatResult.Payload.PrintTimeYearS += jobDurationS.Value;
            readUserUnknownStatResult.Payload.PrintTimeWholeS += jobDurationS.Value;
        }
        if(plasticConsumedGr != null)
            readUserUnknownStatResult.Payload.PlasticConsumedGr += plasticConsumedGr.Value;
        if (compositeConsumedM != null)
            readUserUnknownStatResult.Payload.CompositeConsumedM += compositeConsumedM.Value;
        return await UpdateAsync(readUserUnknownStatResult.Payload);
    }

    /// <summary>
    /// Overwrites the period job counts and print times with the given values. Plastic and
    /// composite are not touched.
    /// </summary>
    public virtual async Task<RequestResult> UpdateToDataAsync(IEnumerable<UpdateToDataUserUnknownStat> datas)
    {
        var datasList = datas.ToList();
        // Ids are made distinct so each company is read once. Companies the repository does not
        // return are skipped.
        var companyIds = datasList.Select(a => a.CompanyId).Distinct().ToList();
        var readResult = await _userUnknownStatRepository.ReadByCompanyIdsAsync(companyIds);
        if (!readResult.IsOk() || readResult.Payload == null)
            return readResult;
        foreach (var stat in readResult.Payload)
        {
            // Single throws if the input has no entry for this company or has more than one. A
            // null job data entry resets all eight fields below to 0.
            var (_, jobData) = datasList.Single(a => a.CompanyId.Equals(stat.CompanyId));
            // Update existing stat values
            stat.JobCountWeek = jobData?.JobCountWeek ?? 0;
            stat.JobCountMonth = jobData?.JobCountMonth ?? 0;
            stat.JobCountYear = jobData?.JobCountYear ?? 0;
            stat.JobCountWhole = jobData?.JobCountWhole ?? 0;
            stat.PrintTimeWeekS = jobData?.PrintTimeWeekS ?? 0;
            stat.PrintTimeMonthS = jobData?.PrintTimeMonthS ?? 0;
            stat.PrintTimeYearS = jobData?.PrintTimeYearS ?? 0;
            stat.PrintTimeWholeS = jobData?.PrintTimeWholeS ?? 0;

        }
        // All changed records are saved in one batch call rather than one update per company.
        return await UpdateAsync(readResult.Payload);
    }
    public virtual async Task<RequestResult<UserUnknownStat>> UpdateAsync(UserUnknownStat stat)
    {
        return await _userUnknownStatRepository.UpdateAsync(stat);
    }

    public virtual async Task<RequestResult> UpdateAsync(IEnumerable<UserUnknownStat> stats)
    {
        return await _userUnknownStatRepository.UpdateAsync(stats);
    }
    /// <summary>
    /// The company's record is read first so a missing one returns the read result instead of
    /// calling delete.
    /// </summary>
    public async Task<RequestResult<UserUnknownStat>> DeleteAsync(Guid companyId)
    {
        var readUserStatResult = await _userUnknownStatRepository.ReadByCompanyIdAsync(companyId);
        if (!readUserStatResult.IsOk() || readUserStatResult.Payload == null)
            return readUserStatResult;

        return await _userUnknownStatRepository.DeleteAsync(readUserStatResult.Payload);
    }
}

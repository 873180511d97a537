/*
 * Keeps one statistics record per company in step with its repository and reports each change to
 * the printing hub. Creation writes a zeroed record, then creates the company's unknown-user stat,
 * then notifies the hub. Deletion does the same in that order. The delta and job methods read the
 * current record, change it in memory and hand it to UpdateAsync, which saves it and notifies the
 * hub. UpdateToData instead rebuilds whole records from user, archive, unknown-user and printer
 * stats. A failed repository result, or one with no payload, is returned as it is, and nothing
 * reaches the hub.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Hub;
using Aura.Printing.Domain.Repositories;
using Aura.Util;

namespace Aura.Printing.Domain.Services.Entities;

public class CompanyStatServiceM : ICompanyStatServiceM {
	private readonly ICompanyStatRepository _companyStatRepository;
	private readonly IUserUnknownStatServiceM _userUnknownStatService;

	private readonly IPrintingHubService _hubService;

	/// <summary>
	/// Starting values for a new record: every counter, time, consumption and count begins at zero.
	/// WOKLOAD_AVG_NO is also used as the average when a company has no printers.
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
	private const int WOKLOAD_AVG_NO = 0;
	private const int USERS_COUNT_NO = 0;
	private const int PRINTERS_COUNT_NO = 0;

	public CompanyStatServiceM(ICompanyStatRepository companyStatRepository, IUserUnknownStatServiceM userUnknownStatService, IPrintingHubService hubService) {
		_companyStatRepository = companyStatRepository;
		_userUnknownStatService = userUnknownStatService;
		_hubService = hubService;
	}

	///<inheritdoc/>
	public async Task<RequestResult<CompanyStat>> CreateAsync(Guid companyId)
	{
		// The argument order matches the one in CreateManyAsync, so both must change together if
		// CompanyStatData changes.
		var data = new CompanyStatData(companyId, JOB_COUNT_WEEK_NO, JOB_COUNT_MONTH_NO, JOB_COUNT_YEAR_NO, JOB_COUNT_WHOLE_NO, SOURCE_COUNT_NO, PRINT_TIME_WEEK_NO, PRINT_TIME_MONTH_NO, PRINT_TIME_YEAR_NO, PRINT_TIME_WHOLE_NO, PLASTIC_CONSUMED_NO, COMPOSITE_CONSUMED_NO, WOKLOAD_AVG_NO, USERS_COUNT_NO, PRINTERS_COUNT_NO);

		var res = await _companyStatRepository.CreateAsync(data);
		if (!res.IsOk() || res.Payload == null)
        {
            return res;
        }

        // Runs only after the company stat exists, and its result is not checked, so res is
        // returned even if this call fails.
        await _userUnknownStatService.CreateAsync(companyId);

        _hubService.OnCompanyStatCreate(res.Payload);
        return res;
    }

	public virtual async Task<RequestResult> CreateManyAsync(IEnumerable<Guid> companyIds)
	{
		// Materialized once because the ids are enumerated twice: once for the stat data and once
		// for the unknown-user stats.
		var companyIdsList = companyIds.ToList();
		var list = companyIdsList.Select(a => new CompanyStatData(a, JOB_COUNT_WEEK_NO, JOB_COUNT_MONTH_NO, JOB_COUNT_YEAR_NO, JOB_COUNT_WHOLE_NO, SOURCE_COUNT_NO, PRINT_TIME_WEEK_NO, PRINT_TIME_MONTH_NO, PRINT_TIME_YEAR_NO, PRINT_TIME_WHOLE_NO, PLASTIC_CONSUMED_NO, COMPOSITE_CONSUMED_NO, WOKLOAD_AVG_NO, USERS_COUNT_NO, PRINTERS_COUNT_NO)).ToList();

		var res = await _companyStatRepository.CreateManyAsync(list);
		if (!res.IsOk() || res.Payload == null)
			return res;

		// Gets every requested id, not only those whose stats the repository returned in its
		// payload.
		await _userUnknownStatService.CreateManyAsync(companyIdsList);

		foreach (var stat in res.Payload)
		{
			_hubService.OnCompanyStatCreate(stat);
		}

		return res;
	}

	/// <summary>
	/// delta may be negative to lower the count, and no lower bound is applied before saving.
	/// </summary>
	public virtual async Task<RequestResult<CompanyStat>> UpdateSourcesCountAsync(Guid companyId, int delta)
	{
		var stat = await _companyStatRepository.ReadByCompanyIdAsync(companyId);
		if (!stat.IsOk() || stat.Payload == null)
		{
			return stat;
		}

		stat.Payload.SourceCount += delta;
		return await UpdateAsync(stat.Payload);
	}

	public virtual async Task<RequestResult<CompanyStat>> UpdateAddJobDataAsync(Guid companyId, int? jobDurationS, double? plasticConsumedGr, double? compositeConsumedM)
	{
		var stat = await _companyStatRepository.ReadByCompanyIdAsync(companyId);
		if (!stat.IsOk() || stat.Payload == null)
		{
			return stat;
		}

		// Each call counts as one job in each of the four periods, whatever its duration or
		// material.
		stat.Payload.JobCountWeek++;
		stat.Payload.JobCountMonth++;
		stat.Payload.JobCountYear++;
		stat.Payload.JobCountWhole++;

		// A null argument leaves its totals unchanged; for example, jobDurationS 120 adds 120 to
		// each of the four print-time totals.
		if (jobDurationS != null)
		{
			stat.Payload.PrintTimeWeekS += jobDurationS.Value;
			stat.Payload.PrintTimeMonthS += jobDurationS.Value;
			stat.Payload.PrintTimeYearS += jobDurationS.Value;
			stat.Payload.PrintTimeWholeS += jobDurationS.Value;
		}

		if (plasticConsumedGr != null)
		{
			stat.Payload.PlasticConsumedGr += plasticConsumedGr.Value;
		}

		if (compositeConsumedM != null)
		{
			stat.Payload.CompositeConsumedM += compositeConsumedM.Value;
		}

		return await UpdateAsync(stat.Payload);
	}

	public virtual async Task<RequestResult> UpdateToData(IEnumerable<UpdateToDataRecCompanyStat> datas)
	{
		var datasList = datas.ToList();
		// The input must hold exactly one entry per company id, because Single below throws when
		// it finds none or more than one.
		var companyIds = datasList.Select(a => a.CompanyId).Distinct().ToList();
		var res = await _companyStatRepository.ReadByCompanyIdsAsync(companyIds);

		if (!res.IsOk() || res.Payload == null)
		{
			return res;
		}

		foreach (var stat in res.Payload)
		{
			// Companies the repository did not return are skipped, and each returned stat is
			// matched to its input entry by company id.
			var (_, userStatsCompany, archievesStats, unknownStat, printerStats) = datasList.Single(a => a.CompanyId == stat.CompanyId);

			// Week, month and year totals use only the user stats plus the unknown-user stat.
			// Archive stats are added only to whole-period totals and material consumption. For
			// example, users 10 and 5, archive 3 and unknown 2 give JobCountWhole 20.
			stat.JobCountWeek = userStatsCompany.Sum(a => a.JobCountWeek) + (unknownStat?.JobCountWeek ?? 0);
			stat.JobCountMonth = userStatsCompany.Sum(a => a.JobCountMonth) + (unknownStat?.JobCountMonth ?? 0);
			stat.JobCountYear = userStatsCompany.Sum(a => a.JobCountYear) + (unknownStat?.JobCountYear ?? 0);
			stat.JobCountWhole = userStatsCompany.Sum(a => a.JobCountWhole) + archievesStats.Sum(a => a.JobCountWhole) + (unknownStat?.JobCountWhole ?? 0);
			// Sources come only from the user stats, with no archive or unknown-user share.
			stat.SourceCount = userStatsCompany.Sum(a => a.SourceCount);
			stat.PrintTimeWeekS = userStatsCompany.Sum(a => a.PrintTimeWeekS) + (unknownStat?.PrintTimeWeekS ?? 0);
			stat.PrintTimeMonthS = userStatsCompany.Sum(a => a.PrintTimeMonthS) + (unknownStat?.PrintTimeMonthS ?? 0);
			stat.PrintTimeYearS = userStatsCompany.Sum(a => a.PrintTimeYearS) + (unknownStat?.PrintTimeYearS ?? 0);
			stat.PrintTimeWholeS = userStatsCompany.Sum(a => a.PrintTimeWholeS) + archievesStats.Sum(a => a.PrintTimeWholeS) + (unknownStat?.PrintTimeWholeS ?? 0);
			stat.PlasticConsumedGr = userStatsCompany.Sum(a => a.PlasticConsumedGr) + archievesStats.Sum(a => a.PlasticConsumedGr) + (unknownStat?.PlasticConsumedGr ?? 0);
			stat.CompositeConsumedM = userStatsCompany.Sum(a => a.CompositeConsumedM) + archievesStats.Sum(a => a.CompositeConsumedM) + (unknownStat?.CompositeConsumedM ?? 0);
			// Archive entries count as users, and the printer count is the number of printer stats
			// given.
			stat.UsersCount = userStatsCompany.Count + archievesStats.Count;
			stat.PrintersCount = printerStats.Count;
			// An empty printer list gives the starting workload; for example, 0.5 and 0.8 give 0.65.
			stat.WorkloadAvg = printerStats.Count > 0 ? Math.Round(printerStats.Average(a => a.WorkloadAvg), 2) : WOKLOAD_AVG_NO;
		}

		// All rebuilt stats are saved in one batch, and the hub hears about each one only if that
		// batch succeeds.
		return await UpdateAsync(res.Payload);
	}

	public virtual async Task<RequestResult<CompanyStat>> UpdateUsersCountAsync(Guid companyId, int delta)
	{
		var stat = await _companyStatRepository.ReadByCompanyIdAsync(companyId);
		if (!stat.IsOk() || stat.Payload == null)
		{
			return stat;
		}

		stat.Payload.UsersCount += delta;
		return await UpdateAsync(stat.Payload);
	}

	public virtual async Task<RequestResult<CompanyStat>> UpdatePrintersCountAsync(Guid companyId, int delta)
	{
		var stat = await _companyStatRepository.ReadByCompanyIdAsync(companyId);
		if (!stat.IsOk() || stat.Payload == null)
		{
			return stat;
		}

		stat.Payload.PrintersCount += delta;
		return await UpdateAsync(stat.Payload);
	}

	/// <summary>
	/// Shared by every single-record update method. The hub receives the record the repository
	/// returned, not the one passed in.
	/// </summary>
	public virtual async Task<RequestResult<CompanyStat>> UpdateAsync(CompanyStat stat)
	{
		var res = await _companyStatRepository.UpdateAsync(stat);
		if (!res.IsOk() || res.Payload == null)
			return res;

		_hubService.OnCompanyStatUpdate(res.Payload);
		return res;
	}

	/// <summary>
	/// Batch form. Each stat in the returned payload is sent to the hub on its own after one
	/// repository call.
	/// </summary>
	public virtual async Task<RequestResult> UpdateAsync(IEnumerable<CompanyStat> stats)
	{
		var list = stats.ToList();
		var res = await _companyStatRepository.UpdateAsync(list);
		if (!res.IsOk() || res.Payload == null)
		{
			return res;
		}

		foreach (var stat in res.Payload)
		{
			_hubService.OnCompanyStatUpdate(stat);
		}

		return res;
	}

    ///<inheritdoc/>
    public async Task<RequestResult<CompanyStat>> DeleteAsync(Guid id)
    {
        // id is the stat's own id, not a company id. A missing stat returns the read result
        // unchanged.
        var companyStat = await _companyStatRepository.ReadAsync(id);
        if (!companyStat.IsOk() || companyStat.Payload == null)
        {
			return companyStat;
        }

        var res = await _companyStatRepository.DeleteAsync(companyStat.Payload);
        if (!res.IsOk() || res.Payload == null)
        {
			return res;
        }

		// Runs only after the company stat is deleted; the id passed is the company id of the stat
		// that was read, and its result is not checked.
		await _userUnknownStatService.DeleteAsync(companyStat.Payload.CompanyId);

        // The hub receives the record as it was read before deletion.
        _hubService.OnCompanyStatDelete(companyStat.Payload);
        return res;
    }
}

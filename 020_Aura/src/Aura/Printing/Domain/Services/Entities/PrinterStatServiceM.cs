/*
 * Maintains per-printer statistics through the repository and keeps related state in step with
 * each write. After a successful create or delete, it changes the company's printer count through
 * the company stat service. After every successful write, it sends an event through the hub
 * service. New stats start with every counter at zero. UpdateAddJobDataAsync adds one finished
 * job's figures, while UpdateToDataAsync overwrites job counts and print times from the supplied
 * data. Both then recompute WorkloadAvg. A failed or payload-less repository result is returned
 * unchanged, so no count change or event happens.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Hub;
using Aura.Printing.Domain.Repositories;
using Aura.Util;

namespace Aura.Printing.Domain.Services.Entities;

public class PrinterStatServiceM : IPrinterStatServiceM
{
    private readonly IPrinterStatRepository _printerStatRepository;
    private readonly ICompanyStatServiceM _companyStatService;
    private readonly IPrintingHubService _hubService;

    /// <summary>
    /// These zeros seed a new stat and are also the fallbacks UpdateToDataAsync uses when an entry
    /// carries no data.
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
    private const int WORKLOAD_AVG_NO = 0;

    /// <summary>
    /// These are the deltas passed to UpdatePrintersCountAsync; ADD_ONE is also the per-job
    /// increment for the job counters.
    /// </summary>
    private const int ADD_ONE = 1;
    private const int DEL_ONE = -1;

    public PrinterStatServiceM(IPrinterStatRepository printerStatRepository,
        ICompanyStatServiceM companyStatService,
        IPrintingHubService hubService)
    {
        _printerStatRepository = printerStatRepository;
        _companyStatService = companyStatService;
        _hubService = hubService;
    }

    /// <summary>
    /// Persists a zeroed stat for one printer. The company's printer count goes up by one, and the
    /// create event is sent, only when the repository returns a payload.
    /// </summary>
    public async Task<RequestResult<PrinterStat>> CreateAsync(Guid printerId, Guid companyId,
        DateTime creationDate)
    {
        var data = new PrinterStatData(printerId, companyId, JOB_COUNT_WEEK_NO, JOB_COUNT_MONTH_NO,
            JOB_COUNT_YEAR_NO, JOB_COUNT_WHOLE_NO, PRINT_TIME_WEEK_NO, PRINT_TIME_MONTH_NO,
            PRINT_TIME_YEAR_NO, PRINT_TIME_WHOLE_NO, PLASTIC_CONSUMED_NO, COMPOSITE_CONSUMED_NO,
            creationDate, WORKLOAD_AVG_NO);

        var res = await _printerStatRepository.CreateAsync(data);

        if (!res.IsOk() || res.Payload == null)
        {
            return res;
        }

        await _companyStatService.UpdatePrintersCountAsync(companyId, ADD_ONE);
        _hubService.OnPrinterStatCreate(res.Payload, companyId);

        return res;
    }

    /// <summary>
    /// Builds the input list once so the same entries feed the zeroed records, the per-company
    /// counts and the company lookup for each created stat.
    /// </summary>
    public virtual async Task<RequestResult> CreateManyAsync(IEnumerable<(Guid printerId, Guid companyId, DateTime creationDate)> datas)
    {
        var datasList = datas.ToList();
        var convertedDatasList = datasList.Select(a => new PrinterStatData(
            a.printerId, 
            a.companyId, 
            JOB_COUNT_WEEK_NO, 
            JOB_COUNT_MONTH_NO,
            JOB_COUNT_YEAR_NO, 
            JOB_COUNT_WHOLE_NO, 
            PRINT_TIME_WEEK_NO, 
            PRINT_TIME_MONTH_NO,
            PRINT_TIME_YEAR_NO, 
            PRINT_TIME_WHOLE_NO, 
            PLASTIC_CONSUMED_NO, 
            COMPOSITE_CONSUMED_NO,
            a.creationDate, 
            WORKLOAD_AVG_NO)
        ).ToList();

        var res = await _printerStatRepository.CreateManyAsync(convertedDatasList);

        if (!res.IsOk() || res.Payload == null)
        {
            return res;
        }

        // Grouping gives one count update per company with that company's entry count; for
        // example, three entries for company A and one for B produce calls with 3 and 1.
        var companiesGroups = datasList.GroupBy(a => a.companyId);

        foreach (var companyGroup in companiesGroups)
        {
            await _companyStatService.UpdatePrintersCountAsync(companyGroup.Key, companyGroup.Count());
        }

        foreach (var printerStat in res.Payload)
        {
            // Single throws unless exactly one input entry has this printer id, so each printer
            // may appear only once in the input.
            var id = datasList.Single(a => a.printerId.Equals(printerStat.PrinterId)).companyId;

            _hubService.OnPrinterStatCreate(printerStat, id);
        }
        return res;
    }

    /// <summary>
    /// Adds one finished job to an existing stat. Every job counter goes up by one, while durations
    /// and materials are added only when given. WorkloadAvg is then recomputed and the stat is
    /// saved through UpdateAsync, which sends the update event. A missing stat returns the read
    /// result as is.
    /// </summary>
    public virtual async Task<RequestResult<PrinterStat>> UpdateAddJobDataAsync(Guid printerId, int? jobDurationsS,
        double? plasticConsumedGr, double? compositeConsumedM)
    {
        var inRepoStat = await _printerStatRepository.ReadByPrinterIdAsync(printerId);

        if (!inRepoStat.IsOk() || inRepoStat.Payload == null)
        {
            return inRepoStat;
        }

        inRepoStat.Payload.JobCountWeek += ADD_ONE;
        inRepoStat.Payload.JobCountMonth += ADD_ONE;
        inRepoStat.Payload.JobCountYear += ADD_ONE;
        inRepoStat.Payload.JobCountWhole += ADD_ONE;

        if (jobDurationsS.HasValue)
        {
            inRepoStat.Payload.PrintTimeWeekS += jobDurationsS.Value;
            inRepoStat.Payload.PrintTimeMonthS += jobDurationsS.Value;
            inRepoStat.Payload.PrintTimeYearS += jobDurationsS.Value;
            inRepoStat.Payload.PrintTimeWholeS += jobDurationsS.Value;
        }

        if (plasticConsumedGr.HasValue)
        {
            inRepoStat.Payload.PlasticConsumedGr += plasticConsumedGr.Value;
        }

        if (compositeConsumedM.HasValue)
        {
            inRepoStat.Payload.CompositeConsumedM += compositeConsumedM.Value;
        }

        // WorkloadAvg is the percentage of seconds since creation spent printing, rounded to two
        // decimals; for example, a stat created 100000 s ago with 25000 s of print time gives
        // 25000*100/100000 = 25.
        var workloadTime = (DateTime.UtcNow - inRepoStat.Payload.CreationDate).TotalSeconds;
        inRepoStat.Payload.WorkloadAvg = Math.Round(inRepoStat.Payload.PrintTimeWholeS * 100 / workloadTime, 2);

        return await UpdateAsync(inRepoStat.Payload);
    }

    /// <summary>
    /// Overwrites job counts and print times for several printers in one bulk update. The stats are
    /// read with de-duplicated printer ids, but the matching step below still requires each printer
    /// id to appear once in the input.
    /// </summary>
    public virtual async Task<RequestResult> UpdateToDataAsync(IEnumerable<UpdateToDataPrinterStat> datas)
    {
        var datasList = datas.ToList();
        var inMemKeys = datasList.Select(a => a.PrinterId).Distinct().ToList();
        var inRepoStats = await _printerStatRepository.ReadByPrinterIdsAsync(inMemKeys);

        if (!inRepoStats.IsOk() || inRepoStats.Payload == null)
        {
            return inRepoStats;
        }

        foreach (var stat in inRepoStats.Payload)
        {
            // Only the third tuple element is used. When it is null, each counter falls back to
            // zero, which resets that printer's job counts and print times.
            var (_, _, data, _) = datasList.Single(a => a.PrinterId.Equals(stat.PrinterId));
            
            stat.JobCountWeek = data?.JobCountWeek ?? JOB_COUNT_WEEK_NO;
            stat.JobCountMonth = data?.JobCountMonth ?? JOB_COUNT_MONTH_NO;
            stat.JobCountYear = data?.JobCountYear ?? JOB_COUNT_YEAR_NO;
            stat.JobCountWhole = data?.JobCountWhole ?? JOB_COUNT_WHOLE_NO;

            stat.PrintTimeWeekS = data?.PrintTimeWeekS ?? PRINT_TIME_WEEK_NO;
            stat.PrintTimeMonthS = data?.PrintTimeMonthS ?? PRINT_TIME_MONTH_NO;
            stat.PrintTimeYearS = data?.PrintTimeYearS ?? PRINT_TIME_YEAR_NO;
            stat.PrintTimeWholeS = data?.PrintTimeWholeS ?? PRINT_TIME_WHOLE_NO;
            
            // Same workload formula as in UpdateAddJobDataAsync, applied to the overwritten
            // totals.
            var workloadTime = (DateTime.UtcNow - stat.CreationDate).TotalSeconds;
            stat.WorkloadAvg = Math.Round(stat.PrintTimeWholeS * 100 / workloadTime, 2);
        }

        // A failed bulk update is returned to the caller; otherwise the caller receives the read
        // result.
        var updateRes = await UpdateAsync(inRepoStats.Payload);

        if (!updateRes.IsOk())
        {
            return updateRes;
        }

        return inRepoStats;
    }

    /// <summary>
    /// Saves one stat and sends the update event using the company id of the entity the repository
    /// returned.
    /// </summary>
    public virtual async Task<RequestResult<PrinterStat>> UpdateAsync(PrinterStat stat)
    {
        var updateRes = await _printerStatRepository.UpdateAsync(stat);

        if (!updateRes.IsOk() || updateRes.Payload == null)
        {
            return updateRes;
        }

        _hubService.OnPrinterStatUpdate(updateRes.Payload, updateRes.Payload.CompanyId);

        return updateRes;
    }

    /// <summary>
    /// Events are sent for the input stat objects rather than the repository payload, one event per
    /// input item, after the bulk write succeeds.
    /// </summary>
    public virtual async Task<RequestResult> UpdateAsync(IEnumerable<PrinterStat> stats)
    {
        var printerStats = stats.ToList();
        var res = await _printerStatRepository.UpdateAsync(printerStats);
        
        if (!res.IsOk() || res.Payload == null)
        {
            return res;
        }

        foreach (var printerStat in printerStats)
        {
            _hubService.OnPrinterStatUpdate(printerStat, printerStat.CompanyId);
        }

        return res;
    }

    /// <summary>
    /// The stat is read first so its company id is still known after deletion; that id is used for
    /// both the count decrement and the delete event.
    /// </summary>
    public async Task<RequestResult<PrinterStat>> DeleteAsync(Guid id)
    {
        var readPrinterStatRes = await _printerStatRepository.ReadAsync(id);

        if (!readPrinterStatRes.IsOk() || readPrinterStatRes.Payload == null)
        {
            return readPrinterStatRes;
        }

        var deletePrinterStatRes = await _printerStatRepository.DeleteAsync(readPrinterStatRes.Payload);

        if (!deletePrinterStatRes.IsOk() || deletePrinterStatRes.Payload == null)
        {
            return deletePrinterStatRes;
        }

        // This runs only after a successful delete, so a failed delete leaves the company's
        // printer count unchanged.
        await _companyStatService.UpdatePrintersCountAsync(readPrinterStatRes.Payload.CompanyId, DEL_ONE);

        _hubService.OnPrinterStatDelete(deletePrinterStatRes.Payload, readPrinterStatRes.Payload.CompanyId);

        return deletePrinterStatRes;
    }
}

/*
 * Keeps a running total of print seconds per company, split across the seven UTC weekdays, and
 * reports each repository write to the printing hub. New stats start with all seven totals at
 * zero. When a job completes, the company's stat is read, the duration is added to the current UTC
 * weekday, and the stat is saved through UpdateAsync. UpdateToData overwrites the totals with
 * supplied values. Each create, update or delete goes to the repository first and only then raises
 * the matching hub event, so listeners are told only about writes that returned.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Hub;
using Aura.Printing.Domain.Repositories;

namespace Aura.Printing.Domain.Services.Entities;

public class TotalPrintTimeByWeekDayCompanyStatServiceM : ITotalPrintTimeByWeekDayCompanyStatServiceM
{
    private readonly ITotalPrintTimeByWeekDayCompanyStatRepository _totalPrintTimeByWeekDayCompanyStatRepository;
    private readonly IPrintingHubService _hubService;
    
    public TotalPrintTimeByWeekDayCompanyStatServiceM(
        ITotalPrintTimeByWeekDayCompanyStatRepository totalPrintTimeByWeekDayCompanyStatRepository, 
        IPrintingHubService hubService)
    {
        _totalPrintTimeByWeekDayCompanyStatRepository = totalPrintTimeByWeekDayCompanyStatRepository;
        _hubService = hubService;
    }

    public async Task<TotalPrintTimeByWeekDayCompanyStat> CreateAsync(Guid id)
    {
        // All seven weekday totals start at zero, so the first job adds to a clean row.
        var stat = await _totalPrintTimeByWeekDayCompanyStatRepository.CreateAsync(
            new TotalPrintTimeByWeekDayCompanyStatData(id, 0L, 0L, 0L, 0L, 0L, 0L, 0L));
        _hubService.OnTotalPrintTimeByWeekDayCompanyStatCreate(stat);
        return stat;
    }

    public async Task<IEnumerable<TotalPrintTimeByWeekDayCompanyStat>> CreateByIdsAsync(IEnumerable<Guid> ids)
    {
        var datas = new List<TotalPrintTimeByWeekDayCompanyStatData>();
        foreach (var id in ids)
        {
            datas.Add(new TotalPrintTimeByWeekDayCompanyStatData(id, 0L, 0L, 0L, 0L, 0L, 0L, 0L));
        }
        
        // The repository gets one batch call; the hub then gets one create event for each stat
        // returned, not for each id supplied.
        var stats = await _totalPrintTimeByWeekDayCompanyStatRepository.CreateAsync(datas);
        foreach (var repo in stats)
        {
            _hubService.OnTotalPrintTimeByWeekDayCompanyStatCreate(repo);
        }
        return stats;
    }

    public async Task DeleteByIdsAsync(IEnumerable<Guid> ids)
    {
        // Entities are read before deleting so the hub can be told which stats were removed.
        // Events go out only after the delete completes, and only for what the read returned.
        var data = await _totalPrintTimeByWeekDayCompanyStatRepository.ReadByIdsAsync(ids);
        await _totalPrintTimeByWeekDayCompanyStatRepository.DeleteAsync(data);
        
        foreach (var repo in data)
        {
            _hubService.OnTotalPrintTimeByWeekDayCompanyStatDelete(repo);
        }
    }

    public async Task UpdateAddJobDataAsync(Guid companyId, int durationInSeconds)
    {
        var data = await _totalPrintTimeByWeekDayCompanyStatRepository.ReadByCompanyIdAsync(companyId);
        // A company with no stat is not given a new one; the caller gets a NullReferenceException
        // carrying the company id.
        if (data == null)
        {
            throw new NullReferenceException($"Could not find total print time by week day company stat for company {companyId}");
        }

        AddDurationToCurrentDayOfWeek(data, durationInSeconds);
        await UpdateAsync(data);
    }

    /// <summary>
    /// Увеличить на длину распечатки соответствующую стату для дней недели, по которой отсчитывается суммарное время печати для компании
    /// </summary>
    public virtual void AddDurationToCurrentDayOfWeek(TotalPrintTimeByWeekDayCompanyStat stat, int durationInSeconds)
    {
        var time = DateTime.UtcNow; //записана в UTC время, так и считываем (предполагается, что отсчет по дням недели идет по UTC)
        // Only the passed stat is changed here; saving and notifying are left to the caller, as
        // UpdateAddJobDataAsync does with UpdateAsync. Example: a 600-second job recorded at 23:50
        // UTC on a Sunday adds 600 to SundayTimeS even where the local date is already Monday.
        switch (time.DayOfWeek)
        {
            case DayOfWeek.Monday:
                stat.MondayTimeS += durationInSeconds;
                break;
            case DayOfWeek.Tuesday:
                stat.TuesdayTimeS += durationInSeconds;
                break;
            case DayOfWeek.Wednesday:
                stat.WednesdayTimeS += durationInSeconds;
                break;
            case DayOfWeek.Thursday:
                stat.ThursdayTimeS += durationInSeconds;
                break;
            case DayOfWeek.Friday:
                stat.FridayTimeS += durationInSeconds;
                break;
            case DayOfWeek.Saturday:
                stat.SaturdayTimeS += durationInSeconds;
                break;
            case DayOfWeek.Sunday:
                stat.SundayTimeS += durationInSeconds;
                break;
        }
    }

    public async Task UpdateAsync(TotalPrintTimeByWeekDayCompanyStat stat)
    {
        // The save comes first and the event after, so if the repository call throws, no update
        // event is sent.
        await _totalPrintTimeByWeekDayCompanyStatRepository.UpdateAsync(stat);
        _hubService.OnTotalPrintTimeByWeekDayCompanyStatUpdate(stat);
    }

    public async Task UpdateAsync(IEnumerable<TotalPrintTimeByWeekDayCompanyStat> stats)
    {
        await _totalPrintTimeByWeekDayCompanyStatRepository.UpdateAsync(stats);
        foreach(var stat in stats)
        {
            _hubService.OnTotalPrintTimeByWeekDayCompanyStatUpdate(stat);    
        }
    }

    public async Task UpdateToData(IEnumerable<TotalPrintTimeByWeekDayCompanyStatData> datas)
    {
        // Company ids are deduplicated for the read, but every entry in datas is applied in turn,
        // so if a company appears twice, its last entry's totals win.
        var companyIds = datas.Select(d => d.CompanyId).Distinct().ToList();
        var reposStats = await _totalPrintTimeByWeekDayCompanyStatRepository.ReadByCompanyIdsAsync(companyIds);
        
        foreach (var data in datas)
        {
            // Single throws if the read returned no stat for this company, or more than one.
            var stat = reposStats.Single(s => s.CompanyId == data.CompanyId);
            stat.MondayTimeS = data.MondayTimeS;
            stat.TuesdayTimeS = data.TuesdayTimeS;
            stat.WednesdayTimeS = data.WednesdayTimeS;
            stat.ThursdayTimeS = data.ThursdayTimeS;
            stat.FridayTimeS = data.FridayTimeS;
            stat.SaturdayTimeS = data.SaturdayTimeS;
            stat.SundayTimeS = data.SundayTimeS;
        }

        // The whole set that was read is saved and announced, carrying the reassigned totals.
        await UpdateAsync(reposStats);
    }
}

/*
 * Keeps per-company material consumption totals (week, month, year, whole) in a repository and
 * pushes each created, updated or deleted stat to the printing hub. UpdateAddConsumptionsDataAsync
 * adds newly calculated consumption to existing totals, or creates stats seeded with it.
 * UpdateToData overwrites totals with archive figures and prunes stats the archive lacks. Both go
 * through Create, UpdateAsync and DeleteAsync, which persist first and then notify the hub once
 * per stat.
 */
using Aura.API.Contract;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Hub;
using Aura.Printing.Domain.Repositories;
using Microsoft.Extensions.Configuration;

namespace Aura.Printing.Domain.Services.Entities;

public class MaterialConsumptionCompanyStatServiceM : IMaterialConsumptionCompanyStatServiceM
{
    private readonly IMaterialConsumptionCompanyStatRepository _materialConsumptionCompanyStatRepository;
    private readonly IPrintingHubService _hubService;

    public MaterialConsumptionCompanyStatServiceM(
        IMaterialConsumptionCompanyStatRepository materialConsumptionCompanyStatRepository,
        IPrintingHubService hubService)
    {
        _materialConsumptionCompanyStatRepository = materialConsumptionCompanyStatRepository;
        _hubService = hubService;
    }

    public async Task<IEnumerable<MaterialConsumptionCompanyStat>> Create(
        IEnumerable<MaterialConsumptionCompanyStatData> datas)
    {
        // The hub is told about each stat the repository returns, not each input item, so
        // notifications carry whatever the repository filled in; if CreateAsync throws, none is
        // sent.
        var result = await _materialConsumptionCompanyStatRepository.CreateAsync(datas);
        foreach (var item in result)
        {
            _hubService.OnMaterialConsumptionCompanyStatCreate(item);
        }

        return result;
    }

    public async Task UpdateAddConsumptionsDataAsync(IEnumerable<CalculatedMaterialConsumption> consumptions,
        Guid companyId)
    {
        var uniqueConsumptions = consumptions.Select(c => (c.Name, c.Type));
        // The repository read is keyed only by name/type pairs, so the Where narrows it to this
        // company. ToList fixes the result so the create query and the loop below see the same
        // objects.
        var statsToUpdate = (await _materialConsumptionCompanyStatRepository.ReadByNameAndMaterialTypeAsync(
            uniqueConsumptions)).Where(s => s.CompanyId == companyId).ToList();

        // Matches are by name and type among this company's stats only; stats of other companies
        // with the same material are left alone.
        var statsToCreate = consumptions.Where(a => statsToUpdate.FirstOrDefault(b =>
                b.MaterialName == a.Name &&
                b.MaterialType == a.Type) ==
                                                    null)
            .Select(a => new MaterialConsumptionCompanyStatData(
                companyId,
                a.Name,
                a.Type,
                a.Consumed,
                a.Consumed,
                a.Consumed,
                a.Consumed));
        
        foreach (var toUpdate in statsToUpdate)
        {
            // Single throws if consumptions hold the same name and type twice for a material that
            // already has a stat here.
            var consumption = consumptions.Single(a =>
                a.Name == toUpdate.MaterialName &&
                a.Type == toUpdate.MaterialType);
            // Totals are increased, not replaced: a stat with week 10 and a consumption of 3 ends
            // at 13, and the same 3 is added to month, year and whole.
            toUpdate.ConsumedWeek += consumption.Consumed;
            toUpdate.ConsumedMonth += consumption.Consumed;
            toUpdate.ConsumedYear += consumption.Consumed;
            toUpdate.ConsumedWhole += consumption.Consumed;
        }

        // Existing stats are saved and announced before new ones are created; an empty list still
        // reaches the repository.
        await UpdateAsync(statsToUpdate);
        // statsToCreate is a deferred query that runs only here. Each unmatched consumption
        // becomes a stat whose four totals all start at its Consumed value, e.g. 3 everywhere.
        // Repeated unmatched name/type entries become repeated new stats.
        await Create(statsToCreate);
    }

    /// <summary>
    /// Replaces totals with archived figures, then removes the archived companies' stored stats that
    /// have no archive entry for that company.
    /// </summary>
    public async Task UpdateToData(IEnumerable<MaterialConsumptionArchiveStatData> datas)
    {
        // Distinct company ids from the archive; they decide which stats are read for overwriting
        // and which may be deleted.
        var ids = datas.Select(a => a.CompanyId).Distinct().ToList(); ;
        var stats = await _materialConsumptionCompanyStatRepository.ReadByCompanyIdsAsync(ids);
        // Every stored stat is read, not only these companies'; the deletion filter below narrows
        // it to ids.
        var dbStats = await _materialConsumptionCompanyStatRepository.ReadAllAsync();

        foreach (var data in datas) 
        {
            // Throws unless exactly one stat of the archive entry's company matches the archive
            // name and type.
            var id = stats.Single(a => a.CompanyId == data.CompanyId && a.MaterialName == data.MaterialName && a.MaterialType == data.MaterialType);
            // Archive values replace the totals outright: an archive week of 5 sets ConsumedWeek
            // to 5, whatever it held before.
            id.ConsumedWeek = data.ConsumedWeek;
            id.ConsumedMonth = data.ConsumedMonth;
            id.ConsumedYear = data.ConsumedYear;
            id.ConsumedWhole = data.ConsumedWhole;
        }

        // Every stat of the archived companies is saved and announced here, including those with
        // no archive entry that are deleted next.
        await UpdateAsync(stats);

        // Only stats of the archived companies are removed, those the archive has no entry for in the
        // same company; an empty archive removes none.
        var statsToDelete = dbStats.Where(a => ids.Contains(a.CompanyId) && datas.FirstOrDefault(b => b.CompanyId == a.CompanyId && b.MaterialName == a.MaterialName && b.MaterialType == a.MaterialType) == null);
        await DeleteAsync(statsToDelete);
    }

    public async Task UpdateAsync(MaterialConsumptionCompanyStat stat)
    {
        await _materialConsumptionCompanyStatRepository.UpdateAsync(stat);
        // The hub is notified only after the repository call returns, so a failing save announces
        // nothing.
        _hubService.OnMaterialConsumptionCompanyStatUpdate(stat);
    }

    public async Task UpdateAsync(IEnumerable<MaterialConsumptionCompanyStat> stats)
    {
        await _materialConsumptionCompanyStatRepository.UpdateAsync(stats);
        // stats is enumerated once for the save and again for the notifications, so a deferred
        // query passed in runs twice.
        foreach (var item in stats)
        {
            _hubService.OnMaterialConsumptionCompanyStatUpdate(item);
        }
    }

    public async Task DeleteAsync(IEnumerable<MaterialConsumptionCompanyStat> stats)
    {
        // The deleted stats are announced only after the repository removal completes.
        await _materialConsumptionCompanyStatRepository.DeleteAsync(stats);
        foreach (var item in stats)
        {
            _hubService.OnMaterialConsumptionCompanyStatDelete(item);
        }
    }
}

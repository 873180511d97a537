/*
 * Keeps per-printer material consumption totals (week, month, year, whole) and tells the printing
 * hub of each creation, update or deletion, passing the stat's CompanyId with every notification.
 * UpdateAddConsumptionsDataAsync adds calculated consumption to a printer's existing stats or
 * creates new ones. New stats carry both the given printer and company ids. UpdateToData sets
 * totals to archive figures and deletes the archived printers' stats that the archive no longer
 * lists. Every change is persisted before the matching hub call.
 */
using Aura.API.Contract;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Hub;
using Aura.Printing.Domain.Repositories;
using Microsoft.Extensions.Configuration;

namespace Aura.Printing.Domain.Services.Entities;

public class MaterialConsumptionPrinterStatServiceM : IMaterialConsumptionPrinterStatServiceM
{
    private readonly IMaterialConsumptionPrinterStatRepository _materialConsumptionPrinterStatRepository;
    private readonly IPrintingHubService _hubService;

    public MaterialConsumptionPrinterStatServiceM(
        IMaterialConsumptionPrinterStatRepository materialConsumptionPrinterStatRepository,
        IPrintingHubService hubService)
    {
        _materialConsumptionPrinterStatRepository = materialConsumptionPrinterStatRepository;
        _hubService = hubService;
    }

    public async Task<IEnumerable<MaterialConsumptionPrinterStat>> Create(
        IEnumerable<MaterialConsumptionPrinterStatData> datas)
    {
        var result = await _materialConsumptionPrinterStatRepository.CreateAsync(datas);
        foreach (var item in result)
        {
            // The CompanyId of each returned stat goes with its notification; nothing is sent if
            // CreateAsync throws.
            _hubService.OnMaterialConsumptionPrinterStatCreate(item, item.CompanyId);
        }

        return result;
    }

    public async Task UpdateAddConsumptionsDataAsync(IEnumerable<CalculatedMaterialConsumption> consumptions,
        Guid companyId, Guid printerId)
    {
        var uniqueConsumptions = consumptions.Select(c => (c.Name, c.Type));
        // The read is keyed only by name/type pairs and is narrowed here by printer id alone; the
        // stat's company is not compared with companyId.
        var statsToUpdate = (await _materialConsumptionPrinterStatRepository.ReadByNameAndMaterialTypeAsync(
            uniqueConsumptions)).Where(a => a.PrinterId == printerId).ToList();

        // Existing stats are matched by name and type among this printer's stats.
        var statsToCreate = consumptions.Where(a => statsToUpdate.FirstOrDefault(b =>
                b.MaterialName == a.Name &&
                b.MaterialType == a.Type) ==
                                                    null)
            .Select(a => new MaterialConsumptionPrinterStatData(
                printerId,
                companyId,
                a.Name,
                a.Type,
                a.Consumed,
                a.Consumed,
                a.Consumed,
                a.Consumed));

        foreach (var toUpdate in statsToUpdate)
        {
            // Single throws when the same name and type appear twice in consumptions for a
            // material this printer already tracks.
            var consumption = consumptions.Single(a =>
                a.Name == toUpdate.MaterialName &&
                a.Type == toUpdate.MaterialType);
            // A stat at week 10 with a consumption of 3 moves to 13, and month, year and whole
            // each gain the same 3.
            toUpdate.ConsumedWeek += consumption.Consumed;
            toUpdate.ConsumedMonth += consumption.Consumed;
            toUpdate.ConsumedYear += consumption.Consumed;
            toUpdate.ConsumedWhole += consumption.Consumed;
        }

        // Updates are saved and announced first; only then does the deferred statsToCreate query
        // run inside Create. Each consumption without a match becomes a stat whose four totals
        // equal its Consumed value.
        await UpdateAsync(statsToUpdate);
        await Create(statsToCreate);
    }
    /// <summary>
    /// Overwrites printer totals from the archive and deletes the archived printers' stored stats whose
    /// name and type are absent from it for that printer.
    /// </summary>
    public async Task UpdateToData(IEnumerable<MaterialConsumptionArchiveStatData> datas)
    {
        // Distinct printer ids from the archive; they bound both the overwrite and the deletion.
        var ids = datas.Select(a => a.PrinterId).Distinct().ToList(); ;
        var stats = await _materialConsumptionPrinterStatRepository.ReadByPrinterIdsAsync(ids);
        // All stored printer stats are loaded so the deletion filter can compare them against the
        // archive.
        var dbStats = await _materialConsumptionPrinterStatRepository.ReadAllAsync();

        foreach (var data in datas)
        {
            // Lookup matches printer id, name and type.
            var id = stats.Single(a => a.PrinterId == data.PrinterId && a.MaterialName == data.MaterialName && a.MaterialType == data.MaterialType);
            // Each total is set to the archive figure, not incremented: an archive month of 40
            // makes ConsumedMonth 40.
            id.ConsumedWeek = data.ConsumedWeek;
            id.ConsumedMonth = data.ConsumedMonth;
            id.ConsumedYear = data.ConsumedYear;
            id.ConsumedWhole = data.ConsumedWhole;
        }

        // All stats of the archived printers are saved and announced, even those about to be
        // deleted.
        await UpdateAsync(stats);

        // Only stats of the archived printers are removed, those the archive has no entry for on the
        // same printer; an empty archive removes none.
        var statsToDelete = dbStats.Where(a => ids.Contains(a.PrinterId) && datas.FirstOrDefault(b => b.PrinterId == a.PrinterId && b.MaterialName == a.MaterialName && b.MaterialType == a.MaterialType) == null);
        await DeleteAsync(statsToDelete);
    }

    public async Task UpdateAsync(MaterialConsumptionPrinterStat stat)
    {
        await _materialConsumptionPrinterStatRepository.UpdateAsync(stat);
        // The stat's own CompanyId is sent with the update, and only after the repository call
        // returns.
        _hubService.OnMaterialConsumptionPrinterStatUpdate(stat, stat.CompanyId);
    }

    public async Task UpdateAsync(IEnumerable<MaterialConsumptionPrinterStat> stats)
    {
        // The sequence is walked twice, once by the repository and once for notifications, so a
        // deferred query is evaluated twice.
        await _materialConsumptionPrinterStatRepository.UpdateAsync(stats);
        foreach (var item in stats)
        {
            _hubService.OnMaterialConsumptionPrinterStatUpdate(item, item.CompanyId);
        }
    }

    public async Task DeleteAsync(IEnumerable<MaterialConsumptionPrinterStat> stats)
    {
        // Each deleted stat is announced with its CompanyId after the repository removal finishes.
        await _materialConsumptionPrinterStatRepository.DeleteAsync(stats);
        foreach (var item in stats)
        {
            _hubService.OnMaterialConsumptionPrinterStatDelete(item, item.CompanyId);
        }
    }
}

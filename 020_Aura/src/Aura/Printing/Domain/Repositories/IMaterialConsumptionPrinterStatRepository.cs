/*
 * Storage contract for per-printer material consumption statistics, with single and batch
 * overloads of create, update and delete. Reads return every record, the records of one or several
 * printers, or records matching pairs of material name and material type. Update and delete return
 * a plain Task, and no member uses RequestResult.
 */
using Aura.Printing.Domain.Entities;
using Aura.API.Contract;

namespace Aura.Printing.Domain.Repositories;

public interface IMaterialConsumptionPrinterStatRepository
{
    Task<MaterialConsumptionPrinterStat> CreateAsync(MaterialConsumptionPrinterStatData data);
    Task<IEnumerable<MaterialConsumptionPrinterStat>> CreateAsync(IEnumerable<MaterialConsumptionPrinterStatData> datas);

    Task<IEnumerable<MaterialConsumptionPrinterStat>> ReadAllAsync();
    Task<IEnumerable<MaterialConsumptionPrinterStat>> ReadByPrinterIdAsync(Guid printerId);
    Task<IEnumerable<MaterialConsumptionPrinterStat>> ReadByPrinterIdsAsync(IEnumerable<Guid> printerIds);
    Task<IEnumerable<MaterialConsumptionPrinterStat>> ReadByNameAndMaterialTypeAsync(IEnumerable<(string MaterialName, MaterialType MateralType)> namesAndTypes);

    Task UpdateAsync(MaterialConsumptionPrinterStat stat);
    Task UpdateAsync(IEnumerable<MaterialConsumptionPrinterStat> stats);

    Task DeleteAsync(MaterialConsumptionPrinterStat stat);
    Task DeleteAsync(IEnumerable<MaterialConsumptionPrinterStat> stats);
}

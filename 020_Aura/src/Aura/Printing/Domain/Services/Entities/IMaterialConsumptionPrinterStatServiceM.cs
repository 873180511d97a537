/*
 * Declares the contract for per-printer material consumption statistics. It mirrors the company
 * variant, except that adding calculated consumptions needs both a company id and a printer id.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;

namespace Aura.Printing.Domain.Services.Entities;

public interface IMaterialConsumptionPrinterStatServiceM
{
    Task<IEnumerable<MaterialConsumptionPrinterStat>> Create(IEnumerable<MaterialConsumptionPrinterStatData> datas);

    Task UpdateAddConsumptionsDataAsync(IEnumerable<CalculatedMaterialConsumption> consumptions, Guid companyId, Guid printerId);
    Task UpdateToData(IEnumerable<MaterialConsumptionArchiveStatData> datas);


    Task UpdateAsync(MaterialConsumptionPrinterStat stat);
    Task UpdateAsync(IEnumerable<MaterialConsumptionPrinterStat> stats);
    Task DeleteAsync(IEnumerable<MaterialConsumptionPrinterStat> stats);
}

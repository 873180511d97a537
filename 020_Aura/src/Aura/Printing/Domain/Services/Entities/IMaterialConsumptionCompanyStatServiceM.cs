/*
 * Declares the contract for per-company material consumption statistics. It covers creating them
 * from data records, adding calculated consumptions for one company, overwriting them from archive
 * stat data, and persisting or deleting existing entities.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;

namespace Aura.Printing.Domain.Services.Entities;

public interface IMaterialConsumptionCompanyStatServiceM
{
    Task<IEnumerable<MaterialConsumptionCompanyStat>> Create(IEnumerable<MaterialConsumptionCompanyStatData> datas);

    Task UpdateAddConsumptionsDataAsync(IEnumerable<CalculatedMaterialConsumption> consumptions, Guid companyId);
    Task UpdateToData(IEnumerable<MaterialConsumptionArchiveStatData> datas);


    Task UpdateAsync(MaterialConsumptionCompanyStat stat);
    Task UpdateAsync(IEnumerable<MaterialConsumptionCompanyStat> stats);
    Task DeleteAsync(IEnumerable<MaterialConsumptionCompanyStat> stats);
}

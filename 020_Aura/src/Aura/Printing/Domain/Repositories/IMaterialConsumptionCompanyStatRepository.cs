/*
 * Storage contract for per-company material consumption statistics, with single and batch
 * overloads of create, update and delete. Reads return every record, the records of one or several
 * companies, or records matching pairs of material name and material type. Update and delete
 * return a plain Task, so callers get no record or status back.
 */
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Repositories;

public interface IMaterialConsumptionCompanyStatRepository
{
    Task<MaterialConsumptionCompanyStat> CreateAsync(MaterialConsumptionCompanyStatData data);
    Task<IEnumerable<MaterialConsumptionCompanyStat>> CreateAsync(IEnumerable<MaterialConsumptionCompanyStatData> datas);

    Task<IEnumerable<MaterialConsumptionCompanyStat>> ReadAllAsync();
    Task<IEnumerable<MaterialConsumptionCompanyStat>> ReadByCompanyIdAsync(Guid companyId);
    Task<IEnumerable<MaterialConsumptionCompanyStat>> ReadByCompanyIdsAsync(IEnumerable<Guid> companyIds);
    Task<IEnumerable<MaterialConsumptionCompanyStat>> ReadByNameAndMaterialTypeAsync(IEnumerable<(string MaterialName, API.Contract.MaterialType MateralType)> namesAndTypes);

    Task UpdateAsync(MaterialConsumptionCompanyStat stat);
    Task UpdateAsync(IEnumerable<MaterialConsumptionCompanyStat> stats);

    Task DeleteAsync(MaterialConsumptionCompanyStat stat);
    Task DeleteAsync(IEnumerable<MaterialConsumptionCompanyStat> stats);
}

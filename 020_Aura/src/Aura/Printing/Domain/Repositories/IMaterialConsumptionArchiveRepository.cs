/*
 * Storage contract for archived material consumption: single or batch creation, reads by archive
 * id, and statistic rows for given week, month and year starts. Results come back without a
 * RequestResult wrapper.
 */
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Repositories;

public interface IMaterialConsumptionArchiveRepository
{
    Task<MaterialConsumptionArchive> CreateAsync(MaterialConsumptionArchiveData data);
    Task<IEnumerable<MaterialConsumptionArchive>> CreateAsync(IEnumerable<MaterialConsumptionArchiveData> datas);
    Task<IEnumerable<MaterialConsumptionArchive>> ReadByArchiveIdAsync(Guid archiveId);
    Task<IEnumerable<MaterialConsumptionArchiveStatData>> ReadStatDatas(DateTime weekStart, DateTime monthStart, DateTime yearStart);
}

/*
 * Storage contract for company statistics: create, update and delete, each for one stat or a
 * batch, plus reads by stat id, by company id, or by batches of either. Every member is async and
 * returns a RequestResult wrapper. ReadAllCompanyIdsAsync returns ids only, without the stat
 * records.
 */
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Repositories;

public interface ICompanyStatRepository
{
    Task<RequestResult<CompanyStat>> CreateAsync(CompanyStatData data);
    Task<RequestResult<IEnumerable<CompanyStat>>> CreateManyAsync(IEnumerable<CompanyStatData> datas);
    Task<RequestResult<CompanyStat>> UpdateAsync(CompanyStat stat);
    Task<RequestResult<IEnumerable<CompanyStat>>> UpdateAsync(IEnumerable<CompanyStat> stats);
    Task<RequestResult<CompanyStat>> DeleteAsync(CompanyStat stat);

    Task<RequestResult<CompanyStat>> ReadAsync(Guid id);
    Task<RequestResult<IEnumerable<CompanyStat>>> ReadByIdsAsync(IEnumerable<Guid> ids);
    Task<RequestResult<CompanyStat>> ReadByCompanyIdAsync(Guid companyId);
    Task<RequestResult<IEnumerable<CompanyStat>>> ReadByCompanyIdsAsync(IEnumerable<Guid> companyIds);
    Task<RequestResult<IEnumerable<Guid>>> ReadAllCompanyIdsAsync();
}

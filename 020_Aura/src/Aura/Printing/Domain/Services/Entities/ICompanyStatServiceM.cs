/*
 * Declares operations that create and adjust per-company statistics. A stat changes either by
 * adding one job's duration and material use or by shifting the source, user or printer count by a
 * signed delta. Batch create, UpdateToData and batch update return a non-generic RequestResult
 * without the changed stats.
 */
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Services.Entities;

public interface ICompanyStatServiceM
{
    Task<RequestResult<CompanyStat>> CreateAsync(Guid companyId);
    Task<RequestResult> CreateManyAsync(IEnumerable<Guid> companyIds);

    Task<RequestResult<CompanyStat>> UpdateAddJobDataAsync(
        Guid companyId, int? jobDurationS, double? plasticConsumedGr, double? compositeConsumedM);

    Task<RequestResult> UpdateToData(IEnumerable<UpdateToDataRecCompanyStat> datas);

    Task<RequestResult<CompanyStat>> UpdateSourcesCountAsync(Guid companyId, int delta);
    Task<RequestResult<CompanyStat>> UpdateUsersCountAsync(Guid companyId, int delta);
    Task<RequestResult<CompanyStat>> UpdatePrintersCountAsync(Guid companyId, int delta);

    Task<RequestResult<CompanyStat>> UpdateAsync(CompanyStat stat);
    Task<RequestResult> UpdateAsync(IEnumerable<CompanyStat> stats);

    Task<RequestResult<CompanyStat>> DeleteAsync(Guid id);
}

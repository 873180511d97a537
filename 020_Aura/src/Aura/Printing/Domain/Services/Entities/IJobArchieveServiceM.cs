/*
 * Declares create, batch update, batch delete and owner-change operations on job archive records;
 * each batch method returns a list of archives inside RequestResult.
 */
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Services.Entities;

public interface IJobArchieveServiceM
{
    Task<RequestResult<JobArchieve>> CreateAsync(JobArchieveData data);
    Task<RequestResult<IEnumerable<JobArchieve>>> UpdateJobsOwnerAsync(UpdateJobArchievesUser data);
    Task<RequestResult<IEnumerable<JobArchieve>>> UpdateAsync(IEnumerable<JobArchieve> jobArchieves);
    Task<RequestResult<IEnumerable<JobArchieve>>> DeleteAsync(IEnumerable<JobArchieve> jobArchieves);
}

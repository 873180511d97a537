/*
 * Wraps the job archive repository, adding hub notifications and a shared cancellation token.
 * Creation goes to the repository, and the new archive is announced through the hub only when the
 * result is OK and has a payload. Any other result is returned unchanged. Owner changes rewrite
 * each given archive in memory, then persist through the same path as plain updates.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Aura.API.Contract;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Hub;
using Aura.Printing.Domain.Repositories;
using Aura.Util;

namespace Aura.Printing.Domain.Services.Entities;

public class JobArchieveServiceM : IJobArchieveServiceM
{
    private readonly IJobArchieveRepository _jobArchieveRepository;
    private readonly ICancellationService _cancellationService;
    private readonly IPrintingHubService _hubService;

    /// <summary>
    /// Read on every access, so each repository call uses the cancellation service's current token
    /// rather than one captured at construction.
    /// </summary>
    private CancellationToken CancellationToken => _cancellationService.CancellationToken;

    public JobArchieveServiceM(IJobArchieveRepository jobArchieveRepository,
        ICancellationService cancellationService, IPrintingHubService hubService)
    {
        _jobArchieveRepository = jobArchieveRepository;
        _cancellationService = cancellationService;
        _hubService = hubService;
    }

    public virtual async Task<RequestResult<JobArchieve>> CreateAsync(JobArchieveData data)
    {
        var result = await _jobArchieveRepository.CreateAsync(data);
        
        if (!result.IsOk() || result.Payload == null)
        {
            return result;
        }

        _hubService.OnAddJobArchieve(result.Payload);
        
        return result;
    }

    public virtual async Task<RequestResult<IEnumerable<JobArchieve>>> UpdateJobsOwnerAsync(UpdateJobArchievesUser data)
    {
        // Mutates the caller's objects before persisting, so if the update fails they still carry
        // the new user id.
        foreach (var j in data.JobArchieves)
        {
            j.UserId = data.NewUserId;
        }

        return await UpdateAsync(data.JobArchieves);
    }

    public virtual async Task<RequestResult<IEnumerable<JobArchieve>>> UpdateAsync(IEnumerable<JobArchieve> jobArchieves)
    {
        return await _jobArchieveRepository.UpdateAsync(jobArchieves, CancellationToken);
    }
	
    public async Task<RequestResult<IEnumerable<JobArchieve>>> DeleteAsync(IEnumerable<JobArchieve> jobArchieves)
    {
        return await _jobArchieveRepository.DeleteAsync(jobArchieves, CancellationToken);
    }
}

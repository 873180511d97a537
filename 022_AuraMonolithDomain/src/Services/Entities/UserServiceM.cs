/*
 * Manages monolith users: it creates each user with a statistics record, updates profile, token
 * and role fields, and deletes a user. Deleting first hands the user's printers, sources, jobs,
 * job archives and statistics to another user, then removes the row and drops the hub connection.
 * Repositories read and write the entities directly, while the per-entity services carry out
 * ownership transfers and statistics work. The cancellation token comes from a shared cancellation
 * service. Deletion steps run in a fixed order, and each step is skipped when its read fails or
 * returns nothing.
 */
using System.Collections.Concurrent;
using Aura.Monolith.Domain.Hub;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util;

namespace Aura.Monolith.Domain.Services.Entities;

//USER service class signature
public class UserServiceM : IUserServiceM
{
    #region fields

    private readonly ICancellationService _cancellationService;
    
    private readonly IPrinterServiceM _printerService;
    private readonly ISourceServiceM _sourceService;
    private readonly IJobServiceM _jobService;
    private readonly IJobArchieveServiceM _jobArchieveService;
    private readonly IUserStatServiceM _userStatService;
    private readonly IMonolithUserRepository _monolithUserRepository;
    private readonly IPrinterRepository _printerRepository;
    private readonly ISourceRepository _sourceRepository;
    private readonly IJobRepository _jobRepository;
    private readonly IJobArchieveRepository _jobArchieveRepository;
    private readonly IUserStatRepository _userStatRepository;
    private readonly IMonolithHubService _hubService;

    #endregion

    #region custom properties

    /// <summary>
    /// Read from the cancellation service on each access rather than captured once in the
    /// constructor.
    /// </summary>
    private CancellationToken CancellationToken => _cancellationService.CancellationToken;

    #endregion

    #region constructors

    public UserServiceM(ICancellationService cancellationService, IPrinterServiceM printerService,
        ISourceServiceM sourceService, IJobServiceM jobService, IJobArchieveServiceM jobArchieveService,
        IUserStatServiceM userStatService, IMonolithUserRepository monolithUserRepository,
        IPrinterRepository printerRepository, ISourceRepository sourceRepository, IJobRepository jobRepository,
        IJobArchieveRepository jobArchieveRepository, IUserStatRepository userStatRepository, IMonolithHubService hubService)
    {
        _cancellationService = cancellationService;
        
        _printerService = printerService;
        _sourceService = sourceService;
        _jobService = jobService;
        _jobArchieveService = jobArchieveService;
        _userStatService = userStatService;
        _monolithUserRepository = monolithUserRepository;
        _printerRepository = printerRepository;
        _sourceRepository = sourceRepository;
        _jobRepository = jobRepository;
        _jobArchieveRepository = jobArchieveRepository;
        _userStatRepository = userStatRepository;
        _hubService = hubService;
    }

    #endregion

    #region IUserService members

    public async Task<RequestResult<MonolithUser>> ReadFirstUserAsync()
    {
        // Only the ids are read at first; the first id in the returned order picks the user, who
        // is then loaded in full.
        var idsResult = await _monolithUserRepository.ReadAllIdsAsync(_cancellationService.CancellationToken);

        // A null or empty id list yields NoContent with no payload rather than an error.
        if (idsResult.Payload == null || !idsResult.Payload.Any())
        {
            return new RequestResult<MonolithUser>(DbRequestStatus.NoContent, null, null);
        }

        var firstUserId = idsResult.Payload.First();

        return await _monolithUserRepository.ReadByIdAsync(firstUserId, CancellationToken, false);
    }

    /// <summary>
    /// Creates the user row and, once it is stored, its user statistics record, as the batch
    /// overload does.
    /// </summary>
    public async Task<RequestResult<MonolithUser>> CreateAsync(CreateUserData data)
    {
        var userEntity = new MonolithUser(data.Id, data.CompanyId, data.Email)
        {
            FirstName = data.FirstName, SecondName = data.SecondName, RoleLevel = data.RoleLevel
        };

        var result = await _monolithUserRepository.CreateAsync(userEntity, CancellationToken);

        // The statistics record is created only after the user row is stored; its own outcome is
        // not checked, and the user result is returned either way.
        if (result.IsOk())
        {
            await _userStatService.CreateAsync(data.Id, data.CompanyId);
        }
        return result;
    }

    public async Task CreateAsync(IEnumerable<CreateUserData> datas)
    {
        // Materialized once, so the same inputs feed both the user batch and the statistics batch
        // without enumerating the caller's sequence twice.
        var datasList = datas.ToList();
        // Lazy projection; the entities are built only when the repository enumerates it.
        var usersEntities = datasList.Select(a =>
            new MonolithUser(a.Id, a.CompanyId, a.Email)
            {
                FirstName = a.FirstName, SecondName = a.SecondName, RoleLevel = a.RoleLevel
            });

        var result = await _monolithUserRepository.CreateManyAsync(usersEntities, CancellationToken);

        // A failed batch stops here, so no statistics are created for any user in it.
        if (!result.IsOk()) return;

        var usersUserStat = datasList.Select(a => (a.Id, a.CompanyId));

        await _userStatService.CreateManyAsync(usersUserStat);
    }

    public async Task UpdateAsync(UpdateUserData data)
    {
        // A fresh entity built from the data rather than the stored user, so fields outside
        // UpdateUserData, such as the tokens, hold only what the constructor sets.
        var userEntity = new MonolithUser(data.UserId, data.CompanyId, data.Email)
        {
            FirstName = data.FirstName, SecondName = data.SecondName, RoleLevel = data.RoleLevel
        };

        await _monolithUserRepository.UpdateAsync(userEntity, CancellationToken);
    }

    /// <summary>
    /// The entity is built without RoleLevel in the data, so the role is kept from the stored user
    /// when it can be read.
    /// </summary>
    public async Task UpdateTokenAsync(UpdateUserTokenData data)
    {
        var userEntity = new MonolithUser(data.UserId, data.CompanyId, data.Email)
        {
            FirstName = data.FirstName, SecondName = data.SecondName, Token = data.Token,
            RefreshToken = data.RefreshToken
        };

        var storedResult = await _monolithUserRepository.ReadByIdAsync(data.UserId, CancellationToken, false);
        // If the stored user can't be read, the update still runs and the entity keeps its default
        // RoleLevel.
        if (storedResult.IsOk() && storedResult.Payload != null)
        {
            userEntity.RoleLevel = storedResult.Payload.RoleLevel;
        }

        await _monolithUserRepository.UpdateAsync(userEntity, CancellationToken);
    }

    public async Task UpdateRoleTypeAsync(Guid userId, Guid companyId, int roleLevel)
    {
        var userResult = await _monolithUserRepository.ReadByIdAsync(userId, CancellationToken, false);
        // A missing or unreadable user makes this call return without any write.
        if (!userResult.IsOk() || userResult.Payload == null)
        {
            return;
        }

        // Only the role changes; every other field is written back as it was read.
        userResult.Payload.RoleLevel = roleLevel;

        await _monolithUserRepository.UpdateAsync(userResult.Payload, CancellationToken);
    }

    /// <summary>
    /// Ownership moves before the user row is deleted, so printers, sources, jobs and archives are
    /// reassigned to NewUserId while the old user still exists. Each transfer step skips itself
    /// when its read fails or finds nothing.
    /// </summary>
    public virtual async Task DeleteAsync(DeleteUserServiceData data)
    {
        //1. Update Printers
        {
            var printersResult = await _printerRepository.ReadByUserIdAsync(data.UserId, CancellationToken, false);

            if (printersResult.IsOk() && printersResult.Payload != null && printersResult.Payload.Any())
            {
                var printersData = new UpdatePrintersUserData(printersResult.Payload, data.NewUserId);
                await _printerService.UpdateOwnerAsync(printersData);
            }
        }

        //2. Update Sources
        {
            var sourcesResult = await _sourceRepository.ReadByUserIdAsync(data.UserId, CancellationToken);

            if (sourcesResult.IsOk() && sourcesResult.Payload != null && sourcesResult.Payload.Any())
            {
                var sourcesData = new UpdateSourcesUserData(sourcesResult.Payload, data.NewUserId);
                await _sourceService.UpdateOwnerAsync(sourcesData);
            }
        }

        //3. Update Jobs
        {
            var jobsResult =
                await _jobRepository.ReadByUserIdAsync(data.UserId, default(JobQueryAdditions), false, CancellationToken);

            if (jobsResult.IsOk() && jobsResult.Payload != null && jobsResult.Payload.Any())
            {
                var jobsData = new UpdateJobsUserData(jobsResult.Payload, data.NewUserId);
                await _jobService.UpdateOwnerAsync(jobsData);
            }
        }

        //4. Update JobArchieves
        {
            var jobsArchievesResult = await _jobArchieveRepository.ReadByUserIdAsync(data.UserId, default, false);

            if (jobsArchievesResult.IsOk() && jobsArchievesResult.Payload != null &&
                jobsArchievesResult.Payload.Any())
            {
                // The archive records are passed with data.NewUserId as the new owner.
                var jobsArchievesData = new UpdateJobArchievesUser(jobsArchievesResult.Payload, data.NewUserId);
                await _jobArchieveService.UpdateJobsOwnerAsync(jobsArchievesData);
            }
        }

        //5. Update UserStats
        {
            // Both statistics records must exist. The old record's figures are added into the new
            // user's record, and the old record is deleted only after that merge. If either record
            // is missing, neither happens and the old record stays.
            var oldStat = await _userStatRepository.ReadByUserIdAsync(data.UserId);
            var newStatResult = await _userStatRepository.ReadByUserIdAsync(data.NewUserId);

            if (oldStat.IsOk() && oldStat.Payload != null
                               && newStatResult.IsOk() && newStatResult.Payload != null)
            {
                await _userStatService.UpdateAddFromAnotherAsync(oldStat.Payload, newStatResult.Payload);
                
                await _userStatService.DeleteAsync(oldStat.Payload.Id);
            }
        }

        //6. Delete User
        {
            // This runs whether or not the earlier steps found anything to move.
            await _monolithUserRepository.DeleteAsync(data.UserId, _cancellationService.CancellationToken);
        }

        //7. Disconnect user
        {
            // The hub connection is dropped last, after the user row is gone.
            await DisconnectUserAsync(data.UserId);
        }
    }

    /// <summary>
    /// All deletions start at once and run concurrently, with no order between users; Task.WhenAll
    /// completes when every one finishes and surfaces their exceptions.
    /// </summary>
    public virtual async Task DeleteAsync(IEnumerable<DeleteUserServiceData> datas) 
        => await Task.WhenAll(datas.Select(DeleteAsync));

    #endregion

    #region connection members

    /// <summary>
    /// There is no await inside, so the call runs synchronously and returns a completed task after
    /// asking the hub service to abort the user by id.
    /// </summary>
    public virtual async Task DisconnectUserAsync(Guid id) { _hubService.AbortUser(id); }

    #endregion
}

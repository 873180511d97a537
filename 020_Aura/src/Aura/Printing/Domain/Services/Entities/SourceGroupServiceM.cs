/*
 * Manages source groups through the repository and sends a hub event after each successful create,
 * update or delete. Every repository call receives the cancellation service's token. Single
 * creation rejects a name already used within the same company. Renaming keeps the old name when
 * no new one is given. Deleting a group first detaches its sources by setting their group to null
 * through the source service, then removes the group.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Hub;
using Aura.Printing.Domain.Repositories;
using Aura.Util;

namespace Aura.Printing.Domain.Services.Entities;

/// <summary>
/// IsVoid defaults to false, so callers create ordinary groups unless they set it explicitly.
/// </summary>
public record CreateSourceGroupData(string Name, string Description, Guid CompanyId, Guid? UserId, bool IsVoid = false);

public class SourceGroupServiceM : ISourceGroupServiceM
{
    private readonly ISourceGroupRepository _sourceGroupRepository;
    private readonly ISourceRepository _sourceRepository;
    private readonly IPrintingHubService _hubService;

    private readonly ICancellationService _cancellationService;

    private readonly ISourceServiceM _sourceService;

    /// <summary>
    /// The token is read on each access, so each repository call uses whatever token the
    /// cancellation service holds at that moment.
    /// </summary>
    private CancellationToken CancellationToken => _cancellationService.CancellationToken;

    public SourceGroupServiceM(
        ISourceGroupRepository sourceGroupRepository, 
        ISourceRepository sourceRepository, 
        IPrintingHubService hubService, 
        ICancellationService cancellationService, 
        ISourceServiceM sourceService)
    {
        _sourceGroupRepository = sourceGroupRepository;
        _sourceRepository = sourceRepository;
        _hubService = hubService;
        _cancellationService = cancellationService;
        _sourceService = sourceService;
    }

    public virtual async Task<RequestResult<SourceGroup>> CreateAsync(CreateSourceGroupData data)
    {
        var inRepoGroup = await _sourceGroupRepository.ReadSourceGroupByNameAsync(data.Name, data.CompanyId, CancellationToken);

        // An Ok lookup with a payload means the name is already taken in this company, so creation
        // stops with a Conflict that carries a message.
        if (inRepoGroup.Status.Equals(DbRequestStatus.Ok) && inRepoGroup.Payload != null)
        {
            return new RequestResult<SourceGroup>(DbRequestStatus.Conflict, null, "A group with the same name already exists");
        }
        
        // Any other non-Ok lookup status also returns Conflict, without a message, so a failed
        // name check blocks creation.
        if (!inRepoGroup.Status.Equals(DbRequestStatus.Ok))
        {
            return new RequestResult<SourceGroup>(DbRequestStatus.Conflict);
        }
        
        var createRes = await _sourceGroupRepository.CreateAsync(data.CompanyId, data.UserId, data.Name, data.Description, data.IsVoid, CancellationToken);

        if (!createRes.IsOk() || createRes.Payload == null)
        {
            return createRes;
        }

        _hubService.OnAddSourceGroup(createRes.Payload);

        return createRes;
    }

    /// <summary>
    /// Unlike CreateAsync, bulk creation performs no name check; it only sends one add event per
    /// created group.
    /// </summary>
    public async Task<RequestResult<IEnumerable<SourceGroup>>> CreateManyAsync(IEnumerable<CreateSourceGroupData> datas)
    {
        var sourceGroupCreationRes = await _sourceGroupRepository.CreateManyAsync(datas);
        
        if (!sourceGroupCreationRes.IsOk() || sourceGroupCreationRes.Payload == null)
        {
            return sourceGroupCreationRes;
        }

        foreach (var newGroup in sourceGroupCreationRes.Payload)
        {
            _hubService.OnAddSourceGroup(newGroup);
        }

        return sourceGroupCreationRes;
    }

    /// <summary>
    /// A null newName keeps the current name, but the description is always replaced. A failed or
    /// empty read returns Conflict instead of the read result.
    /// </summary>
    public virtual async Task<RequestResult<SourceGroup>> UpdateNamingAsync(Guid groupId, string? newName, string newDescription)
    {
        var inRepoGroup = await _sourceGroupRepository.ReadByIdAsync(groupId, CancellationToken);

        if (!inRepoGroup.IsOk() || inRepoGroup.Payload == null)
        {
            return new RequestResult<SourceGroup>(DbRequestStatus.Conflict);
        }
        
        if (newName != null)
        {
            inRepoGroup.Payload.Name = newName;
        }
        
        inRepoGroup.Payload.Description = newDescription;

        return await UpdategAsync(inRepoGroup.Payload);
    }

    /// <summary>
    /// Saves the group and sends the update event with the entity the repository returned.
    /// </summary>
    public virtual async Task<RequestResult<SourceGroup>> UpdategAsync(SourceGroup group)
    {
        var res = await _sourceGroupRepository.UpdateAsync(group, CancellationToken);

        if (!res.IsOk() || res.Payload == null)
        {
            return res;
        }

        _hubService.OnUpdateSourceGroup(res.Payload);

        return res;
    }

    public virtual async Task<RequestResult<SourceGroup>> DeleteAsync(Guid sourseGroupId)
    {
        var groupSourcesRes = await _sourceRepository.ReadByGroupIdAsync(sourseGroupId, CancellationToken);

        // A failed read or an empty list skips the detaching step, and deletion continues
        // regardless.
        var hasGroupSources = groupSourcesRes.IsOk()
                              && groupSourcesRes.Payload != null
                              && groupSourcesRes.Payload.Any();

        if (hasGroupSources)
        {
            // Every source in the group gets a null group before the group is removed; the result
            // of this call is not checked.
            await _sourceService.UpdateGroupAsync(groupSourcesRes.Payload!, null);
        }
        
        var res = await _sourceGroupRepository.DeleteAsync(sourseGroupId, CancellationToken);

        if (!res.IsOk() || res.Payload == null)
        {
            return res;
        }
        
        // The delete event is sent only when the repository returns the deleted group.
        _hubService.OnDeleteSourceGroup(res.Payload);

        return res;
    }
}

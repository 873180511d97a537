/*
 * Wraps repository operations on global notifications and tells the hub service about each
 * affected notification after the repository reports success. A result that is not Ok, or has a
 * null payload, is returned unchanged and causes no hub calls. The delete-by-id variants read the
 * notifications first, then hand them to the entity delete methods, so all deletes share one hub
 * path.
 */
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Repositories;
using Aura.Util;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Services.Entities;

public class GlobalNotificationServiceM : IGlobalNotificationServiceM
{
    private readonly IGlobalNotificationRepository _globalNotificationRepository;
    private readonly IMonolithHubService _hubService;

    public GlobalNotificationServiceM(IGlobalNotificationRepository globalNotificationRepository,
        IMonolithHubService hubService)
    {
        _globalNotificationRepository = globalNotificationRepository;
        _hubService = hubService;
    }

    public async Task<RequestResult<GlobalNotification>> CreateAsync(GlobalNotificationData data)
    {
        var result = await _globalNotificationRepository.CreateAsync(data);
        // Hub calls happen only when the status is Ok and a payload exists; otherwise the
        // repository result passes through as it is.
        if (result.Status != DbRequestStatus.Ok || result.Payload == null) return result;
        _hubService.OnCreateGlobalNotification(result.Payload);
        return result;
    }

    public async Task<RequestResult<IEnumerable<GlobalNotification>>> CreateManyAsync(
        IEnumerable<GlobalNotificationData> data)
    {
        var result = await _globalNotificationRepository.CreateManyAsync(data);
        if (result.Status != DbRequestStatus.Ok || result.Payload == null) return result;
        // One hub call per notification returned by the repository, not per input item.
        foreach (var gn in result.Payload)
        {
            _hubService.OnCreateGlobalNotification(gn);
        }

        return result;
    }

    public async Task<RequestResult<GlobalNotification>> DeleteAsync(GlobalNotification gn)
    {
        var result = await _globalNotificationRepository.DeleteAsync(gn);
        if (result.Status != DbRequestStatus.Ok || result.Payload == null) return result;
        // The hub receives the entity returned by the repository, not the argument.
        _hubService.OnDeleteGlobalNotification(result.Payload);
        return result;
    }

    public async Task<RequestResult<IEnumerable<GlobalNotification>>> DeleteAsync(
        IEnumerable<GlobalNotification> gn)
    {
        var result = await _globalNotificationRepository.DeleteAsync(gn);
        if (result.Status != DbRequestStatus.Ok || result.Payload == null) return result;
        foreach (var notification in result.Payload)
        {
            _hubService.OnDeleteGlobalNotification(notification);
        }
        
        return result;
    }

    public async Task<RequestResult<GlobalNotification>> DeleteByIdAsync(Guid id)
    {
        var eResult = await _globalNotificationRepository.ReadAsync(id);
        if (!eResult.IsOk() || eResult.Payload == null)
            return new RequestResult<GlobalNotification>(DbRequestStatus.NotFound, null, "Not found");
        return await DeleteAsync(eResult.Payload);
    }

    public async Task<RequestResult<IEnumerable<GlobalNotification>>> DeleteByIdsAsync(IEnumerable<Guid> ids)
    {
        var ePayload = await _globalNotificationRepository.ReadByIdsAsync(ids);
        // The delete goes ahead with whatever set the read returned, and any failed read becomes
        // NotFound.
        if (!ePayload.IsOk() || ePayload.Payload == null)
            return new RequestResult<IEnumerable<GlobalNotification>>(DbRequestStatus.NotFound, null, "Not found");
        return await DeleteAsync(ePayload.Payload);
    }

    public async Task<RequestResult<GlobalNotification>> UpdateAsync(GlobalNotification gn)
    {
        var result = await _globalNotificationRepository.UpdateAsync(gn);
        if (result.Status != DbRequestStatus.Ok || result.Payload == null) return result;
        // Unlike the bulk overload, this passes the argument to the hub rather than the
        // repository's payload.
        _hubService.OnUpdateGlobalNotification(gn);
        return result;
    }

    public async Task<RequestResult<IEnumerable<GlobalNotification>>> UpdateAsync(
        IEnumerable<GlobalNotification> gn)
    {
        var result = await _globalNotificationRepository.UpdateAsync(gn);
        if (result.Status != DbRequestStatus.Ok || result.Payload == null) return result;
        foreach (var notification in result.Payload)
        {
            _hubService.OnUpdateGlobalNotification(notification);
        }

        return result;
    }
}

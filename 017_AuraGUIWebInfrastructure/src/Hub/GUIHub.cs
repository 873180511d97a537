/*
 * Exposes SignalR methods that let a connected client join or leave per-company progress groups
 * for generation, geometry loading, upload and download. Each method passes the caller's Context
 * and the company id to the injected hub service, which owns group naming, so the groups joined
 * here match the ones that service broadcasts to. Hub instances are created per call, so shared
 * state lives in the singleton storage and service.
 */
using System;
using System.Threading.Tasks;
using Aura.GUI.Web.Contract.HubClient;
using Aura.GUI.Web.Domain.Hub;
using Aura.Util.Hubs;

namespace Aura.GUI.Web.Infrastructure.Hub;

public class GUIHub : BaseHub<IGUIHubClient>
{
    private readonly IGUIHubService _hubService;

    public GUIHub(GUIHubConnectionStorage storage, IGUIHubService hubService) : base(storage)
    {
        _hubService = hubService;
    }

    /// <summary>
    /// Context identifies the calling connection, so only that connection joins the group.
    /// </summary>
    public async Task AddToGenerationProgressGroup(Guid companyId)
    {
        await _hubService.AddToGenerationProgressGroupAsync(Context, companyId);
    }

    public async Task DeleteFromGenerationProgressGroup(Guid companyId)
    {
        await _hubService.DeleteFromGenerationProgressGroupAsync(Context, companyId);
    }

    public async Task AddToLoadGeometryProgressGroupAsync(Guid companyId)
    {
        await _hubService.AddToLoadGeometryProgressGroupAsync(Context, companyId);
    }

    public async Task DeleteFromLoadGeometryProgressGroupAsync(Guid companyId)
    {
        await _hubService.DeleteFromLoadGeometryProgressGroupAsync(Context, companyId);
    }

    public async Task AddToUploadProgressGroup(Guid companyId)
    {
        await _hubService.AddToUploadProgressGroupAsync(Context, companyId);
    }

    public async Task DeleteFromUploadProgressGroup(Guid companyId)
    {
        await _hubService.DeleteFromUploadProgressGroupAsync(Context, companyId);
    }

    public async Task AddToDownloadProgressGroup(Guid companyId)
    {
        await _hubService.AddToDownloadProgressGroupAsync(Context, companyId);
    }

    public async Task DeleteFromDownloadProgressGroup(Guid companyId)
    {
        await _hubService.DeleteFromDownloadProgressGroupAsync(Context, companyId);
    }
}

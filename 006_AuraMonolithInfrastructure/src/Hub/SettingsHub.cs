/*
 * SignalR hub that lets an authenticated caller join or leave one of five settings groups:
 * projects, plastics, composites, printers and profiles. Each method requires authorization and
 * passes the caller's Context to the matching service method. That service method picks the group
 * and performs the membership change. The hub keeps no state beyond the service reference, and it
 * hands its own connection storage type to the base class.
 */
using Aura.Monolith.API.Contract.HubClient;
using Aura.Monolith.Domain.Hub;
using Aura.Util.Hubs;
using Microsoft.AspNetCore.Authorization;

namespace Aura.Monolith.Infrastructure.Hub;

public class SettingsHub : BaseHub<ISettingsHubClient>
{
    private readonly ISettingsHubService _hubService;

    /// <summary>
    /// Takes the settings-specific storage class, a different type from the one used by the
    /// monolith hub service.
    /// </summary>
    public SettingsHub(SettingsHubConnectionStorage storage, ISettingsHubService hubService) :
        base(storage)
    {
        _hubService = hubService;
    }

    /// <summary>
    /// Each Add method has a matching Delete method. The hub does nothing when a connection closes,
    /// so any leaving happens through those calls or the service.
    /// </summary>
    [Authorize]
    public async Task AddToProjectGroup()
    {
        await _hubService.AddToProjectGroupAsync(Context);
    }

    [Authorize]
    public async Task DeleteFromProjectGroup()
    {
        await _hubService.DeleteFromProjectGroupAsync(Context);
    }

    [Authorize]
    public async Task AddToPlasticGroup()
    {
        await _hubService.AddToPlasticGroupAsync(Context);
    }

    [Authorize]
    public async Task DeleteFromPlasticGroup()
    {
        await _hubService.DeleteFromPlasticGroupAsync(Context);
    }

    [Authorize]
    public async Task AddToCompositeGroup()
    {
        await _hubService.AddToCompositeGroupAsync(Context);
    }

    [Authorize]
    public async Task DeleteFromCompositeGroup()
    {
        await _hubService.DeleteFromCompositeGroupAsync(Context);
    }

    [Authorize]
    public async Task AddToPrinterGroup()
    {
        await _hubService.AddToPrinterGroupAsync(Context);
    }

    [Authorize]
    public async Task DeleteFromPrinterGroup()
    {
        await _hubService.DeleteFromPrinterGroupAsync(Context);
    }

    [Authorize]
    public async Task AddToProfileGroup()
    {
        await _hubService.AddToProfileGroupAsync(Context);
    }

    [Authorize]
    public async Task DeleteFromProfileGroup()
    {
        await _hubService.DeleteFromProfileGroupAsync(Context);
    }
}

/*
 * SignalR hub methods that add the calling connection to an admin group or remove it, by passing
 * the caller's Context to MonolithHubService; the connection storage is handed to the base hub.
 */
using System.Diagnostics.CodeAnalysis;
using Aura.Monolith.API.Contract.HubClients;
using Aura.Util.Hubs;
using Microsoft.AspNetCore.Authorization;

namespace Aura.Monolith.Infrastructure.Hub;

[ExcludeFromCodeCoverage]
public class MonolithHub : BaseHub<IMonolithHubClient>
{
    private readonly MonolithHubService _hubService;

    public MonolithHub(
        MonolithHubConnectionStorage storage,
        MonolithHubService hubService)
        : base(storage)
    {
        _hubService = hubService;
    }

    /// <summary>
    /// Only callers in the AuraAdmin role may join the group.
    /// </summary>
    [Authorize(Roles = "AuraAdmin")]
    public async Task AddToAuraAdminUserGroup()
    {
        await _hubService.AddToAuraAdminGroup(Context);
    }

    /// <summary>
    /// Any authenticated caller may leave, whatever its role.
    /// </summary>
    [Authorize]
    public async Task DeleteFromAuraAdminUserGroup()
    {
        await _hubService.DeleteFromAuraAdminGroup(Context);
    }

}

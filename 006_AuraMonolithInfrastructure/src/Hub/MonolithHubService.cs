/*
 * Pushes global notification events to SignalR clients of the monolith hub and moves callers in
 * and out of one admin group. Each handler first converts the notification with the injected
 * mapper, then sends it through the hub context. Creations reach every client only when the
 * notification reports itself relevant, and otherwise just the admin group. Updates, deletions and
 * became-relevant events always go to all clients. Group changes use the inherited helpers, with
 * the name taken from HubData.
 */
using Aura.Monolith.API.Contract.HubClients;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Mappers;
using Aura.Util.Hubs;
using Microsoft.AspNetCore.SignalR;

namespace Aura.Monolith.Infrastructure.Hub;

public class MonolithHubService : BaseHubService<MonolithHub, IMonolithHubClient>,
    IMonolithHubService
{
    private readonly IGlobalNotificationMapper _globalNotificationMapper;

    public MonolithHubService(IHubContext<MonolithHub, IMonolithHubClient> hubContext,
        IGlobalNotificationMapper globalNotificationMapper,
        MonolithHubConnectionStorage hubConnectionStorage) : base(hubContext,
        hubConnectionStorage)
    {
        _globalNotificationMapper = globalNotificationMapper;
    }

    /// <summary>
    /// Membership belongs to the caller's connection, and the group name comes from HubData. Joins
    /// and the admin-only sends in OnCreateGlobalNotification therefore target the same group.
    /// </summary>
    public async Task AddToAuraAdminGroup(HubCallerContext context)
    {
        await AddToGroup(context, HubData.GetAuraAdminGroupName());
    }

    public async Task DeleteFromAuraAdminGroup(HubCallerContext context)
    {
        await DeleteFromGroup(context, HubData.GetAuraAdminGroupName());
    }

    public async Task OnCreateGlobalNotification(GlobalNotification gn)
    {
        // Mapping runs before the branch, so both audiences get the same payload.
        var mapped = _globalNotificationMapper.Map(gn);
        if (gn.IsRelevant())
        {
            await HubContext.Clients.All.ReceiveCreateGlobalNotification(mapped);
        }
        else
        {
            // For a notification that is not relevant, only admin group members hear about the
            // creation. Everyone else is reached later through the became-relevant, update or
            // delete events.
            await HubContext.Clients.Group(HubData.GetAuraAdminGroupName())
                .ReceiveCreateGlobalNotification(mapped);
        }
    }

    public async Task OnUpdateGlobalNotification(GlobalNotification gn)
    {
        var mapped = _globalNotificationMapper.Map(gn);
        await HubContext.Clients.All.ReceiveUpdateGlobalNotification(mapped);
    }

    public async Task OnDeleteGlobalNotification(GlobalNotification gn)
    {
        var mapped = _globalNotificationMapper.Map(gn);
        await HubContext.Clients.All.ReceiveDeleteGlobalNotification(mapped);
    }

    public async Task OnBecameRelevantGlobalNotification(GlobalNotification gn)
    {
        var mapped = _globalNotificationMapper.Map(gn);
        await HubContext.Clients.All.ReceiveBecameRelevantGlobalNotification(mapped);
    }
}

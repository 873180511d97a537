/*
 * A base for services that change SignalR group membership from outside a hub, keeping
 * BaseHubConnectionStorage and the hub's group manager in step. Each group method first updates
 * the storage on a thread-pool thread and then awaits the matching IHubContext group calls. The
 * storage therefore changes even if a later SignalR call fails. Removing a group from all contexts
 * only reaches the connection ids the storage returns.
 */
using Microsoft.AspNetCore.SignalR;

namespace Aura.Util.Hubs;

public abstract class BaseHubService<THub, TClient>
    where THub : BaseHub<TClient>
    where TClient : class, IHubClient
{
    protected readonly IHubContext<THub, TClient> HubContext;
    protected readonly BaseHubConnectionStorage HubConnectionStorage;

    protected BaseHubService(IHubContext<THub, TClient> hubContext, BaseHubConnectionStorage hubConnectionStorage)
    {
        HubContext = hubContext;
        HubConnectionStorage = hubConnectionStorage;
    }

    protected async Task AddToGroup(HubCallerContext context, string groupName)
    {
        // Task.Run moves the storage call, which takes a lock, off the caller's thread.
        await Task.Run(() => HubConnectionStorage.AddToGroup(context, groupName));
        await HubContext.Groups.AddToGroupAsync(context.ConnectionId, groupName);
    }

    protected async Task AddToGroups(HubCallerContext context, params string[] groupNames)
    {
        await Task.Run(() => HubConnectionStorage.AddToGroups(context, groupNames));
        // Each group is added by its own call, and all the calls run at once.
        await Task.WhenAll(groupNames.Select(a => HubContext.Groups.AddToGroupAsync(context.ConnectionId, a)));
    }

    protected async Task DeleteFromGroup(HubCallerContext context, string groupName)
    {
        await Task.Run(() => HubConnectionStorage.DeleteFromGroup(context, groupName));
        await HubContext.Groups.RemoveFromGroupAsync(context.ConnectionId, groupName);
    }

    protected async Task DeleteFromGroups(HubCallerContext context, params string[] groupNames)
    {
        await Task.Run(() => HubConnectionStorage.DeleteFromGroups(context, groupNames));
        await Task.WhenAll(groupNames.Select(a => HubContext.Groups.RemoveFromGroupAsync(context.ConnectionId, a)));
    }

    protected async Task DeleteAllContextsFromGroup(string groupName)
    {
        await Task.WhenAll((await Task.Run(() => HubConnectionStorage.DeleteAllContextsFromGroup(groupName)))
            .Select(a => HubContext.Groups.RemoveFromGroupAsync(a, groupName)));
    }

    public virtual async Task AbortUser(Guid userId)
    {
        // The storage call runs synchronously, so the returned task is already complete.
        HubConnectionStorage.AbortUser(userId);
    }
}

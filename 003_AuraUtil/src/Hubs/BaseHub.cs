/*
 * A base SignalR hub that records each new connection in the shared BaseHubConnectionStorage and
 * drops it again on disconnect. Derived hubs share that storage with BaseHubService, which changes
 * group membership from outside the hub.
 */
using Microsoft.AspNetCore.SignalR;

namespace Aura.Util.Hubs;

public abstract class BaseHub<TClient> : Hub<TClient>
    where TClient : class, IHubClient
{
    private readonly BaseHubConnectionStorage _connectionStorage;
    protected bool ConnectionAuthenticated;

    public BaseHub(BaseHubConnectionStorage storage)
    {
        _connectionStorage = storage;
    }

    public override async Task OnConnectedAsync()
    {
        await base.OnConnectedAsync();
        // An expiry of DateTimeOffset.MaxValue keeps the entry until an Update gives it an earlier
        // time.
        _connectionStorage.Add(Context, DateTimeOffset.MaxValue);
    }

    public override async Task OnDisconnectedAsync(Exception? exception)
    {
        _connectionStorage.Delete(Context);
        await base.OnDisconnectedAsync(exception);
    }
}

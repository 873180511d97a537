namespace Aura.Util.Hubs;

/// <summary>
/// Common base of the typed SignalR client interfaces that BaseHub and BaseHubService take; the
/// messages themselves are declared by each hub's own client interface.
/// </summary>
public interface IHubClient
{
}

namespace Aura.Util.Hubs;

/// <summary>
/// Common base of the typed hub client interfaces that the hubs and hub services are built on.
/// </summary>
public interface IHubClient
{
}

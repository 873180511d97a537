/*
 * Connection storage for the settings hub, starting its inherited Timer on construction.
 */
using Aura.Util.Hubs;

namespace Aura.Monolith.Infrastructure.Hub;

public class SettingsHubConnectionStorage : BaseHubConnectionStorage
{
    public SettingsHubConnectionStorage()
    {
        Timer.Start();
    }
}

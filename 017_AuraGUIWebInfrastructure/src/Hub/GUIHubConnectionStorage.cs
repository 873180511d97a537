/*
 * Starts the inherited Timer as soon as the storage is constructed.
 */
using Aura.Util.Hubs;

namespace Aura.GUI.Web.Infrastructure.Hub;

public class GUIHubConnectionStorage : BaseHubConnectionStorage
{
    public GUIHubConnectionStorage()
    {
        Timer.Start();
    }
}

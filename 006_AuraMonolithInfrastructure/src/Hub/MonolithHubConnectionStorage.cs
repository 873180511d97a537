/*
 * Connection storage whose inherited Timer starts as soon as it is constructed.
 */
using Aura.Util.Hubs;

namespace Aura.Monolith.Infrastructure.Hub;

public class MonolithHubConnectionStorage: BaseHubConnectionStorage
{
    public MonolithHubConnectionStorage()
    {
        Timer.Start();
    }
}

/*
 * Starts the inherited Timer as soon as the identity hub's connection storage is constructed.
 */
using Aura.Util.Hubs;

namespace Aura.Identity.Infrastructure.Hub
{
    public class IdentityHubConnectionStorage : BaseHubConnectionStorage
    {
        public IdentityHubConnectionStorage() : base()
        {
            Timer.Start();
        }
    }
}

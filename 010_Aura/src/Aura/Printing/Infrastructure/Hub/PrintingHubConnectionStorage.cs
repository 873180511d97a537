/*
 * Adds to BaseHubConnectionStorage only by starting its inherited Timer during construction.
 */
using Aura.Util.Hubs;

namespace Aura.Printing.Infrastructure.Hub;

public class PrintingHubConnectionStorage: BaseHubConnectionStorage
{
    public PrintingHubConnectionStorage()
    {
        // Callers need no separate start step after constructing an instance.
        Timer.Start();
    }
}

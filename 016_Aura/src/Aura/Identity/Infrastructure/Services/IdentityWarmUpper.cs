using Microsoft.Extensions.Hosting;

namespace Aura.Identity.Infrastructure.Services;

/// <summary>
/// WarmUp service
/// </summary>
public class IdentityWarmUpper : IHostedService
{
    /// <summary>
    /// Start and Stop both complete immediately without doing any work.
    /// </summary>
    public IdentityWarmUpper()
    {
    }

    /// <summary>
    /// Starts the service
    /// </summary>
    public async Task StartAsync(CancellationToken cancellationToken)
    {
    }

    /// <summary>
    /// Stops the service
    /// </summary>
    public async Task StopAsync(CancellationToken cancellationToken)
    {
    }
}

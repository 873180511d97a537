using Aura.Monolith.Domain.Services;
using Aura.Monolith.Domain.Services.Entities;
using Aura.Util.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using NLog;

namespace Aura.Monolith.Infrastructure.Services;

/// <summary>
/// Electron 시작 Monolith 프로세스에서 첫 유저 프로젝트 캐시를 정리하는 서비스
/// </summary>
public class StartupProjectCacheCleanerService : IHostedService
{
    private static readonly TimeSpan RetryDelay = TimeSpan.FromSeconds(10);
    private const int MaxRetries = 30;

    private readonly Logger _logger;
    private readonly IServiceScopeFactory _serviceScopeFactory;
    private readonly IServiceForScoped _serviceForScoped;
    private Task? _worker;
    private CancellationTokenSource? _stopping;

    public StartupProjectCacheCleanerService(IServiceScopeFactory serviceScopeFactory, IServiceForScoped serviceForScoped)
    {
        _logger = LogManager.GetCurrentClassLogger();
        _serviceScopeFactory = serviceScopeFactory;
        _serviceForScoped = serviceForScoped;
    }

    public Task StartAsync(CancellationToken cancellationToken)
    {
        // Cancelled by the stop as well as by an aborted start, so the retries end with the host.
        _stopping = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        _worker = Task.Run(() => RunAsync(_stopping.Token), cancellationToken);
        return Task.CompletedTask;
    }

    public async Task StopAsync(CancellationToken cancellationToken)
    {
        if (_worker == null)
            return;

        _stopping!.Cancel();
        await Task.WhenAny(_worker, Task.Delay(Timeout.Infinite, cancellationToken));
    }

    private async Task RunAsync(CancellationToken cancellationToken)
    {
        for (var attempt = 1; attempt <= MaxRetries && !cancellationToken.IsCancellationRequested; attempt++)
        {
            try
            {
                using var scope = _serviceScopeFactory.CreateScope();
                var userService = _serviceForScoped.GetInstance<IUserServiceM>(scope.ServiceProvider);
                var projectService = _serviceForScoped.GetInstance<IProjectService>(scope.ServiceProvider);
                var user = await userService.ReadFirstUserAsync();
                if (user.IsOk() && user.Payload != null)
                {
                    await projectService.RemoveProjectCacheAsync(user.Payload.CompanyId, user.Payload.Id);
                    _logger.Info($"Startup project cache cleaned for user {user.Payload.Id}");
                    return;
                }
            }
            catch (Exception exception)
            {
                _logger.Warn(exception, "Startup project cache clean attempt failed");
            }

            try
            {
                await Task.Delay(RetryDelay, cancellationToken);
            }
            catch (OperationCanceledException exception)
            {
                Console.WriteLine($"Startup project cache cleaner canceled: {exception.Message}");
                return;
            }
        }

        _logger.Warn("Startup project cache cleaner stopped before finding a valid first user");
    }
}

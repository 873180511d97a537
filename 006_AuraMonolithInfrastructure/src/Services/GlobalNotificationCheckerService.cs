/*
 * Runs a background check every 30 seconds that deletes expired global notifications and pushes
 * newly relevant ones to users through the hub service. StartAsync creates and starts the timer,
 * each Elapsed tick calls OnHeartbeat, StopAsync halts the timer and Dispose releases it. Each
 * tick opens its own dependency-injection scope, so the repository, notification service and hub
 * service are resolved fresh per tick. The scope factory, the scope helper and the cancellation
 * service are shared by all ticks.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Services.Entities;
using Aura.Util;
using Aura.Util.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace Aura.Monolith.Infrastructure.Services;

public class GlobalNotificationCheckerService : IHostedService, IDisposable
{
    private readonly IServiceScopeFactory _serviceScopeFactory;
    private readonly IServiceForScoped _serviceForScoped;
    private readonly ICancellationService _cancellationService;
    /// <summary>
    /// Tick interval in milliseconds; it also sets the length of the lookahead window in
    /// OnHeartbeat.
    /// </summary>
    private const int HEART_BEAT = 30000;
    private System.Timers.Timer _timer;
    private CancellationToken _cancellationToken => _cancellationService.CancellationToken;

    public GlobalNotificationCheckerService(
        IServiceScopeFactory serviceScopeFactory,
        IServiceForScoped serviceForScoped,
        ICancellationService cancellationService)
    {
        _serviceScopeFactory = serviceScopeFactory;
        _serviceForScoped = serviceForScoped;
        _cancellationService = cancellationService;
    }

    public async Task StartAsync(CancellationToken cancellationToken)
    {
        // System.Timers.Timer repeats by default, so Elapsed fires every HEART_BEAT milliseconds
        // until stopped.
        _timer = new System.Timers.Timer(HEART_BEAT);
        // tell the timer to raise the Elapsed event only next time interval elapses
        _timer.Start();
        _timer.Elapsed += OnHeartbeat;
    }

    public void OnHeartbeat(object sender, System.Timers.ElapsedEventArgs e)
    {
        // The work runs on the thread pool, and the timer callback blocks until it finishes or the
        // shared cancellation token is cancelled.
        Task.Run(async () =>
        {
            // Disposing the scope when the lambda ends releases the scoped services resolved
            // below.
            using var scope = _serviceScopeFactory.CreateScope();
            var globalNotificationsRepository = _serviceForScoped.GetInstance<IGlobalNotificationRepository>(scope.ServiceProvider);
            var globalNotificationServiceM = _serviceForScoped.GetInstance<IGlobalNotificationServiceM>(scope.ServiceProvider);
            var monolithHubService = _serviceForScoped.GetInstance<IMonolithHubService>(scope.ServiceProvider);
            var from = DateTime.UtcNow;
            // Integer division 30000 / 1000 gives 30, so the window runs from now to 30 seconds
            // later, one tick ahead.
            var to = from.AddSeconds(HEART_BEAT / 1000);
            // delete expired
            var expiredGNs = await globalNotificationsRepository.ReadAllExpired();
            var relevantGns = await globalNotificationsRepository.ReadAllRelevantAsync(from, to);
            // If either read fails or has a null payload, the tick ends without deleting or
            // notifying anything.
            if (!expiredGNs.IsOk() || expiredGNs.Payload == null || !relevantGns.IsOk() || relevantGns.Payload == null)
            {
                return;
            }
            await globalNotificationServiceM.DeleteAsync(expiredGNs.Payload);
            // notify users with new relevant global notifications
            foreach (var relevantGN in relevantGns.Payload)
            {
                // Invoked once for each notification returned for the current window.
                monolithHubService.OnBecameRelevantGlobalNotification(relevantGN);   
            }
            
        }, _cancellationToken).Wait(_cancellationToken);
    }

    public async Task StopAsync(CancellationToken cancellationToken)
    {
        // stop timer
        _timer?.Stop();
    }

    public void Dispose()
    {
        _timer?.Dispose();
    }
}

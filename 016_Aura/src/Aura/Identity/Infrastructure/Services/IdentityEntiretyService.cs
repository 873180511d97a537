/*
 * Runs identity cleanup in the background, once at startup and then every three minutes. Each run
 * deletes forgot-password entries older than the configured minutes and login sessions older than
 * the configured refresh-token days. It then notifies the hub about each removed session, together
 * with its user's company. The outer service owns only the timer. The nested helper holds the
 * settings and a busy flag, and it opens a fresh service scope on each run to get the scoped
 * repositories and hub service.
 */
using Aura.Identity.Domain.Configurations;
using Aura.Identity.Domain.Entities;
using Aura.Identity.Domain.Hub;
using Aura.Identity.Domain.Repositories;
using Aura.Identity.Domain.Services;
using Aura.Util;
using Aura.Util.Services;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System.Timers;
using Timer = System.Timers.Timer;

namespace Aura.Identity.Infrastructure.Services;

/// <summary>
/// <see cref="IHostedService"/> for entity operations
/// </summary>
public class IdentityEntiretyService : IHostedService, IDisposable
{
    /// <summary>
    /// The class is responsible for login sessions and forgot passwords functionality
    /// </summary>
    public class IdentityEntiretyServiceHelper
    {
        private readonly ICancellationService _cancellationService;
        private readonly IServiceScopeFactory _serviceScopeFactory;
        private readonly IServiceForScoped _serviceForScoped;

        private readonly AuthenticationSettings _authenticationSettings;

        /// <summary>
        /// Set while a run is in progress, so a tick that fires before the previous run finishes
        /// returns at once.
        /// </summary>
        private bool _inProcess;
        /// <summary>
        /// Ctor
        /// </summary>
        public IdentityEntiretyServiceHelper(ICancellationService cancellationService, IServiceScopeFactory serviceScopeFactory, IServiceForScoped serviceForScoped, IConfiguration configuration, IConfigurationService configurationService)
        {
            _cancellationService = cancellationService;
            _serviceScopeFactory = serviceScopeFactory;
            _serviceForScoped = serviceForScoped;

            _authenticationSettings = configurationService.GetSectionAuthenticationSettings(configuration);
        }

        /// <summary>
        /// Timer elapsed event handler
        /// </summary>
        public void OnHeartbeat(object sender, ElapsedEventArgs e)
        {
            if (_inProcess)
            {
                return;
            }

            _inProcess = true;
            try
            {

            // A new scope for each run keeps the scoped repositories short-lived, while the helper
            // lives as long as the service.
            using var scope = _serviceScopeFactory.CreateScope();

            var userRepo = _serviceForScoped.GetInstance<IUserRepository>(scope.ServiceProvider);
            // TimeSpan(days, hours, minutes, seconds): a setting of 30 gives 30 minutes.
            var forgotMinutes = new TimeSpan(0, 0, _authenticationSettings.ForgotPasswordExpirationMinutes, 0);
            // .Result blocks the timer thread until the delete finishes, and the result is
            // discarded.
            _ = userRepo.DeleteExpiredForgotTimeAsync(forgotMinutes).Result;

            var loginSessionRepository = _serviceForScoped.GetInstance<ILoginSessionRepository>(scope.ServiceProvider);
            var hubService = _serviceForScoped.GetInstance<IIdentityHubService>(scope.ServiceProvider);

            // This time the setting is in days: 7 gives seven days.
            var forRefreshToken = new TimeSpan(_authenticationSettings.ExpirationDaysRefreshToken, 0, 0, 0);
            var result = loginSessionRepository.DeleteExpiredSessionsAsync(forRefreshToken, _cancellationService.CancellationToken).Result;
            if (result.IsOk() && result.Payload != null && result.Payload.Any())
            {
                // Distinct ensures that a user with several expired sessions is read only once.
                var userIds = result.Payload.Select(a => a.UserId).Distinct();
                var resultUsers = userRepo.ReadByIdsAsync(userIds, false).Result;
                if (resultUsers.IsOk() && resultUsers.Payload != null)
                {
                    // Pairs each deleted session with its user's company. First requires every
                    // session's user to be among the users read.
                    var hubUpdateTasks = result.Payload.Select(a => new { ls = a, companyId = resultUsers.Payload.First(b => b.Id == a.UserId).CompanyId }).ToList();
                    if (resultUsers.IsOk())
                    {
                        // Starts all hub notifications together and blocks until every one has
                        // finished.
                        Task.WaitAll(hubUpdateTasks.Select(obj => hubService.OnDeleteLoginSession(obj.ls, obj.companyId)).ToArray());
                    }
                }
            }
            }
            finally
            {
                // Cleared in finally so that a failed run does not block all later ticks.
                _inProcess = false;
            }
        }

    }

    /// <summary>
    /// 3 * 60 * 1000 = 180000 ms, which is one tick every three minutes.
    /// </summary>
    private const int HEART_BEAT = 3 * 60 * 1000; //milliseconds 

    private Timer _timer = new(HEART_BEAT);
    private readonly IdentityEntiretyServiceHelper _helper;

    /// <summary>
    /// Ctor
    /// </summary>
    public IdentityEntiretyService(ICancellationService cancellationService, IServiceScopeFactory serviceScopeFactory, IServiceForScoped serviceForScoped, IConfiguration configuration, IConfigurationService configurationService)
    {
        _helper = new IdentityEntiretyServiceHelper(cancellationService, serviceScopeFactory, serviceForScoped, configuration, configurationService);
    }

    /// <summary>
    /// Method that starts the service
    /// </summary>
    /// <returns><see cref="Task"/></returns>
    public async Task StartAsync(CancellationToken cancellationToken)
    {
        //Run at start
        await Task.Run(() => _helper.OnHeartbeat(this, null!), cancellationToken);

        // The first cleanup above has finished by this point. From here a fresh timer raises
        // Elapsed on a thread-pool thread every HEART_BEAT ms.
        _timer = new Timer(HEART_BEAT);
        _timer.Elapsed += _helper.OnHeartbeat;
        _timer.Start();
    }

    /// <summary>
    /// Method that stops the service
    /// </summary>
    /// <returns><see cref="Task"/></returns>
    public async Task StopAsync(CancellationToken cancellationToken)
    {
        // Only stops further ticks; a run already in progress is not awaited.
        _timer.Stop();
        await Task.CompletedTask;
    }

    /// <summary>
    /// IDispose implementation <see cref="Dispose()"/>
    /// </summary>
    public void Dispose()
    {
        _timer.Dispose();
    }
}

using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services;
using Aura.Util;
using Aura.Util.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System.Timers;
using Timer = System.Timers.Timer;

namespace Aura.Printing.Infrastructure.Services;

/// <summary>
/// This is the main service that controls the printing queue.
/// </summary>
public class PrintQueueService : IHostedService, IDisposable
{
    private readonly Timer _timer;
    private readonly PrintingQueueServiceHelper _helper;
    /// <summary>
    /// Heartbeat period in milliseconds: 10 * 1000 = 10 s.
    /// </summary>
    private const int HEART_BEAT = 10 * 1000;

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="cancellationService"></param>
    /// <param name="serviceScopeFactory"></param>
    /// <param name="serviceForScoped"></param>
    public PrintQueueService(ICancellationService cancellationService, IServiceScopeFactory serviceScopeFactory, IServiceForScoped serviceForScoped)
    {
        _helper = new PrintingQueueServiceHelper(cancellationService, serviceScopeFactory, serviceForScoped);
        _timer = new Timer(HEART_BEAT);
    }

    /// <summary>
    /// Start printing bus service
    /// </summary>
    /// <param name="cancellationToken"></param>
    public async Task StartAsync(CancellationToken cancellationToken)
    {
        // The handler is attached at start and detached at stop, so a restart attaches it only
        // once.
        _timer.Elapsed += _helper.OnHeartbeat;
        _timer.Start();
    }

    /// <summary>
    /// Stop printing bus service
    /// </summary>
    /// <param name="cancellationToken"></param>
    public async Task StopAsync(CancellationToken cancellationToken)
    {
        _timer.Stop();
        _timer.Elapsed -= _helper.OnHeartbeat;
    }

    /// <summary>
    /// dispose
    /// </summary>
    public void Dispose()
    {
        _timer.Dispose();
    }

    /// <summary>
    /// Helper class of this service
    /// </summary>
    public class PrintingQueueServiceHelper
    {
        private readonly ICancellationService _cancellationService;
        private readonly IServiceScopeFactory _serviceScopeFactory;
        private readonly IServiceForScoped _serviceForScoped;
        /// <summary>
        ///constructor
        /// </summary>
        /// <param name="cancellationService"></param>
        /// <param name="serviceScopeFactory"></param>
        /// <param name="serviceForScoped"></param>
        public PrintingQueueServiceHelper(ICancellationService cancellationService, IServiceScopeFactory serviceScopeFactory, IServiceForScoped serviceForScoped)
        {
            _cancellationService = cancellationService;
            _serviceScopeFactory = serviceScopeFactory;
            _serviceForScoped = serviceForScoped;
        }

        /// <summary>
        /// Run fron here 
        /// </summary>
        public void OnHeartbeat(object? sender, ElapsedEventArgs e)
        {
            // Each tick gets its own scope, because the scoped repositories cannot be held by this
            // singleton.
            using var scope = _serviceScopeFactory.CreateScope();

            IJobRepository printJobRepository = _serviceForScoped.GetInstance<IJobRepository>(scope.ServiceProvider);
            IPrintingBusServiceOutput printingBusServiceOutput = _serviceForScoped.GetInstance<IPrintingBusServiceOutput>(scope.ServiceProvider);

            // The timer callback is synchronous, so it blocks on the read; a tick that runs longer
            // than 10 s overlaps the next one, since System.Timers.Timer does not wait for the
            // previous handler.
            RequestResult<IEnumerable<Job>> answer = Task.Run(() => printJobRepository.ReadToStartAsync(_cancellationService.CancellationToken)).Result;

            if (answer.IsOk() && answer.Payload is not null)
            {
                List<Task> jobTasks = new();
                foreach (Job job in answer.Payload)
                {
                    // The returned task is collected rather than awaited here, so jobs are started
                    // one after another without waiting, and a failure in one does not stop the loop.
                    jobTasks.Add(printingBusServiceOutput.InvokeJobAsync(job, job.Source));
                }

                // The scope stays alive until every started job has finished.
                Task.WhenAll(jobTasks).Wait();
            }
        }
    }
}

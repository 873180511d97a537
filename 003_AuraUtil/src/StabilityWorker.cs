/*
 * Runs an action once at Start and then, on each timer tick, again while the success check returns
 * false, at the heartbeat interval in milliseconds.
 */
using System;
using System.Threading.Tasks;
using System.Timers;
using Timer = System.Timers.Timer;

namespace Aura.Util;

public class StabilityWorker : IDisposable
{
    private readonly Timer _timer;
    private readonly Func<Task> _elapsed;
    private readonly Func<bool> _success;

    public StabilityWorker(int heartbeat, Func<Task> elapsed, Func<bool> success)
    {
        _elapsed = elapsed;
        _success = success;
        _timer = new Timer(heartbeat);
        _timer.Elapsed += TimerOnElapsed;
    }

    private void TimerOnElapsed(object sender, ElapsedEventArgs e)
    {
        // Each tick checks success first, and when it reports true the action is skipped for that
        // tick.
        if (!_success()) _elapsed();
    }

    public void Start()
    {
        _elapsed();
        _timer.Start();
    }

    public void ForceStop()
    {
        _timer.Stop();
    }

    public void Dispose()
    {
        _timer.Dispose();
    }
}

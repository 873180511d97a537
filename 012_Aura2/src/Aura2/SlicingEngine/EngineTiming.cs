using System;
using System.Diagnostics;
using System.Threading.Tasks;
using NLog;

namespace Aura2.SlicingEngine
{
    /// <summary>
    /// Logs how long one named step of a generation takes.
    /// </summary>
    internal static class SlicingTraceHelper
    {
        private static readonly Logger Logger = LogManager.GetLogger("Slice.Trace");

        public static async Task<T> RecordSequenceAsync<T>(string name, Func<Task<T>> step)
        {
            var watch = Stopwatch.StartNew();
            try
            {
                return await step();
            }
            finally
            {
                Logger.Info("{Step}: {ElapsedMs} ms", name, watch.ElapsedMilliseconds);
            }
        }
    }

    /// <summary>
    /// Logs the wall-clock time of a generation phase (ANALYZE, BUILD) when disposed.
    /// </summary>
    internal sealed class WallClockLogger : IDisposable
    {
        private static readonly Logger Logger = LogManager.GetLogger("Slice.WallClock");
        private readonly string owner;
        private readonly string phase;
        private readonly Stopwatch watch = Stopwatch.StartNew();

        public WallClockLogger(object owner, string phase)
        {
            this.owner = owner?.GetType().Name ?? string.Empty;
            this.phase = phase;
        }

        public void Dispose()
        {
            Logger.Info("{Owner} {Phase}: {ElapsedMs} ms", owner, phase, watch.ElapsedMilliseconds);
        }
    }
}

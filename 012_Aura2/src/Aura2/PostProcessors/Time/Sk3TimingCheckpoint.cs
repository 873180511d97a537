/*
 * Holds a breakdown of elapsed time whose properties are filled only from inside the assembly, and
 * reports a total only when no data is missing.
 */
using System.Collections.Generic;

namespace Aura2.PostProcessors.Time
{
    public sealed record Sk3TimingCheckpoint(string Command, double KnownElapsedSeconds, int UnknownIntervalCount);

    /// <summary>时间组成拆分</summary>
    public sealed class Sk3TimingBreakdown
    {
        public string CalibrationSource { get; internal set; }
        public double KnownSeconds { get; internal set; }
        public double HeaterWaitingSeconds { get; internal set; }
        public double PreparationSeconds { get; internal set; }
        public double CompletionSeconds { get; internal set; }

        /// <summary>
        /// MissingData starts as null, so it must be set before IsComplete or TotalSeconds is read,
        /// or Count throws.
        /// </summary>
        public bool IsComplete => MissingData.Count == 0;
        /// <summary>
        /// Returns KnownSeconds alone, not a sum of the other parts, and null while any item is
        /// missing.
        /// </summary>
        public double? TotalSeconds => IsComplete ? KnownSeconds : (double?)null;

        public IReadOnlyList<string> MissingData { get; internal set; }

        public IReadOnlyList<Sk3TimingCheckpoint> Checkpoints { get; internal set; }
    }
}

using System;

namespace Aura2.LayersStruct
{
    /// <summary>
    /// Thresholds of the layer overlap checks. Their values are not in this repository (no file
    /// sets or documents them), so this labelled stand-in throws NotSupportedException naming the
    /// constant asked for, as the hidden constants do.
    /// </summary>
    public static class OverlapConst
    {
        private static NotSupportedException Missing(string name) =>
            new NotSupportedException($"OverlapConst.{name}: value not in this repository.");

        /// <summary>Nozzle diameter over this gives the thinnest printable extrusion.</summary>
        public static double MinimalExtrusionWidthPerNozzleSize => throw Missing(nameof(MinimalExtrusionWidthPerNozzleSize));

        /// <summary>The same ratio for the base (first) layers.</summary>
        public static double MinimalBaseExtrusionWidthPerNozzleSize => throw Missing(nameof(MinimalBaseExtrusionWidthPerNozzleSize));

        /// <summary>Starting shift times from this value up replace the session's own.</summary>
        public static double SkipStarting => throw Missing(nameof(SkipStarting));

        /// <summary>Ending shift times from this value up replace the session's own.</summary>
        public static double SkipEnding => throw Missing(nameof(SkipEnding));
    }
}

using System.Collections.Generic;

namespace Aura2.LayersStruct
{
    public sealed class SlicingRuntimeOptions
    {
        /// <summary>
        /// Defaults to an empty list, so no pauses are planned unless set.
        /// </summary>
        public IReadOnlyList<PrintPauseRequest> PrintPauses { get; set; } = new List<PrintPauseRequest>();

        /// <summary>
        /// Seconds of unloaded start and end the run asks for; the engine takes them over the
        /// session's only when they reach its skip thresholds.
        /// </summary>
        public double StartingShiftTime { get; set; }

        public double EndingShiftTime { get; set; }

        /// <summary>
        /// Null leaves adaptive points off.
        /// </summary>
        public AdaptivePointsOption? OverridenAdaptivePointsOption { get; set; }
    }
}

using System;
using System.Threading;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall
{
    /// <summary>
    /// Inputs for a single adaptive wall planning attempt.
    /// </summary>
    public readonly struct AdaptiveWallPlanningRequest
    {
        /// <summary>
        /// Stores the arguments as given with no range checks, so zero or negative widths, counts
        /// or sizes pass through unchanged. Omitting the last two arguments yields an uncancellable
        /// run with no stage callback.
        /// </summary>
        public AdaptiveWallPlanningRequest(
            long nominalWidthUM,
            int wallCount,
            long nozzleDiameterUM,
            long layerHeightUM,
            CancellationToken cancellationToken = default,
            Action<AdaptiveWallPlanningStage>? planningStageChanged = null)
        {
            NominalWidthUM = nominalWidthUM;
            WallCount = wallCount;
            NozzleDiameterUM = nozzleDiameterUM;
            LayerHeightUM = layerHeightUM;
            // The struct only carries the token; the caller keeps ownership and any cancellation
            // source.
            CancellationToken = cancellationToken;
            // May be null; anything raising stage changes must test it before invoking.
            PlanningStageChanged = planningStageChanged;
        }

        /// <summary>
        /// Nominal extrusion width, in micrometers.
        /// </summary>
        public long NominalWidthUM { get; }

        /// <summary>
        /// Number of walls to plan.
        /// </summary>
        public int WallCount { get; }

        /// <summary>
        /// Nozzle diameter, in micrometers.
        /// </summary>
        public long NozzleDiameterUM { get; }

        /// <summary>
        /// Layer height, in micrometers.
        /// </summary>
        public long LayerHeightUM { get; }

        /// <summary>
        /// Caller-owned cancellation, or
        /// <see cref="System.Threading.CancellationToken.None"/>.
        /// </summary>
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Optional callback for planning stage changes.
        /// </summary>
        public Action<AdaptiveWallPlanningStage>? PlanningStageChanged { get; }
    }

    /// <summary>
    /// A complete planning attempt.
    /// </summary>
    public sealed class AdaptiveWallPlanningAttempt
    {
        /// <summary>
        /// Options actually used for this attempt.
        /// </summary>
        public AdaptiveWallPlannerOptions Options { get; init; }

        /// <summary>
        /// Generation output of the attempt; nullable, so it may be absent, and callers must check
        /// it before use rather than rely on Paths or IsEmptyAfterOutlineCleanup to imply it.
        /// </summary>
        public AdaptiveWallGenerationResult? Result { get; init; }

        /// <summary>
        /// Entity paths of the attempt, or null when none are available.
        /// </summary>
        public AdaptiveWallEntityPaths? Paths { get; init; }

        /// <summary>
        /// True when the outline is empty after outline cleanup.
        /// </summary>
        public bool IsEmptyAfterOutlineCleanup { get; init; }
    }
}

/*
 * Plans adaptive wall toolpaths for one island of scaled polygons. TryGenerate checks the request,
 * derives planner options from the nozzle and extrusion widths, asks the outline preparation
 * service for smoothed outline shells, and passes them to GenerateWallPaths. GenerateWallPaths
 * splits the island into prepared islands and swaps each shell group for the prepared island it
 * alone matches. It merges the original outlines with a union when that succeeds, runs the
 * planning pipeline, and builds entity paths from the result. The request's cancellation token is
 * checked between stages, and stage reports go to the request's reporter.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using g3;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall {
    public static partial class AdaptiveWallProductionPlanner {
        /// <summary>
        /// Carries the request by value so ReportStage can read its token and reporter through a
        /// ref parameter.
        /// </summary>
        internal struct PlanningContext {
            public AdaptiveWallPlanningRequest Request;
        }

        /// <summary>
        /// Despite the names, CreateOptions multiplies these ratios by ExtrusionWidthMicrons,
        /// except the outer wall inset ratio, which it multiplies by NozzleDiameterMicrons.
        /// </summary>
        public const double MinimumFeatureSizeToNozzleRatio = 0.25;
        public const double MinimumTrackWidthToNozzleRatio = 0.85;
        public const double WallTransitionLengthToNozzleRatio = 1.0;
        public const double WallTransitionFilterDeviationToNozzleRatio = 0.25;
        public const double OuterWallInsetToNozzleRatio = 0.025;

        /// <summary>
        /// Each derived length is rounded half away from zero and clamped to at least 1. For
        /// example, an extrusion width of 450 gives a transition length of 450, a filter deviation
        /// of 113 (from 112.5), a filter distance of 900, a minimum feature and bead width of 113,
        /// and a minimum even wall width of 383 (from 382.5). A nozzle of 400 gives an outer wall
        /// inset of 10.
        /// </summary>
        public static AdaptiveWallPlannerOptions CreateOptions(AdaptiveWallPlanningRequest request) {
            // TryGenerate does not check layer height, so a non-positive layer height reaches this
            // method and throws here, and TryGenerate rethrows the exception.
            if (request.NozzleDiameterMicrons <= 0) throw new ArgumentOutOfRangeException("request.NozzleDiameterMicrons");
            if (request.LineWidthMicrons <= 0) throw new ArgumentOutOfRangeException("request.LineWidthMicrons");
            if (request.ExtrusionWidthMicrons <= 0) throw new ArgumentOutOfRangeException("request.ExtrusionWidthMicrons");
            if (request.LayerHeightMicrons <= 0) throw new ArgumentOutOfRangeException("request.LayerHeightMicrons");

            long averageTransitionLength = Math.Max(1, (long)Math.Round(request.ExtrusionWidthMicrons * WallTransitionLengthToNozzleRatio, MidpointRounding.AwayFromZero));
            long transitionFilterDeviation = Math.Max(1, (long)Math.Round(request.ExtrusionWidthMicrons * WallTransitionFilterDeviationToNozzleRatio, MidpointRounding.AwayFromZero));
            AdaptiveWallPlannerOptions options = new AdaptiveWallPlannerOptions();
            options.SetNozzleDiameterMicrons(request.NozzleDiameterMicrons);
            options.SetLineWidthMicrons(request.LineWidthMicrons);
            options.SetLayerHeightMicrons(request.LayerHeightMicrons);
            options.SetExtrusionWidthMicrons(request.ExtrusionWidthMicrons);
            options.SetDefaultTransitionLength(averageTransitionLength);
            options.SetWallTransitionFilterDeviation(transitionFilterDeviation);
            // The filter distance is twice the extrusion width, with no named ratio constant.
            options.SetWallTransitionFilterDistance(Math.Max(1, (long)Math.Round(request.ExtrusionWidthMicrons * 2.0, MidpointRounding.AwayFromZero)));
            options.SetWallTransitioningAngle(Settings.ALL_WALL_OPTIMIZED_TRANSITIONING_ANGLE_DEG);
            options.SetMinFeatureSize(Math.Max(1, (long)Math.Round(request.ExtrusionWidthMicrons * MinimumFeatureSizeToNozzleRatio, MidpointRounding.AwayFromZero)));
            options.SetMinOddWallLineWidth(Settings.MIN_ODD_WALL_LINE_WIDTH);
            options.SetMinBeadWidth(Math.Max(1, (long)Math.Round(request.ExtrusionWidthMicrons * MinimumFeatureSizeToNozzleRatio, MidpointRounding.AwayFromZero)));
            options.SetMinEvenWallLineWidth(Math.Max(1, (long)Math.Round(request.ExtrusionWidthMicrons * MinimumTrackWidthToNozzleRatio, MidpointRounding.AwayFromZero)));
            // The thin wall minimum has a floor of 13 however small the nozzle is.
            options.SetThinWallMinSize(Math.Max(13L, request.NozzleDiameterMicrons / Settings.NOZZLE_SIZE_TO_MIN_LINE_WIDTH_RATIO));
            options.SetOuterWallInset(Math.Max(1L, (long)Math.Round(request.NozzleDiameterMicrons * OuterWallInsetToNozzleRatio, MidpointRounding.AwayFromZero)));
            return options;
        }

        /// <summary>
        /// Same as the four-argument overload, with the failure reason discarded.
        /// </summary>
        public static bool TryGenerate(
            List<List<ScaledPoint>> island,
            AdaptiveWallPlanningRequest request,
            out AdaptiveWallPlanningAttempt attempt) {
            return TryGenerate(island, request, out attempt, out _);
        }

        /// <summary>
        /// Returns false with a reason when input is missing or outline preparation fails. Returns
        /// true with an IsEmpty attempt when preparation finds nothing. Exceptions, including
        /// cancellation, propagate to the caller.
        /// </summary>
        public static bool TryGenerate(
            List<List<ScaledPoint>> island,
            AdaptiveWallPlanningRequest request,
            out AdaptiveWallPlanningAttempt attempt,
            out string failureReason) {
            attempt = null;
            failureReason = null;

            PlanningContext execution = new PlanningContext() {
                Request = request
            };
            // Layer height is not part of this check; see CreateOptions.
            bool hasIslandPolygons = island != null && island.TrueAny();
            bool hasValidPlanningParameters =
                execution.Request.NozzleDiameterMicrons > 0 &&
                execution.Request.LineWidthMicrons > 0 &&
                execution.Request.ExtrusionWidthMicrons > 0;
            if (!hasIslandPolygons || !hasValidPlanningParameters) {
                failureReason = "[AdaptiveWall] Missing split-point request data.";
                return false;
            }

            try {
                // Throws before any work when the request is already cancelled, and reports the
                // first stage otherwise.
                ReportStage(AdaptiveWallPlanningStage.StartingAttempt, ref execution);
                CancellationToken islandPreparationCancellation = execution.Request.CancellationToken;

                AdaptiveWallPlannerOptions plannerOptions = CreateOptions(execution.Request);
                AdaptiveWallOutlinePreparationStatus preparationStatus = AdaptiveWallProductionOutlinePreparationService.TryExtractSmoothedOutlineShells(
                    island,
                    execution.Request.NozzleDiameterMicrons,
                    out List<List<List<ScaledPoint>>> outlineShells,
                    islandPreparationCancellation);
                // Checked before the status is read, so cancellation takes precedence over an
                // Empty or failed status.
                islandPreparationCancellation.ThrowIfCancellationRequested();
                if (preparationStatus == AdaptiveWallOutlinePreparationStatus.Empty) {
                    // The empty attempt still carries the derived options, so callers can read
                    // them without a generation result.
                    attempt = new AdaptiveWallPlanningAttempt(
                        plannerOptions,
                        new AdaptiveWallGenerationResult(),
                        new AdaptiveWallEntityPaths()) {
                        IsEmpty = true
                    };
                    return true;
                }
                if (preparationStatus != AdaptiveWallOutlinePreparationStatus.Succeeded) {
                    failureReason = "[AdaptiveWall] Failed to prepare outline shells.";
                    return false;
                }

                // The selected shells from the returned tuple are dropped; only the result and the
                // paths go into the attempt.
                AdaptiveWallGenerationResult generationResult;
                AdaptiveWallEntityPaths generatedPaths;
                (generationResult, generatedPaths, _) = GenerateWallPaths(
                    island,
                    outlineShells,
                    plannerOptions,
                    allowClosedWallLoops: true,
                    allowGapFillers: true,
                    execution.Request.CancellationToken,
                    execution.Request.PlanningStageReporter);
                islandPreparationCancellation.ThrowIfCancellationRequested();
                // Empty paths are removed before the attempt is built, so the stored paths hold
                // only non-empty entries.
                generatedPaths.RemoveEmptyPaths();

                attempt = new AdaptiveWallPlanningAttempt(
                    plannerOptions,
                    generationResult,
                    generatedPaths);
                return true;
            } catch (Exception ex) {
                failureReason = "[AdaptiveWall] Split-point planner failed: " + ex.GetType().Name;
                throw;
            }
        }

        /// <summary>
        /// Returns the pipeline result, the built entity paths, and deep clones of the outline
        /// shells chosen for orientation.
        /// </summary>
        internal static (AdaptiveWallGenerationResult GenerationResult,
            AdaptiveWallEntityPaths GeneratedPaths,
            List<List<List<ScaledPoint>>> SelectedOutlineShells) GenerateWallPaths(
            List<List<ScaledPoint>> island,
            IReadOnlyList<List<List<ScaledPoint>>> outlineShells,
            AdaptiveWallPlannerOptions options,
            bool allowClosedWallLoops,
            bool allowGapFillers,
            CancellationToken planningToken = default,
            Action<AdaptiveWallPlanningStage> planningStageReporter = null) {
            List<List<List<ScaledPoint>>> preparedIslands = null;
            // Cancellation is checked even before argument validation.
            planningToken.ThrowIfCancellationRequested();

            if (island == null) throw new ArgumentNullException("island");
            if (outlineShells == null) throw new ArgumentNullException("outlineShells");
            if (options == null) throw new ArgumentNullException("options");

            var selectedTranslatedOutlineShells = new List<List<List<ScaledPoint>>>();

            // With no shell groups, the result is marked Skipped and holds empty exterior and
            // interior lists, one pair per wall.
            if (outlineShells.Count == 0) {
                var generationResult = new AdaptiveWallGenerationResult();
                generationResult.Mode = AdaptiveWallPlanningMode.Skipped;
                return (generationResult, CreateEmptyEntityPaths(options.WallCount), selectedTranslatedOutlineShells);
            }

            preparedIslands = PolygonIslands.Split(island);
            planningToken.ThrowIfCancellationRequested();

            // Each shell group is mapped to a prepared island index, and a negative index is
            // treated as no match. The counts record how many groups matched each non-negative
            // index.
            List<int> matchedIslandIndices = outlineShells.Select(shells => FindPreparedIslandIndex(preparedIslands, shells)).ToList();
            Dictionary<int, int> islandMatchCounts = matchedIslandIndices
                .Where(islandIndex => islandIndex >= 0)
                .GroupBy(islandIndex => islandIndex)
                .ToDictionary(group => group.Key, group => group.Count());

            // Groups for which TrueAny is false are skipped, so the selected list can be shorter
            // than outlineShells and its positions need not line up with it.
            for (int candidateIndex = 0; candidateIndex < outlineShells.Count; candidateIndex++) {
                planningToken.ThrowIfCancellationRequested();

                List<List<ScaledPoint>> candidateOutlineShells = outlineShells[candidateIndex];
                if (!candidateOutlineShells.TrueAny()) {
                    continue;
                }

                int matchedIslandIndex = matchedIslandIndices[candidateIndex];
                // A group uses the prepared island only when it is that island's sole match. For
                // example, if groups 0 and 1 both match island 2, the count is 2 and both keep
                // their own shells. If group 0 alone matches island 1, it uses preparedIslands[1].
                List<List<ScaledPoint>> orientationOutlineShells = matchedIslandIndex >= 0
                    && islandMatchCounts[matchedIslandIndex] == 1
                        ? preparedIslands[matchedIslandIndex]
                        : candidateOutlineShells;

                selectedTranslatedOutlineShells.Add(orientationOutlineShells.DeepClone());
            }

            // Every outline from every non-empty group goes into one flat list, with a new list
            // created for each outline.
            List<List<ScaledPoint>> originalOutlines = new List<List<ScaledPoint>>(outlineShells
                .Where(outlineShell => outlineShell.TrueAny())
                .SelectMany(outlineShell => outlineShell)
                .Select(outline => new List<ScaledPoint>(outline)));
            // Built from the selected shells, which may be prepared islands rather than the
            // candidate shells.
            List<List<ScaledPoint>> predefinedOutlines = new List<List<ScaledPoint>>(selectedTranslatedOutlineShells
                .SelectMany(outlineShell => outlineShell)
                .Select(outline => new List<ScaledPoint>(outline)));
            // If the union below fails, the unmerged outlines go to the pipeline.
            List<List<ScaledPoint>> wallInput = originalOutlines;

            if (planningStageReporter != null) {
                // Reports StartingAttempt again; TryGenerate has already reported it once through
                // ReportStage.
                planningStageReporter(AdaptiveWallPlanningStage.StartingAttempt);
            }
            planningToken.ThrowIfCancellationRequested();

            // The union merges outlines from different groups into one polygon set.
            if (Interfaces.BooleanOperations.TryUnion(originalOutlines, out List<List<ScaledPoint>> unitedOutlines)) {
                wallInput = unitedOutlines;
            }

            // The pipeline walls the merged input and receives the selected outlines separately as
            // predefined outlines.
            AdaptiveWallGenerationResult result = AdaptiveWallProductionPlanningPipeline.Run(wallInput, predefinedOutlines, options, allowClosedWallLoops, allowGapFillers, planningToken, planningStageReporter);

            planningToken.ThrowIfCancellationRequested();

            // Paths are built from the predefined outlines, not from the merged wall input.
            AdaptiveWallEntityPaths generatedPaths = AdaptiveWallEntityService.Build(predefinedOutlines, result, options);
            return (result, generatedPaths, selectedTranslatedOutlineShells);
        }

        /// <summary>
        /// Adds one empty exterior list and one empty interior list per shell. A count of zero or
        /// less leaves both collections empty.
        /// </summary>
        internal static AdaptiveWallEntityPaths CreateEmptyEntityPaths(int shellCount) {
            AdaptiveWallEntityPaths generatedPaths = new AdaptiveWallEntityPaths();
            for (int k = 0; k < shellCount; k++) {
                generatedPaths.ExteriorPaths.Add(new List<List<Segment>>());
                generatedPaths.InteriorPaths.Add(new List<List<Segment>>());
            }
            return generatedPaths;
        }

        /// <summary>
        /// Unions the island with each orientation and sums the absolute areas of the union.
        /// Returns the index with the strictly largest area, so ties keep the earlier index.
        /// Returns -1 when there are no orientations or every area is zero.
        /// </summary>
        private static int SelectLargestOrientationByAbsoluteAreaSum(
            List<List<ScaledPoint>> island,
            IReadOnlyList<List<List<ScaledPoint>>> outlineShells) {
            double largestArea = 0.0;
            int largestIndex = -1;
            for (int orientationIndex = 0; orientationIndex < outlineShells.Count; orientationIndex++) {
                var combined = Interfaces.BooleanOperations.Union(
                    new List<List<List<ScaledPoint>>>() { island },
                    new List<List<List<ScaledPoint>>>() { outlineShells[orientationIndex] });
                double area = combined.Sum(outlineShell => Math.Abs(PolyTree.GetAreaSum(outlineShell)));
                if (area > largestArea) {
                    largestArea = area;
                    largestIndex = orientationIndex;
                }
            }

            return largestIndex;
        }

        /// <summary>
        /// Throws on cancellation before reporting, so a stage is never reported for a cancelled
        /// request.
        /// </summary>
        internal static void ReportStage(
            AdaptiveWallPlanningStage stage,
            ref PlanningContext execution) {
            var token = execution.Request.CancellationToken;
            token.ThrowIfCancellationRequested();
            var reporter = execution.Request.PlanningStageReporter;
            if (reporter != null) {
                reporter(stage);
            }
        }
    }
}

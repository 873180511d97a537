/*
 * Finds the narrow parts of polygon islands and turns them into width-aware segment paths, using
 * two pipelines built on inward and outward polygon offsets. The adaptive pipeline offsets an
 * island by the minimum and maximum widths, derives gap regions from the two results and
 * simplifies them. It turns them into polylines and segments, then subtracts their coverage from
 * the island. The classic pipeline intersects two shrink-and-grow bands of given gap candidates
 * and drops short polylines. It builds segments per polyline with a centre kept in
 * `ClassicFillState`, then reports the areas the coverage leaves unfilled. Both return an
 * `AdaptiveGapFillResult`.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

public static partial class PolygonHelper {
    /// <summary>
    /// Builds fresh factory options with zero safety offset and connection distance, and sets the
    /// offset to five times a shared constant times `tryingEWUM`. It runs the adaptive fill at
    /// simplify resolution 2 and returns only the segments and their coverage areas.
    /// </summary>
    public static (List<List<Segment>>, List<List<List<ScaledPoint>>>) FindThinLines(this List<List<ScaledPoint>> islandArea,
        long maxProximityDistance, long minProximityDistance, long tryingEWUM) {
        var options = Factory.AdaptiveWidthSegmentOptionsFactory.Create();
        options.VerticalDerivativeSlotWidth = tryingEWUM;
        options.MinProximityDistance = minProximityDistance;
        options.MaxProximityDistance = maxProximityDistance;
        options.SafetyOffset = 0;
        options.ConnectionDistance = 0;
        options.WologSafetyOffset = ConstantProvider.GetConstant(5) * tryingEWUM;
        var result = islandArea.GenerateAdaptiveGapFill(options, 2);
        return (result.GeneratedSegments, result.ProcessedWals);
    }

    public static AdaptiveGapFillResult GenerateAdaptiveGapFill(this List<List<ScaledPoint>> islandArea,
        AdaptiveWidthSegmentOptions options, long simplifyResolutionUM = 10) {
        var state = new AdaptiveFillState();
        state.Options = options;
        // Options are stored before this check, so empty input returns an empty result without
        // defaulting or validating them.
        if (!islandArea.TrueAny()) return new AdaptiveGapFillResult();

        state.Options ??= Factory.AdaptiveWidthSegmentOptionsFactory.Create();
        // `EnforceValidDimensions` runs before the width check, so the check sees any values it
        // has adjusted.
        state.Options.EnforceValidDimensions();

        // Only the maximum width is tested here; the minimum width is not checked in this
        // pipeline.
        if (state.Options.MaxWidthMM <= 0) throw new ArgumentException(Strings.ASPERR_WologSafetyOffsetMustBeGtThanThree, nameof(options));
        
        var minWidth = GeometryHelper.MM(state.Options.MinWidthMM);
        var maxWidth = GeometryHelper.MM(state.Options.MaxWidthMM);
        
        // Shrinking then growing by `minWidth` removes parts too narrow to survive the inward
        // step. For example, a 1 mm strip with `minWidth` 0.2 mm shrinks to 0.6 mm and comes back.
        var growPolygons = islandArea.Offset(-minWidth, JoinType.jtMiter).Offset(minWidth, JoinType.jtMiter);
        // The same opening with `maxWidth` removes that 1 mm strip when `maxWidth` is 0.8 mm, so
        // only wider regions remain in this set.
        var shrinkPolygons = islandArea.Offset(-maxWidth, JoinType.jtMiter);
        var growExtraPolygons = shrinkPolygons.Offset(maxWidth, JoinType.jtMiter);
        // The opened set is widened further by a constant offset before it is used for the gap
        // computation.
        shrinkPolygons = growExtraPolygons.Offset(ConstantProvider.GetConstant(6), JoinType.jtMiter);

        // Gaps come from the two opened sets, so in the example the strip that survived the first
        // opening but not the second ends up here.
        var gaps = growPolygons.DiffCompletely6(shrinkPolygons);
        var forWallCandidates = MakeAHugeMess<List<List<ScaledPoint>>>(gaps.Select(DelegateCache.DelegateHost.NestPolygonSet));

        var polylines = new List<PolylineWithWidth>();
        foreach (var candidate in forWallCandidates) {
            // `Math.Max` raises a zero or negative resolution to 1 before simplifying.
            var simplifiedCandidate = candidate.SimplifyPolygons(Math.Max(1L, simplifyResolutionUM));
            // Candidates that simplify to nothing add no polylines.
            if (simplifiedCandidate.TrueAny()) {
                polylines.AddRange(simplifiedCandidate.WologProcess(state.Options.MaxWidthMM, state.Options.MinWidthMM, state.Options.SafetyOffset,
                                                                    state.Options.ConnectionDistance));
            }
        }

        // Every polyline is converted through the same `state`, so `CreateSegments` sees the
        // options set above.
        var generatedSegments = polylines.Select(state.CreateSegments).ToList();
        generatedSegments.NormalizeSegments(ConstantProvider.GetConstant(13));

        // The safety offset from the options is the offset used to turn segments into coverage
        // areas.
        var processedWals = generatedSegments.ToCoverageAreas(state.Options.SafetyOffset, true, true, StringTable.GetFormatString(11150),
                                                               ConstantProvider.NumericConstants(2));
        var islandLayers = new List<List<List<ScaledPoint>>> { islandArea.DeepCopy() };
        // When there is no coverage, the whole island layer is returned as uncovered and no
        // boolean operation runs.
        var uncoveredPolygons = processedWals.TrueAny()
                                    ? islandLayers.ApplyBooleanArea(processedWals, ClipType.ctDifference, true, false)
                                    : islandLayers;

        // `GapCandidates` holds the raw gaps, and `ShrinkedPolygons` holds the island with
        // coverage removed.
        return new AdaptiveGapFillResult {
            GeneratedSegments = generatedSegments, GapCandidates = gaps.ToPolygonSets(), ForWallCandidates = forWallCandidates.DeepCopy(),
            ProcessedWals = processedWals, ShrinkedPolygons = uncoveredPolygons
        };
    }

    /// <summary>
    /// Forwards to the core; the diagnostic parameters do not reach it.
    /// </summary>
    public static AdaptiveGapFillResult GenerateClassicPerimeterGapFill(this List<List<ScaledPoint>> gapCandidates,
        AdaptiveWidthSegmentOptions options, double simplifyResolutionUM = 10, int diagnosticLayerIndex = -1,
        string diagnosticSource = "unspecified") {
        return GenerateClassicPerimeterGapFillCore(gapCandidates, options, simplifyResolutionUM);
    }

    public static AdaptiveGapFillResult GenerateClassicPerimeterGapFillCore(this List<List<ScaledPoint>> gapCandidates,
        AdaptiveWidthSegmentOptions options, double simplifyResolutionUM) {
        if (!gapCandidates.TrueAny()) return new AdaptiveGapFillResult();

        // Wraps the single polygon set as one layer and fixes the flags: coverage expansion on, no
        // reference-point ordering, unfilled areas computed.
        return new List<List<List<ScaledPoint>>> { gapCandidates }.GenerateClassicPerimeterGapFillCore(options, simplifyResolutionUM, true, false, true);
    }


    public static AdaptiveGapFillResult GenerateClassicPerimeterGapFill(this List<List<List<ScaledPoint>>> gapCandidates,
        AdaptiveWidthSegmentOptions options,
        double simplifyResolutionUM = 10,
        int diagnosticLayerIndex = -1,
        string diagnosticSource = "unspecified",
        bool expandPhysicalCoverageBySafetyOffset = true,
        bool orderByReferencePointChain = false,
        bool computeUnfilledAreas = true) {
        return GenerateClassicPerimeterGapFillCore(gapCandidates, options, simplifyResolutionUM, expandPhysicalCoverageBySafetyOffset, orderByReferencePointChain, computeUnfilledAreas);
    }

    public static AdaptiveGapFillResult GenerateClassicPerimeterGapFillCore(this List<List<List<ScaledPoint>>> gapCandidates,
        AdaptiveWidthSegmentOptions options,
        double simplifyResolutionUM,
        bool expandPhysicalCoverageBySafetyOffset,
        bool orderByReferencePointChain,
        bool computeUnfilledAreas) {
        ClassicFillState state = default;
        state.Options = options;
        if (!gapCandidates.TrueAny()) return new AdaptiveGapFillResult();

        state.Options ??= Factory.AdaptiveWidthSegmentOptionsFactory.Create();
        state.Options.EnforceValidDimensions();
        // Unlike the adaptive pipeline, this requires a positive minimum width and a maximum no
        // smaller than it.
        if (state.Options.MinWidthMM <= 0 || state.Options.MaxWidthMM < state.Options.MinWidthMM) {
            throw new ArgumentException(Strings.ASPERR_WidthOptionsInvalid, nameof(options));
        }

        // Only the combined bands are used; the min and max bands returned with them are
        // discarded.
        var gapLayers = ComputeOffsetBands(gapCandidates, GeometryHelper.MM(state.Options.MinWidthMM), GeometryHelper.MM(state.Options.MaxWidthMM),
                                           ConstantProvider.NumericConstants(81), orderByReferencePointChain).Item3;

        var polylines = new List<PolylineWithWidth>();
        for (var layerIndex = 0; layerIndex < gapLayers.Count; layerIndex++) {
            var simplifiedLayer = gapLayers[layerIndex].SimplifyPolygons(simplifyResolutionUM);
            if (!simplifiedLayer.TrueAny()) continue;

            polylines.AddRange(simplifiedLayer.GeneratePolylinesWithWidthPrecise(
                state.Options.MinWidthMM,
                state.Options.MaxWidthMM,
                state.Options.SafetyOffset));
        }

        var usablePolylines = polylines;
        state.Center = null;
        // A positive `ConnectionDistance` drops polylines shorter than it; for example, with 2,
        // lengths 1.5 and 3 keep only the 3. Zero or less keeps all.
        if (state.Options.ConnectionDistance > 0) {
            usablePolylines = new List<PolylineWithWidth>(polylines.Count);
            foreach (var polylineWithWidth in polylines) {
                if (polylineWithWidth.Length >= state.Options.ConnectionDistance) {
                    usablePolylines.Add(polylineWithWidth);
                }
            }
        }

        var generatedSegments = new List<List<Segment>>();
        foreach (var polylineWithWidth in usablePolylines) {
            // The centre is reset to null before the loop and resolved through `ref state` for
            // each polyline, so one call can affect the next.
            var center = ResolveClassicCenter(ref state);
            // Segment lists from each polyline are kept only when they pass the `AnySegmentInSet`
            // predicate.
            generatedSegments.AddRange(polylineWithWidth.ToClassicSegments(state.Options, center.Item1, center.Item2)
                                                        .Where(DelegateCache.DelegateHost.AnySegmentInSet));
        }

        var coverage = generatedSegments.ToCoverageAreas(state.Options.SafetyOffset, true, true, StringTable.GetFormatString(10886),
                                                         ConstantProvider.NumericConstants(2));
        // Expansion uses the same constant that widened the max band, and runs only when coverage
        // is non-empty and the flag is set.
        var physicalCoverage = coverage.TrueAny() && expandPhysicalCoverageBySafetyOffset ?
                                   coverage.Expand(ConstantProvider.NumericConstants(81)) :
                                   coverage;

        var unfilledAreas = computeUnfilledAreas ?
                                ComputeClassicClassicUnfilledAreas(gapCandidates, physicalCoverage) :
                                new List<List<List<ScaledPoint>>>();

        // Here `GapCandidates` holds a copy of the unfilled areas, not the input candidates as in
        // the adaptive result.
        var result = new AdaptiveGapFillResult {
            GeneratedSegments = generatedSegments,
            GapCandidates = unfilledAreas.DeepCopy(),
            ForWallCandidates = gapLayers.DeepCopy(),
            ProcessedWals = physicalCoverage,
            ShrinkedPolygons = unfilledAreas
        };

        return result;
    }

    /// <summary>
    /// Returns false for an empty input; otherwise it is true if any polygon in any set passes
    /// `IsPolygonAreaLarge`.
    /// </summary>
    private static bool HasNonEmptyNestedPolygons(List<List<List<ScaledPoint>>> polygonSets) {
        if (polygonSets.TrueAny()) {
            return polygonSets.SelectMany(DelegateCache.DelegateHost.ViewPolygonSet).Any(DelegateCache.DelegateHost.IsPolygonAreaLarge);
        }

        return false;
    }

    /// <summary>
    /// With `Conditional`, calls and their argument evaluation are compiled only when
    /// `SLICING_DIAGNOSTICS` is defined.
    /// </summary>
    [Conditional("SLICING_DIAGNOSTICS")]
    private static void LogSlicingDiagnostic(bool emitted, int diagnosticLayerIndex, string diagnosticSource, string message, params object[] args) {
    }

    private static (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>) ComputeOffsetBands(
        List<List<List<ScaledPoint>>> gapCandidates,
        long minWidth,
        long maxWidth,
        double extraOffset,
        bool orderByReferencePointChain) {
        // Both widths are divided by the same constant, giving fractional offsets in scaled units.
        double minHalfWidth = minWidth / ConstantProvider.NumericConstants(3);
        double maxHalfWidth = maxWidth / ConstantProvider.NumericConstants(3);
        var minBand = gapCandidates.ShrinkAndGrow(-minHalfWidth, minHalfWidth);
        // The max band grows back by `extraOffset` beyond its shrink, so its outline extends past
        // the opened shape.
        var maxBand = gapCandidates.ShrinkAndGrow(-maxHalfWidth, maxHalfWidth + extraOffset);

        // Bands are the intersection of both openings. When the max band is empty they fall back
        // to a copy of the min band, or to an empty list if both are empty.
        var bands = maxBand.TrueAny()
                        ? minBand.ApplyBooleanArea(maxBand, ClipType.ctIntersection, true, true)
                        : minBand.TrueAny() ? minBand.DeepCopy() : new List<List<List<ScaledPoint>>>();
        if (orderByReferencePointChain) {
            bands = bands.OrderByReferencePointChain();
        }

        return (minBand, maxBand, bands);
    }

    /// <summary>
    /// Starts from a copy of `gapLayers` and returns that copy unchanged when there is nothing to
    /// union.
    /// </summary>
    private static List<List<List<ScaledPoint>>> UnionGapLayers(List<List<List<ScaledPoint>>> gapLayers, List<List<List<ScaledPoint>>> otherLayers) {
        var result = gapLayers.DeepCopy();
        if (!otherLayers.TrueAny()) {
            return result;
        }

        return result.ApplyBooleanArea(otherLayers, ClipType.ctUnion, true, true);
    }
}

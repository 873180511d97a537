/*
 * Turns the narrow parts of a layer's outer and inner contours into variable-width paths, and
 * builds the polygons those paths would cover. TryMergeInsets groups intersecting contour polygons
 * and shrinks then regrows each group to find the thin islands that do not survive. It traces
 * variable-width polylines through those islands, converts them to adaptive-width segments and
 * builds their coverage clipped to the islands. It then hands the contours and that coverage to
 * ConnectPolygonsToSegments, snaps path ends onto contour points, and joins and prunes the
 * combined paths. The remaining public methods build coverage from paths, either with per-path
 * width or with a fixed spacing, and normalize raw sweeps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

public static partial class PolygonHelper
{
    public static (List<List<Segment>> outers, List<List<Segment>> inners) TryMergeInsets(
        List<List<Segment>> outers,
        List<List<Segment>> inners,
        long maxProximityDistance,
        long tryingEWUM,
        int LayerIndex,
        int i)
    {
        // When outers has no items, both lists are returned as given, with no polygon conversion
        // or coverage work.
        if (!outers.TrueAny())
        {
            return (outers!, inners!);
        }
        
        // A null list is treated as an empty polygon list, so the later steps never see null
        // polygon lists.
        var outerPolygons = outers?.Select(ScaledPointExtensions.FromSegmentsToPolygon).ToList() ?? new List<List<ScaledPoint>>();
        var innerPolygons = inners?.Select(ScaledPointExtensions.FromSegmentsToPolygon).ToList() ?? new List<List<ScaledPoint>>();

        var allPolygons = new List<List<ScaledPoint>>();
        if (outerPolygons.TrueAny()) allPolygons.AddRange(outerPolygons);
        if (innerPolygons.TrueAny()) allPolygons.AddRange(innerPolygons);

        // Outer and inner polygons are grouped together, and each returned group is processed on
        // its own below.
        var connectedComponents = allPolygons.GetMaximalCliquesOfIntersectingPolygons();

        var allNewSegments = new List<List<Segment>>();
        var allLinesOfCoverageList = new List<List<List<ScaledPoint>>>();
        
        foreach (var componentGroup in connectedComponents)
        {
            // Half the proximity distance, rounded away from zero: 5 gives 2.5 and then 3, and 1
            // gives 0.5 and then 1. A result of 0, from a distance of 0, is raised to 1 so the
            // offsets below still change the shape.
            var mpd = (long)Math.Round(maxProximityDistance / 2.0, MidpointRounding.AwayFromZero);
            if (mpd == 0)
            {
                mpd = 1L;
            }

            // Shrinking by mpd and regrowing by mpd removes every part narrower than about 2 *
            // mpd. The regrown result is then offset by 0.
            var v1 = PolygonExtensions.OffsetPolygons(componentGroup, -mpd);
            v1 = PolygonExtensions.OffsetPolygons(PolygonExtensions.OffsetPolygons(v1, mpd), 0L);
            // Subtracting the regrown shape from the group leaves only the thin parts that
            // vanished, and these are the islands to fill with paths.
            var islands = PolygonExtensions.DifferencePolygons(componentGroup, v1);
            var WidthOfPolyline = new List<PolygonHelper.PolylineWithWidth>();
            
            foreach (var island in islands)
            {
                // The last argument is a fifth of the wall width with a minimum of 1: 400 gives
                // 80, and 3 gives 0, which is raised to 1.
                List<PolygonHelper.PolylineWithWidth> sc = PolygonHelper.DetectVariableWidthPolyline(island, maxProximityDistance, 0, tryingEWUM, Math.Max(1, tryingEWUM/5));
                if (sc.TrueAny())
                {
                    WidthOfPolyline.AddRange(sc);
                }
            }
            
            if (WidthOfPolyline.Count > 0)
            {
                // Every tolerance here is derived from the wall width. For tryingEWUM = 400, the
                // stitch normal slack is 200, the maximum gap-fill width is 2000 and the low-flow
                // guard is 400.
                var opts = new AdaptiveWidthSegmentOptions
                {
                    LayerWallLineWidthMicrometres = tryingEWUM,
                    UniformPreviewWallCount = 0,
                    ToolpathStitchDistance = maxProximityDistance,
                    ToolpathStitchNormalSlackMicrometres = Math.Max(1, tryingEWUM/2),
                    ToolpathGapFillMinimumLengthMicrometres = 0,
                    ToolpathGapFillMaximumWidthMicrometres = 5 * tryingEWUM,
                    LowFlowGuardMicrometres = tryingEWUM
                };
                // Polylines that yield null or empty segment lists are dropped, so each remaining
                // entry is one non-empty path.
                var widthSegments = WidthOfPolyline.Select(pl => pl.ToAdaptiveWidthSegments(opts)).Where(x => x != null && x.Count > 0).ToList();

                if (widthSegments.Count > 0)
                {
                    // Each island's polygons are unioned into one set, and these sets are used to
                    // clip the coverage.
                    var islandCoverage = islands.Select(island => island.UnionPolygons()).Where(set => set.TrueAny()).ToList();

                    var extruded = BuildVariableWidthPathCoverage(widthSegments, tryingEWUM, preserveSmallAreas: false, preserveClosedPathJoins: false);

                    if (islandCoverage.TrueAny())
                    {
                        if (extruded.TrueAny())
                        {
                            // Clipping limits the coverage to the islands. If no island coverage
                            // exists, the unclipped coverage is kept.
                            extruded = PolygonExtensions.IntersectArea(extruded, islandCoverage);
                        }
                    }

                    // Paths are kept only when their clipped coverage is non-empty, and a group
                    // adds both its coverage and its paths or neither.
                    if (extruded.TrueAny())
                    {
                        allLinesOfCoverageList.AddRange(extruded);
                        allNewSegments.AddRange(widthSegments);
                    }
                }
            }
        }

        // The inner result stays null when inners is null, even though innerPolygons is then an
        // empty list.
        var syntheticLinks = inners != null 
            ? Cyrinia.Aura.Engine.Util.GeometryBasics.PolygonHelper.ConnectPolygonsToSegments(innerPolygons, allLinesOfCoverageList, 15) 
            : null;
            
        var originalLinks = Cyrinia.Aura.Engine.Util.GeometryBasics.PolygonHelper.ConnectPolygonsToSegments(outerPolygons, allLinesOfCoverageList, 15);

        // When no group produced paths, the reconnected contours are returned without snapping,
        // joining or pruning.
        if (allNewSegments.Count == 0)
        {
            return (originalLinks, syntheticLinks);
        }

        // Snapping must happen before the new paths are added to originalLinks. Otherwise each
        // path's own points would become anchors and its ends would never move.
        SnapPathEndsToNearestPoints(allNewSegments, originalLinks, syntheticLinks, Math.Max(1, tryingEWUM/5));

        // ConnectPolygonsToSegments may return null, so a fresh list is created before the new
        // paths are appended.
        if (originalLinks == null) originalLinks = new List<List<Segment>>();
        originalLinks.AddRange(allNewSegments);

        // Adjacent paths are joined first and short ones removed afterwards, so short pieces that
        // join into longer paths survive.
        JoinAdjacentPaths(originalLinks, 15);
        RemoveShortPaths(originalLinks, 15);

        return (originalLinks, syntheticLinks);
    }

    /// <summary>
    /// Moves the first and last points of every path onto the closest contour point
    /// of the given outers and inners, if that point lies within the maximum distance.
    /// </summary>
    /// <param name="paths">The generated variable width paths to adjust.</param>
    /// <param name="outers">The outer boundaries (used as anchors).</param>
    /// <param name="inners">The inner boundaries (used as anchors).</param>
    /// <param name="maxDistance">The maximum distance to an anchor.</param>
    private static void SnapPathEndsToNearestPoints(
        List<List<Segment>> paths,
        List<List<Segment>>? outers,
        List<List<Segment>>? inners,
        long maxDistance)
    {
        var validOuters = outers ?? new List<List<Segment>>();
        var validInners = inners ?? new List<List<Segment>>();
        // The anchors are the start points of every segment in every non-empty outer and inner
        // contour, with the outers listed first.
        var allAnchors = validOuters
            .Concat(validInners)
            .Where(x => x != null && x.Count > 0)
            .SelectMany(x => x.Select(segment => segment.StartScaledPoint()))
            .ToList();

        // With no anchors, every path is left unchanged.
        if (allAnchors.Count == 0) return;

        foreach (var path in paths.Where(x => x != null && x.Count > 0))
        {
            var first = path[0];
            var startPoint = first.StartScaledPoint();
            // Every anchor is scanned for each path end. OrderBy is stable, so on equal distances
            // the earliest anchor wins, and outers come before inners.
            var startTarget = allAnchors
                .Select(a => (Point: a, Dist: a.DistanceTo(startPoint)))
                .OrderBy(x => x.Dist)
                .First();

            //Only adjust if the distance to anchor is smaller than maximum offset
            if (startTarget.Dist <= maxDistance)
            {
                first.MoveStartPointTo(startTarget.Point);
            }

            // For a single-segment path, first and last are the same segment, so both of its ends
            // can be moved.
            var last = path[path.Count - 1];
            var endPoint = last.EndScaledPoint();
            var endTarget = allAnchors
                .Select(a => (Point: a, Dist: a.DistanceTo(endPoint)))
                .OrderBy(x => x.Dist)
                .First();

            if (endTarget.Dist <= maxDistance)
            {
                last.MoveEndPointTo(endTarget.Point);
            }
        }
    }

    /// <summary>
    /// Creates the coverage polygons of open variable-width paths.
    /// </summary>
    /// <param name="paths">Retained variable-width paths.</param>
    /// <param name="nominalExtrusionWidth">Nominal wall width in micrometres.</param>
    /// <param name="preserveSmallAreas">True to preserve tiny fallback islands.</param>
    /// <param name="preserveClosedPathJoins">True to keep the joins of closed paths.</param>
    /// <param name="operationSource">Compiler-provided operation source.</param>
    /// <param name="coordinateUnitsPerMicrometre">Scaled coordinate units per micrometre.</param>
    /// <returns>One fixed-contour polygon bundle per retained path.</returns>
    public static List<List<List<ScaledPoint>>> BuildVariableWidthPathCoverage(
        List<List<Segment>> paths,
        long nominalExtrusionWidth,
        bool preserveSmallAreas = false,
        bool preserveClosedPathJoins = false,
        [CallerMemberName] string? operationSource = null,
        double coordinateUnitsPerMicrometre = 1.0)
    {
        // No paths, or a width of zero or less, gives an empty result instead of an error.
        if (!paths.TrueAny() || nominalExtrusionWidth <= 0)
        {
            return new List<List<List<ScaledPoint>>>();
        }

        // All paths go into one raw sweep, which is wrapped in a one-element collection and passed
        // to Unify.
        return UnifyRawPathSweepOverlaps.Unify(
            [BuildRawUnifiedVariableWidthPathSweeps(
                paths,
                nominalExtrusionWidth,
                preserveClosedPathJoins,
                coordinateUnitsPerMicrometre)],
            preserveSmallAreas);
    }

    /// <summary>
    /// Creates the coverage polygons of paths that are printed with a fixed spacing.
    /// Connected segments are joined into chains before their coverage is built.
    /// </summary>
    /// <param name="paths">The paths to cover.</param>
    /// <param name="spacingUM">The spacing between the paths in micrometres.</param>
    /// <param name="epsilonUM">Extra half width in micrometres.</param>
    /// <param name="preserveSmallAreas">True to preserve tiny fallback islands.</param>
    /// <param name="operationSource">Compiler-provided operation source.</param>
    /// <param name="coordinateUnitsPerMicrometre">Scaled coordinate units per micrometre.</param>
    public static List<List<List<ScaledPoint>>> BuildPathCoverageBySpacing(
        List<List<Segment>> paths,
        long spacingUM,
        double epsilonUM = 0.01,
        bool preserveSmallAreas = false,
        [CallerMemberName] string? operationSource = null,
        double coordinateUnitsPerMicrometre = 1.0)
    {
        // This check runs before argument validation, so an empty input or a non-positive spacing
        // returns empty even when epsilonUM is invalid.
        if (!paths.TrueAny() || spacingUM <= 0)
        {
            return new List<List<List<ScaledPoint>>>();
        }

        if (epsilonUM < 0.0)
        {
            throw new ArgumentOutOfRangeException(nameof(epsilonUM));
        }

        if (!double.IsFinite(coordinateUnitsPerMicrometre) || coordinateUnitsPerMicrometre <= 0.0)
        {
            throw new ArgumentOutOfRangeException(nameof(coordinateUnitsPerMicrometre));
        }

        var polygons = new List<List<ScaledPoint>>();
        // Half the spacing plus epsilon, converted to coordinate units. A spacing of 400 with
        // epsilon 0.01 and scale 1 gives 200.01.
        var halfWidth = (spacingUM / 2.0 + epsilonUM) * coordinateUnitsPerMicrometre;

        foreach (var path in paths)
        {
            if (!path.TrueAny())
            {
                continue;
            }

            var chain = new List<ScaledPoint>();
            // Zero-length segments are skipped, so they never break or extend a chain.
            foreach (var segment in path.Where(segment => segment.StartScaledPoint() != segment.EndScaledPoint()))
            {
                // A segment whose start differs from the chain's last point ends the current chain
                // and starts a new one. For example, A→B, B→C, D→E gives the chains [A,B,C] and
                // [D,E]. On the first segment the chain flushed here is empty.
                if (chain.Count == 0 || chain[chain.Count - 1] != segment.StartScaledPoint())
                {
                    AppendSpacingChainCoverage(chain, halfWidth, coordinateUnitsPerMicrometre, polygons);
                    chain = [segment.StartScaledPoint()];
                }

                chain.Add(segment.EndScaledPoint());
            }

            // Flushes the final chain of the path, which the loop itself never emits.
            AppendSpacingChainCoverage(chain, halfWidth, coordinateUnitsPerMicrometre, polygons);
        }

        if (!polygons.TrueAny())
        {
            return new List<List<List<ScaledPoint>>>();
        }

        // The count passed on is the total number of segments, including null paths as 0 and
        // zero-length segments.
        return NormalizeRawSweeps(
            [CreateRawSweepFromPolygons(polygons, paths.Sum(path => path?.Count ?? 0))],
            preserveSmallAreas);
    }

    /// <summary>
    /// Builds the raw sweep at a scale of 1.0 coordinate unit per micrometre, without unifying its
    /// overlaps.
    /// </summary>
    public static PolygonHelper.VariableWidthPathRawSweep PrepareVariableWidthPathRawSweep(
        List<List<Segment>> paths,
        long nominalExtrusionWidth,
        [CallerMemberName] string? operationSource = null,
        bool preserveClosedPathJoins = false)
    {
        return BuildRawUnifiedVariableWidthPathSweeps(paths, nominalExtrusionWidth, preserveClosedPathJoins, 1.0);
    }

    /// <summary>
    /// Normalizes raw sweeps prepared separately, for example by PrepareVariableWidthPathRawSweep,
    /// in one pass.
    /// </summary>
    public static List<List<List<ScaledPoint>>> NormalizeVariableWidthPathRawSweeps(
        IReadOnlyList<PolygonHelper.VariableWidthPathRawSweep> sweeps,
        bool preserveSmallAreas = false,
        [CallerMemberName] string? operationSource = null)
    {
        return NormalizeRawSweeps(sweeps, preserveSmallAreas);
    }
}

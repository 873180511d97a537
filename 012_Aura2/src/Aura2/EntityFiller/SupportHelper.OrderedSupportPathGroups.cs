/*
 * Redistributes tree-support branch nodes onto the layers nearest their surface height, and builds
 * the geometry that support paths follow. BuildOrderedSupportPathGroups and
 * ComputeSegmentsAndPolygons turn outline polygons into two things: segment groups, and safe
 * polygons that are inset by a multiple of the scaled diameter. The private helpers wrap chains of
 * polygon inflate and offset calls, simplify point paths by dropping near-duplicate points, and
 * measure region area. All methods are static and share no state; the only state they change is
 * the ContactPointsResult and the nodes passed into FillContactPoints.
 */
using System.Text.Json;
using Aura2.Aura;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller;
using Aura2.EntityFiller.TreeGeometry;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// Replaces BranchNodesByBranch with a dictionary keyed by layer index instead of by branch,
    /// and edits every node in place. Branches that land on the same layer are merged into one
    /// list.
    /// </summary>
    private static void FillContactPoints(
        ContactPointsResult contactPointsResult,
        List<SupportLayerData> layers)
    {
        var nodesByTerminalLayer = new Dictionary<int, List<SupportNode>>();
        var tolerance = ConstantProvider.NumericConstants(48);

        foreach (var branchNodes in contactPointsResult.BranchNodesByBranch.Values)
        {
            if (branchNodes == null || branchNodes.Count == 0)
                continue;

            // The first node's ZSurface decides the layer for the whole branch. The list of layers
            // must not be empty, because FindClosestLayerIndex then returns 0 and indexing
            // layers[0] throws.
            var targetLayerIndex = FindClosestLayerIndex(layers, branchNodes[0].ZSurface);
            var targetLayer = layers[targetLayerIndex];
            var nodeRz = branchNodes[0].Rz;
            var layerContribution = targetLayer.Contribution;
            var extraLayers = 0;

            // Extra layers are counted only for nodes with a nonzero DepthOffset whose Rz is
            // large, or differs from the target layer's contribution, by at least the tolerance.
            if (branchNodes[0].DepthOffset != 0 &&
                (nodeRz >= tolerance || Math.Abs(nodeRz - layerContribution) >= tolerance))
            {
                var zGap = 0.0;
                // Walks down from the target layer, which itself counts, and skips layers whose
                // contribution is at or below the tolerance. It stops once the summed
                // contributions pass Rz minus the tolerance. For example, with contributions of
                // 0.1, Rz 0.25 and a tolerance below 0.05, the sums are 0.1 and then 0.2 (each
                // adds one), then 0.3, which breaks, so extraLayers is 2.
                for (var j = targetLayerIndex; j >= 0; j--)
                {
                    if (layers[j].Contribution <= tolerance)
                        continue;

                    zGap += layers[j].Contribution;
                    if (zGap > nodeRz - tolerance)
                        break;

                    extraLayers++;
                }
            }

            if (!nodesByTerminalLayer.TryGetValue(targetLayerIndex, out var redistributed))
            {
                redistributed = new List<SupportNode>();
                nodesByTerminalLayer.Add(targetLayerIndex, redistributed);
            }

            foreach (var node in branchNodes)
            {
                node.LayerIndex = targetLayerIndex;

                // Anchor falls back to ContactPoint only when the anchor is unset and the contact
                // point is set.
                if (node.Anchor == default && node.ContactPoint != default)
                    node.Anchor = node.ContactPoint;

                // Stretches the node down across the extra layers. With extraLayers 2 and
                // BaseLayerSpan 3, this gives LayerOffset -2 and LayerSpan 4, and the node takes
                // the target layer's contribution.
                if (extraLayers > 0)
                {
                    node.Contribution = layerContribution;
                    node.LayerOffset = -extraLayers;
                    node.LayerSpan = node.BaseLayerSpan + (extraLayers - 1);
                }

                redistributed.Add(node);
            }
        }

        contactPointsResult.BranchNodesByBranch = nodesByTerminalLayer;
        // Height is the average number of nodes per layer group, so 10 nodes over 4 layers gives
        // 2.5. It is 0 when there are no groups, which avoids dividing by zero.
        contactPointsResult.NodeCount = nodesByTerminalLayer.Values.Sum(n => n.Count);
        contactPointsResult.Height = nodesByTerminalLayer.Count == 0
            ? 0d
            : (double)contactPointsResult.NodeCount / nodesByTerminalLayer.Count;
    }

    /// <summary>
    /// A linear scan. Because the comparison is strict, a tie keeps the earlier index. It returns 0
    /// when the list is empty or when no difference falls below the starting bound.
    /// </summary>
    private static int FindClosestLayerIndex(IReadOnlyList<SupportLayerData> layers, double z)
    {
        var targetLayerIndex = 0;
        var bestZDifference = ConstantProvider.NumericConstants(52);

        for (var i = 0; i < layers.Count; i++)
        {
            var difference = Math.Abs(layers[i].ZSurface - z);
            if (difference < bestZDifference)
            {
                bestZDifference = difference;
                targetLayerIndex = i;
            }
        }

        return targetLayerIndex;
    }

    /// <summary>
    /// Copies only the outer list, so the polygons inside it stay shared with the caller.
    /// </summary>
    private static List<List<List<ScaledPoint>>> CopyOrEmptyPolygons(List<List<List<ScaledPoint>>>? holeGroups)
    {
        return holeGroups == null
            ? []
            : [.. holeGroups];
    }

    /// <summary>
    /// Rejects NaN, infinities, zero and negative values, then floors the value, so 3.9 becomes 3.
    /// The checked cast throws OverflowException above int.MaxValue.
    /// </summary>
    private static int ValidatePositiveToInt(double diameterScaled, string diameterName)
    {
        if (!double.IsFinite(diameterScaled) || diameterScaled <= 0)
            throw new ArgumentOutOfRangeException(diameterName);

        return checked((int)Math.Floor(diameterScaled));
    }

    /// <summary>
    /// Converts the project-level tree support config to per-session offset settings.
    /// </summary>
    private static LayerCollection CreateSupportSettings(TreeSupportConfig c) => new()
    {
        BranchDistanceScaled       = (float)(c.BorderDistance * ConstantProvider.NumericConstants(21)),
        MovementDirectionCount     = ConstantProvider.SingleConstants(5),
        OffsetRadiusStepRateScaled = ConstantProvider.SingleConstants(10),
        SmoothingIterations        = ConstantProvider.GetConstant(45),
    };

    /// <summary>
    /// Validates its arguments, then returns an empty list for a missing or empty polygon.
    /// Otherwise it makes one group for each outer polygon that PolygonsSelect yields, holding the
    /// outline, the ordered segment groups and the inset safe polygons.
    /// </summary>
    internal static List<OrderedTreeSupportPathGroup> BuildOrderedSupportPathGroups(
        List<List<ScaledPoint>>? originalPolygon,
        long diameter,
        long border,
        int smoothingIterations,
        bool inverseDirection)
    {
        if (smoothingIterations < 0 || smoothingIterations > ConstantProvider.GetConstant(5))
            throw new ArgumentOutOfRangeException(nameof(smoothingIterations));
        if (diameter <= 0)
            throw new ArgumentOutOfRangeException(nameof(diameter));
        if (border <= 0)
            throw new ArgumentOutOfRangeException(nameof(border));
        if (originalPolygon == null || originalPolygon.Count == 0)
            return [];

        var scaledDiameter = ScaledGap(diameter, border, nameof(border), nameof(diameter));
        // The split distance depends on the number of smoothing iterations, and with 0 also on
        // inverseDirection. Any value above 2 that passed the earlier range check still throws
        // here.
        var splitDistance = smoothingIterations switch
        {
            0 => inverseDirection
                ? ConstantProvider.NumericConstants(76)
                : ConstantProvider.NumericConstants(211),
            1 => ConstantProvider.NumericConstants(52),
            2 => ConstantProvider.NumericConstants(76),
            _ => throw new ArgumentOutOfRangeException(nameof(smoothingIterations))
        };
        var segmentStep = scaledDiameter * ConstantProvider.NumericConstants(39);
        var segmentSpacing = scaledDiameter * ConstantProvider.NumericConstants(86);

        var groups = new List<OrderedTreeSupportPathGroup>();
        foreach (var outerPolygon in originalPolygon.PolygonsSelect(diameter))
        {
            List<List<Segment>> segmentGroups =
            [
            ];
            List<List<List<ScaledPoint>>> safePolygon =
            [
            ];
            var offsetLoops = new ClosedRegionsD();
            offsetLoops.Add(outerPolygon);
            var isHoleRegion = false;

            // Only outlines whose ordered path length exceeds the split distance are shrunk into
            // loops. When shrinking yields loops, the outline's own segments are added first and
            // the loops replace the outline as the source of offsets.
            if (splitDistance > 0 && outerPolygon.OrderedPathLength > splitDistance)
            {
                var splitLoops = outerPolygon.ShrinkToLoops(
                    ConstantProvider.NumericConstants(212) * diameter,
                    ConstantProvider.NumericConstants(16) * diameter);

                if (splitLoops.Count > 0)
                {
                    offsetLoops = splitLoops;
                    isHoleRegion = true;
                    segmentGroups.AddRange(outerPolygon.GetOrderedSegments(segmentStep));
                }
            }

            foreach (var offsetLoop in offsetLoops)
            {
                segmentGroups.AddRange(offsetLoop.GetOrderedSplitSegments(diameter, segmentStep, segmentSpacing));

                // Each loop is inset by the scaled diameter times a constant, and every resulting
                // region becomes one safe polygon.
                foreach (var safeLoop in offsetLoop.PathParam
                             .InflateToRegions(-scaledDiameter * ConstantProvider.NumericConstants(16),
                                 ConstantProvider.NumericConstants(17)))
                    safePolygon.Add(safeLoop.PathParam.ToPolygonClip());
            }

            // Reverses the whole list, so the outline's own segments, added first, end up last,
            // and the order of the loop groups is also reversed.
            if (isHoleRegion)
                segmentGroups.Reverse();

            groups.Add(new OrderedTreeSupportPathGroup(
                outerPolygon.PathParam.ToPolygonClip(),
                segmentGroups,
                safePolygon));
        }

        return groups;
    }

    /// <summary>
    /// Projects the hole outlines once and insets them twice. The deeper inset yields the segments,
    /// and the inset of one scaled diameter yields the safe regions, which are normalized with a
    /// nonzero fill rule.
    /// </summary>
    internal static (List<List<Segment>> Segments, List<List<List<ScaledPoint>>> SafeGroups) ComputeSegmentsAndPolygons(
        List<List<ScaledPoint>>? holeGroups,
        long border,
        long diameter)
    {
        var scaledDiameter = ScaledGap(border, diameter);

        var projection = holeGroups.ProjectPolygonByClipper();

        var segmentPaths = projection.Inflate(-ToDelta(scaledDiameter) * ConstantProvider.NumericConstants(16),
            TreeJoinType.Miter, 0.0, ConstantProvider.NumericConstants(3), 0.0, ConstantProvider.GetConstant(18));

        var safePaths = projection.Inflate(-ToDelta(scaledDiameter), TreeJoinType.Miter, 0.0,
            ConstantProvider.NumericConstants(3), 0.0, ConstantProvider.GetConstant(18));

        var segments = segmentPaths.ToPolygonClip().ToSegments();
        var safeRegions = safePaths.ToClosedRegions(TreeFillRule.NonZero, 0.0, ConstantProvider.GetConstant(18));
        var safeGroups = safeRegions.Select(region => region.PathParam.ToPolygonClip()).ToList();

        return (segments, safeGroups);
    }

    /// <summary>
    /// Normalizes the outlines to nonzero-fill regions, grows them outward by a constant, then
    /// shrinks them by that same constant plus a multiple of the scaled diameter. The net effect is
    /// an inset, with the outward-then-inward pass merging features narrower than the growth.
    /// </summary>
    private static ClosedRegionsD OffsetPathsToRegions(List<List<ScaledPoint>> holeGroups, long scaledDiameter)
    {
        return holeGroups.ProjectPolygonByClipper()
            .ToClosedRegions(TreeFillRule.NonZero, 0.0, ConstantProvider.GetConstant(18))
            .ToPathsD()
            .InflatePaths(ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(17))
            .InflateToRegions(
                -(ConstantProvider.NumericConstants(76) + ConstantProvider.NumericConstants(16) * scaledDiameter),
                ConstantProvider.NumericConstants(17));
    }

    /// <summary>
    /// Offsets the region's path by upperThreshold, then offsets the result by lowerThreshold into
    /// closed regions.
    /// </summary>
    private static ClosedRegionsD InflateRegion(ClosedRegionD normalSafeArea, double upperThreshold, double lowerThreshold)
    {
        return normalSafeArea.PathParam.InflatePaths(upperThreshold, ConstantProvider.NumericConstants(17))
            .InflateToRegions(lowerThreshold, ConstantProvider.NumericConstants(17));
    }

    /// <summary>
    /// Empty input returns an empty clip collection. The paths are resampled at a spacing taken
    /// from the absolute delta, and an empty resample is returned unchanged. Otherwise the
    /// resampled paths are inflated with round joins, with safeRadius passed as the fourth inflate
    /// argument.
    /// </summary>
    private static PathsD OffsetPathsByDistance(PathsD pathItems, double radius, double safeRadius)
    {
        if (pathItems.Count == 0)
            return MakePaths(PathKind.CLIP, 0);

        var delta = ToDelta(radius);

        var spacing = Math.Abs(delta * ConstantProvider.NumericConstants(80));

        var interval = pathItems.PathSpacingDistance(spacing);

        return interval.Count == 0
            ? interval
            : interval.Inflate(delta, TreeJoinType.Round, 0.0, safeRadius, 0.0, ConstantProvider.GetConstant(18));
    }

    /// <summary>
    /// Offsets by delta with the given limit, then closes the result into regions using the nonzero
    /// fill rule.
    /// </summary>
    private static ClosedRegionsD PathsToClosedRegions(PathsD pathItems, double delta, double limit)
    {
        return pathItems.InflatePaths(delta, limit)
            .ToClosedRegions(TreeFillRule.NonZero, 0.0, ConstantProvider.GetConstant(18));
    }

    /// <summary>
    /// Compares squared distances against diameter squared, which avoids square roots. For example,
    /// with diameter 2 the threshold is 4. Given (0,0),(1,0),(3,0),(0,1), the tail point (0,1) is
    /// trimmed because it is too close to the start, and (1,0) is skipped, which leaves
    /// (0,0),(3,0).
    /// </summary>
    private static PathsD SimplifyPaths(PathsD movementDirectionPaths, double diameter)
    {
        var movementDirectionPath = MakePaths(PathKind.CLIP, 0);
        var pathMultiplier = diameter * diameter;

        foreach (var path in movementDirectionPaths)
        {
            if (path.Count == 0)
                continue;

            var last = path.Count - 1;
            // Trims trailing points that lie within the diameter of the first point, so the
            // closing end does not repeat the start.
            while (last > 0 && SquaredDistance(path[last], path[0]) < pathMultiplier)
                last--;

            var result = MakePath(PathKind.CLIP, last + 1);
            result.Add(path[0]);

            for (var i = 1; i <= last; i++)
            {
                if (SquaredDistance(path[i], result[result.Count - 1]) >= pathMultiplier)
                    result.Add(path[i]);
            }

            // Paths that keep fewer points than the constant minimum are dropped entirely.
            if (result.Count >= ConstantProvider.GetConstant(8))
                movementDirectionPath.Add(result);
        }

        return movementDirectionPath;
    }

    private static double SquaredDistance(PointD a, PointD b)
    {
        var dx = b.X - a.X;
        var dy = b.Y - a.Y;
        return dx * dx + dy * dy;
    }

    /// <summary>
    /// Takes the absolute value, so the winding orientation does not affect the sign of the area.
    /// </summary>
    private static double GetRegionArea(ClosedRegionD region)
    {
        return Math.Abs(region.PathParam.ComputeAreaD());
    }
}

/*
 * Builds and trims tree-support geometry one layer at a time. BuildNodeLayers and
 * ComputeNodePoints turn a support node into contour layers, or into a ring of points placed at
 * the node's position and scaled by its radius. When the path is not uniform, that ring is also
 * stretched along the node's motion. ProcessSupportLayers walks the layer dictionary in sorted
 * order and calls GenerateLayerSupport for each layer, passing one path list by ref, so each layer
 * is clipped against what the layer before it left. GenerateLayerSupport also pulls lower-layer
 * polygons through GatherPathsBelowHeight and writes the clipped path groups and combined lists
 * back into the layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.EntityFiller.TreeGeometry;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// Picks the candidate with the largest total region area among those that pass the
    /// short-polyline predicate. Returns null when there are no candidates or when none pass. When
    /// the exclusion list is longer than a threshold, the candidates are first run through a helper
    /// together with the exclusions.
    /// </summary>
    private static List<List<ScaledPoint>>? SelectBestCandidate(
        IEnumerable<List<List<ScaledPoint>>> candidates,
        List<List<List<ScaledPoint>>>? exclusions
    )
    {
        var list = SingletonHolder2337.Invoke(candidates);
        if (list.Count == 0)
        {
            return null;
        }

        // Short or null exclusion lists leave the candidate list untouched.
        var source =
            exclusions != null && exclusions.Count > ConstantProvider.GetConstant(3)
                ? SingletonHolder2007.Invoke(list, exclusions, ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(0) != 0)
                : list;
        var enumerable = source.Where(DelegateCache2.Instance.AnyShortPolyline);
        // OrderByDescending is a stable sort, so among equal areas the earliest candidate wins;
        // FirstOrDefault yields null when the filter removed everything.
        return enumerable.OrderByDescending(SumRegionArea).FirstOrDefault();
    }

    /// <summary>
    /// Returns an empty list when the node is null, has no shape, or has no contours. Otherwise the
    /// node's contours are wrapped in an array, and that array is either passed on directly or sent
    /// to a helper together with a distance derived from the config.
    /// </summary>
    private static List<List<List<ScaledPoint>>> BuildNodeLayers(
        SupportNode? node,
        TreeSupportConfig config,
        bool forceRadius
    )
    {
        if (node == null || NodeShapeReader.Read(node) == null || !NodeContourReader.Read(node).Any())
        {
            return new List<List<List<ScaledPoint>>>();
        }

        var list = NodeContourReader.Read(node);
        var flag = list.Any(DelegateCache2.Instance.IsLongPolyline);
        var num = Math.Max(ConstantProvider.GetConstant(3), NodeContourReader.Read(node).Count - ConstantProvider.GetConstant(0));
        // forceRadius always sends the contours down the config-distance path. Without it, either
        // a long contour or a contour-count term above the threshold takes the direct path.
        if (!forceRadius && (flag || num > ConstantProvider.GetConstant(0)))
        {
            var layers = new List<List<ScaledPoint>>[ConstantProvider.GetConstant(0)];
            layers[ConstantProvider.GetConstant(3)] = NodeContourReader.Read(node);
            return SingletonHolder2337.Invoke(layers);
        }

        var num2 = SingletonHolder2087.Invoke(SingletonHolder4297.Invoke(config));
        var requiredLayers = new List<List<ScaledPoint>>[ConstantProvider.GetConstant(0)];
        requiredLayers[ConstantProvider.GetConstant(3)] = NodeContourReader.Read(node);
        return SingletonHolder1997.Invoke(requiredLayers, num2);
    }

    /// <summary>
    /// Maps each template point held in the path state onto the node's position, scaling it by the
    /// node radius divided by the path scale. A scale that is not finite or is at or below the
    /// floor throws InvalidOperationException.
    /// </summary>
    private static List<ScaledPoint> ComputeNodePoints(SupportNode node, PathState state)
    {
        List<ScaledPoint> list = new List<ScaledPoint>();
        double num;
        try
        {
            num = NodeRadius.Get(node) / PathScaleReader.Get(state);
            if (!double.IsFinite(num) || num <= ConstantProvider.NumericConstants(7))
            {
                throw new InvalidOperationException(global::StringTable.GetFormatString(36232));
            }

            // The motion components are divided by the scale times the path stretch. This makes
            // them relative to the node size, so they can be compared against the threshold below.
            double num2 = NodeMotion.Get(node).X / (num * PathStretchReader.Get(state));
            double num3 = NodeMotion.Get(node).Y / (num * PathStretchReader.Get(state));
            // The stretch matrix is used only for a non-uniform path whose motion is large on both
            // axes. In every other case the points are scaled uniformly in the loop further down.
            if (!PathUniformFlag.Get(state) && Math.Abs(num2) > ConstantProvider.NumericConstants(15) && Math.Abs(num3) > ConstantProvider.NumericConstants(15))
            {
                // Builds a symmetric 2x2 matrix: the diagonals add the squared motion components
                // times a factor, and the off-diagonals use their product. The factor shrinks as
                // the motion magnitude grows, which caps how far points get stretched.
                double num4 = ConstantProvider.NumericConstants(16) / (ConstantProvider.NumericConstants(81) + Math.Sqrt(num2 * num2 + num3 * num3));
                double num5 = ConstantProvider.NumericConstants(2) + num2 * num2 * num4;
                double num6 = num2 * num3 * num4;
                double num7 = ConstantProvider.NumericConstants(2) + num3 * num3 * num4;
                double[] array = new double[ConstantProvider.GetConstant(12)];
                array[ConstantProvider.GetConstant(3)] = num * num5;
                array[ConstantProvider.GetConstant(0)] = num * num6;
                array[ConstantProvider.GetConstant(5)] = num * num6;
                array[ConstantProvider.GetConstant(8)] = num * num7;
                for (int i = ConstantProvider.GetConstant(3); i < LayerPointsGetter.Get(state).Count; i += ConstantProvider.GetConstant(0))
                {
                    Point2D point2D = LayerPointsGetter.Get(state)[i];
                    // The checked casts, and the checked addition to the node's coordinates, throw
                    // OverflowException instead of wrapping when a result leaves the long range.
                    long num8 = checked((long)(array[ConstantProvider.GetConstant(3)] * point2D.X + array[ConstantProvider.GetConstant(0)] * point2D.Y));
                    long num9 = checked((long)(array[ConstantProvider.GetConstant(5)] * point2D.X + array[ConstantProvider.GetConstant(8)] * point2D.Y));
                    list.Add(checked(new ScaledPoint(SingletonHolder5466.Invoke(node).X + num8, SingletonHolder5466.Invoke(node).Y + num9, (long)ConstantProvider.GetConstant(3))));
                }

                return list;
            }

            foreach (Point2D point2D2 in LayerPointsGetter.Get(state))
            {
                long num10 = checked((long)(point2D2.X * num));
                long num11 = checked((long)(point2D2.Y * num));
                list.Add(checked(new ScaledPoint(SingletonHolder5466.Invoke(node).X + num10, SingletonHolder5466.Invoke(node).Y + num11, (long)ConstantProvider.GetConstant(3))));
            }

            return list;
        }
        catch (Exception)
        {
            // Rethrows with the original stack trace, so callers see the same exception as if
            // there were no try block.
            throw;
        }
    }

    /// <summary>
    /// Returns the node's distance clamped to at least the floor value; a null node yields the
    /// floor itself.
    /// </summary>
    private static double GetNodeRadius(SupportNode? node)
    {
        return Math.Max(ConstantProvider.NumericConstants(7), (node != null) ? NodeDistanceReader.Read(node) : ConstantProvider.NumericConstants(7));
    }

    /// <summary>
    /// Returns the layer's motion path groups followed by its height path groups, or an empty list
    /// for a null layer. The groups are added by reference, so changes to them show in the layer.
    /// </summary>
    private static List<List<List<ScaledPoint>>> CollectLayerPaths(LayerData2? layer)
    {
        var result = new List<List<List<ScaledPoint>>>();
        if (layer == null)
        {
            return result;
        }

        SupportTreeMotionGetter.Get(layer).ForEach(delegate(List<List<ScaledPoint>> paths)
        {
            result.Add(paths);
        });
        SupportTreeHeightGetter.Get(layer).ForEach(delegate(List<List<ScaledPoint>> paths)
        {
            result.Add(paths);
        });
        return result;
    }

    /// <summary>
    /// Does nothing when any input is null or empty. It also does nothing when the converted
    /// support angle reaches the limit, because the tangent taken next would blow up there.
    /// </summary>
    private static void ProcessSupportLayers(
        Dictionary<int, LayerData2> layers,
        List<SupportLayerData> layerData,
        TreeSupportConfig config,
        CancellationToken cancellationToken
    )
    {
        if (layers == null || layers.Count == 0 || layerData == null || layerData.Count == 0 || config == null)
        {
            return;
        }

        var num = TreeSupportAngleReader.Get(config) * ConstantProvider.NumericConstants(38) / ConstantProvider.NumericConstants(58);
        if (num >= ConstantProvider.NumericConstants(109))
        {
            return;
        }

        var num2 = Math.Tan(num);
        var layerCollisionRefs = SingletonHolder2017.Invoke(layerData);
        var maxSupportOverhang = Math.Max(ConstantProvider.NumericConstants(7), SingletonHolder2077.Invoke(config));
        // Guarantees a minimum layer step even when the config holds zero or a negative value.
        var num3 = Math.Max(ConstantProvider.GetConstant(0), TreeSupportStepReader.Get(config));
        var num4 = ConstantProvider.NumericConstants(209);
        // Shared across all iterations through ref: after each layer it holds that layer's
        // surviving paths for the next call to clip against.
        var list = new List<List<List<ScaledPoint>>>();
        var num5 = SingletonHolder2087.Invoke(Math.Max(ConstantProvider.NumericConstants(7), SingletonHolder2137.Invoke(config)));
        // The sort order matters because each call depends on the paths left by the previous one.
        foreach (var keyValuePair in layers.OrderBy(DelegateCache2.Instance.GetEntryNumber))
        {
            GenerateLayerSupport(keyValuePair.Key, keyValuePair.Value, layerData, layerCollisionRefs, num2, maxSupportOverhang, num3, num4, num5, ref list, cancellationToken);
        }
    }

    /// <summary>
    /// Clips the layer's branch, motion, anchor and height paths against polygons carried over from
    /// the previous layer and, unless the flag is set, against collision polygons gathered from
    /// lower layers. It then updates the layer's combined lists and replaces previousPaths for the
    /// next layer.
    /// </summary>
    private static void GenerateLayerSupport(
        int layerIndex,
        LayerData2? layer,
        List<SupportLayerData> layerData,
        IReadOnlyList<(int LayerIndex, List<List<List<ScaledPoint>>> LayerPolygons)>? collisionLayers,
        double slope,
        double maxOverhang,
        int minLayers,
        double tolerance,
        long searchDistance,
        ref List<List<List<ScaledPoint>>> previousPaths,
        CancellationToken cancellationToken
    )
    {
        cancellationToken.ThrowIfCancellationRequested();
        // Clearing here keeps the next layer from being clipped against geometry from a layer that
        // was skipped.
        if (layer == null || layerIndex < ConstantProvider.GetConstant(3) || layerIndex >= layerData.Count)
        {
            previousPaths.Clear();
            return;
        }

        var supportLayerData = layerData[layerIndex];
        var num = LayerCountReader2.Read(supportLayerData);
        // Uses the stored count when it passes the threshold. Otherwise it derives the count from
        // the tree radius times a factor, rounded away from zero; the checked cast throws if that
        // value overflows int.
        var num3 = LayerCountReader.Read(supportLayerData) > ConstantProvider.GetConstant(3) ? LayerCountReader.Read(supportLayerData) : checked((int)Math.Round(Math.Max(ConstantProvider.NumericConstants(7), SupportTreeRadiusGetter.Get(layer)) * ConstantProvider.NumericConstants(9), MidpointRounding.AwayFromZero));
        var num4 = checked(num - num3);
        var flag = (num4 > ConstantProvider.GetConstant(0) ? 1 : 0) == ConstantProvider.GetConstant(3);
        var num5 = num3 / ConstantProvider.NumericConstants(9);
        // Offset is the larger of two terms: slope times height capped by the maximum overhang,
        // and slope times height times minLayers (or a fraction of the overhang, whichever is
        // larger).
        var offset = SingletonHolder2087.Invoke(Math.Max(Math.Min(slope * num5, maxOverhang), Math.Max(slope * num5 * minLayers, maxOverhang / ConstantProvider.NumericConstants(3))));
        (long, long, long, long) bounds = default;
        // Computes one bounding box over all four path groups, grown by the offset. Previous and
        // collision paths outside it are dropped before the costly offsetting and clipping.
        var hasBounds = PathBoundsCalculator.Compute(SupportTreeBranchGetter.Get(layer).Concat(SupportTreeMotionGetter.Get(layer)).Concat(SupportTreeAnchorGetter.Get(layer)).Concat(SupportTreeHeightGetter.Get(layer)).ToList(), offset + ConstantProvider.GetConstant(0), ref bounds);
        var previous = PathBoundsFilter.Apply(previousPaths, hasBounds, bounds);
        var collected = new List<List<List<ScaledPoint>>>();
        collected.AddRange(previous);
        // Collision polygons from lower layers join the clip set only when the flag is clear.
        if (!flag)
        {
            collected.AddRange(PathBoundsFilter.Apply(GatherPathsBelowHeight(collisionLayers, num4, searchDistance), hasBounds, bounds));
        }

        // With the flag set, both clip groups are empty.
        var previousOffset = flag ? new List<List<List<ScaledPoint>>>() : PathOffsetter.Apply(previous, offset);
        var collectedOffset = flag ? new List<List<List<ScaledPoint>>>() : PathOffsetter.Apply(collected, offset);
        PathsD previousClipPaths = SingletonHolder2277.Invoke(previousOffset);
        PathsD collectedClipPaths = SingletonHolder2277.Invoke(collectedOffset);
        TreeClipper2D.PathGroup previousGroup = PathGroupBuilder.Build(previousClipPaths, ConstantProvider.GetConstant(18));
        TreeClipper2D.PathGroup collectedGroup = PathGroupBuilder.Build(collectedClipPaths, ConstantProvider.GetConstant(18));

        // Branch and height paths are clipped with one boolean and motion and anchor paths with
        // the other. The branch paths are clipped before the combining below, so the combined
        // lists receive the clipped geometry.
        SupportTreeBranchSetter.Set(layer, PathClipper.Clip(SupportTreeBranchGetter.Get(layer), ConstantProvider.GetConstant(3) != 0, flag, collectedGroup, previousGroup, tolerance, cancellationToken));
        SupportTreeMotionSetter.Set(layer, PathClipper.Clip(SupportTreeMotionGetter.Get(layer), ConstantProvider.GetConstant(0) != 0, flag, collectedGroup, previousGroup, tolerance, cancellationToken));
        SupportTreeAnchorSetter.Set(layer, PathClipper.Clip(SupportTreeAnchorGetter.Get(layer), ConstantProvider.GetConstant(0) != 0, flag, collectedGroup, previousGroup, tolerance, cancellationToken));
        SupportTreeHeightSetter.Set(layer, PathClipper.Clip(SupportTreeHeightGetter.Get(layer), ConstantProvider.GetConstant(3) != 0, flag, collectedGroup, previousGroup, tolerance, cancellationToken));
        SupportTreeSetter.Set(layer, ListCombiner.Combine(SupportTreeGetter.Get(layer), SupportTreeBranchGetter.Get(layer)));
        var outlinePaths = SupportTreeMotionGetter.Get(layer).Concat(SupportTreeAnchorGetter.Get(layer)).Concat(SupportTreeHeightGetter.Get(layer)).ToList();
        SupportTreeOutlineSetter.Set(layer, ListCombiner.Combine(SupportTreeOutlineGetter.Get(layer), outlinePaths));
        SupportTreeLayersSetter.Set(layer, ListCombiner.Combine(SupportTreeLayersGetter.Get(layer), SupportTreeBranchGetter.Get(layer)));
        SupportTreeFlagSetter.Set(layer, SupportTreeLayersGetter.Get(layer).Count > ConstantProvider.GetConstant(3));
        var allPaths = SupportTreeBranchGetter.Get(layer).Concat(SupportTreeMotionGetter.Get(layer)).Concat(SupportTreeAnchorGetter.Get(layer)).Concat(SupportTreeHeightGetter.Get(layer)).ToList();
        // All four clipped groups become the previous paths for the next layer, run through one of
        // two helpers depending on the count.
        previousPaths = allPaths.Count > ConstantProvider.GetConstant(0) ? SingletonHolder1957.Invoke(allPaths) : SingletonHolder2337.Invoke(allPaths);
    }

    /// <summary>
    /// Collects polygons from collision layers near and below layerIndex. The list is scanned from
    /// its end and the scan stops early, so it must be sorted by ascending LayerIndex. Returns an
    /// empty list when no entry lies at or below the start index.
    /// </summary>
    private static List<List<List<ScaledPoint>>> GatherPathsBelowHeight(
        IReadOnlyList<(int LayerIndex, List<List<List<ScaledPoint>>> LayerPolygons)>? layers,
        int layerIndex,
        long distance
    )
    {
        var list = new List<List<List<ScaledPoint>>>();
        if (layers == null || layers.Count == 0)
        {
            return list;
        }

        var num = -1;
        for (var num2 = layers.Count - ConstantProvider.GetConstant(0); num2 >= ConstantProvider.GetConstant(3); num2 -= ConstantProvider.GetConstant(0))
        {
            if (layers[num2].Item1 <= layerIndex + ConstantProvider.GetConstant(0))
            {
                num = num2;
                break;
            }
        }

        if (num < ConstantProvider.GetConstant(3))
        {
            return list;
        }

        // The spacing is the gap between the found entry and the one before it, or the entry's own
        // index when it is first in the list. This widens the downward reach by one layer
        // interval.
        var num3 = (num == 0) ? Math.Max(ConstantProvider.GetConstant(0), layers[num].Item1) : Math.Max(ConstantProvider.GetConstant(0), layers[num].Item1 - layers[num - ConstantProvider.GetConstant(0)].Item1);
        long num4 = layerIndex - distance - num3;
        // Walks downward from the found entry and stops at the first entry below the cutoff.
        // Entries with null polygon lists are skipped, not treated as the end of the walk.
        for (var num5 = num; num5 >= ConstantProvider.GetConstant(3); num5 -= ConstantProvider.GetConstant(0))
        {
            if (layers[num5].Item1 < num4 - ConstantProvider.GetConstant(0))
            {
                break;
            }

            if (layers[num5].Item2 != null)
            {
                list.AddRange(layers[num5].Item2);
            }
        }

        return list;
    }
}

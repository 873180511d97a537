/*
 * Turns collision layers and support-tree nodes into layered support polygons. ClipSupportPaths
 * grows each layer that touches a reachable polygon in stepped offsets, clipping after each step.
 * BuildSupportTreeWithToken picks a path by node type (model, support tip, overhang or other
 * support) and sends its layers through SupportPostFilter. The remaining helpers first convert
 * their input with ConvertPolygonsToCollisionLayer, then offset, intersect, inflate or finalize
 * it. Cancellation is checked between the expensive stages of node processing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Geometry;
using Aura2.EntityFiller.TreeGeometry;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// Each layer that overlaps a reachable polygon is offset in layersToProcess increments that
    /// add up to totalHeight. layersToProcess is the larger of a constant and ceil(totalHeight /
    /// layerHeight), with layerHeight clamped to at least 1, so totalHeight 10 and layerHeight 3
    /// give ceil(3.33) = 4 when that beats the constant.
    /// </summary>
    internal static List<List<List<ScaledPoint>>> ClipSupportPaths(
        List<List<List<ScaledPoint>>> collisionLayers,
        List<List<List<ScaledPoint>>> reachablePolygons,
        List<List<List<ScaledPoint>>> extraLayerAreasForHoles,
        long totalHeight,
        long layerHeight)
    {
        // Guard against empty collision layers
        if (collisionLayers == null || collisionLayers.Count == 0 ||
            reachablePolygons == null || reachablePolygons.Count == 0 ||
            totalHeight <= 0)
        {
            // The same list instance comes back unchanged, not a copy, when any input is missing;
            // only a null collisionLayers gives a fresh empty list.
            return collisionLayers ?? [];
        }

        // Calculate how many layers we need to process based on max height and layer height
        int layersToProcess = Math.Max(ConstantProvider.GetConstant(13), (int)Math.Ceiling((double)totalHeight / Math.Max(1L, layerHeight)));

        var processedLayers = new List<List<List<ScaledPoint>>>();

        foreach (var layer in collisionLayers)
        {
            // A new holder is made for each layer so that Overlaps tests this layer alone against
            // every reachable polygon.
            PolygonHolder holder = SupportBranchFactory.CreatePolygonHolder();
            holder.Layer = layer;

            // Skip layers with no geometry
            if (holder.Layer == null || holder.Layer.Count == 0)
                continue;

            // Check if this layer intersects with any support tip polygon
            bool isSupportLayer = reachablePolygons.Any(holder.Overlaps);

            // Layers that touch no support tip are kept as they are
            if (!isSupportLayer)
            {
                // Non-overlapping layers are deep-cloned so the result never shares point lists
                // with the caller's input.
                processedLayers.Add(PathCopier4.DeepCloneLayer(holder.Layer));
            }
            else
            {
                // The working set starts as a single cloned layer and may split into several
                // during clipping; all pieces go into the result.
                List<List<List<ScaledPoint>>> holesRemoved = [PathCopier4.DeepCloneLayer(holder.Layer)];
                // Tracks the cumulative offset already applied, so each iteration offsets only by
                // the new increment.
                long previousHeight = 0;

                // The loop stops early once offsetting or clipping leaves nothing, which skips
                // pointless work on empty geometry.
                for (int holeOffset = 1; holeOffset <= layersToProcess && holesRemoved.Count > 0; holeOffset += 1)
                {
                    // The target offset for step k is round(totalHeight * k / layersToProcess),
                    // with midpoints rounded away from zero. For totalHeight 10 and 4 steps that
                    // gives 3, 5, 8, 10, so the increments are 3, 2, 3, 2. The last step lands
                    // exactly on totalHeight.
                    long heightOffset = (long)Math.Round((double)(totalHeight * holeOffset) / layersToProcess,
                        MidpointRounding.AwayFromZero);

                    long layerDifference = heightOffset - previousHeight;

                    previousHeight = heightOffset;

                    // Offsets by the increment only; summed over all steps the layer moves by
                    // exactly totalHeight.
                    holesRemoved = SingletonHolder1997.OffsetPolygons(holesRemoved, layerDifference);

                    if (extraLayerAreasForHoles != null && extraLayerAreasForHoles.Count > 0 && holesRemoved.Count > 0)
                    {
                        // Clipping after every step, not once at the end, keeps each later offset
                        // starting from already-clipped geometry.
                        holesRemoved = SingletonHolder2007.ClipBoolean(holesRemoved, extraLayerAreasForHoles, 0, true);
                    }
                }

                // Add the processed layer to our result
                processedLayers.AddRange(holesRemoved);
            }
        }

        // Pieces from every layer are gathered flat before this one finalization pass.
        return SingletonHolder1957.FinalizeLayers(processedLayers);
    }

    /// <summary>
    /// A null input counts as empty; entries that fail IsPolylinePresent are dropped and each
    /// survivor is passed through ClonePolyline.
    /// </summary>
    private static List<List<ScaledPoint>> FilterNonEmptyPaths(List<List<ScaledPoint>> paths)
    {
        List<List<ScaledPoint>> source = paths ?? [];
        IEnumerable<List<ScaledPoint>> present = source.Where(DelegateCache2.Instance.IsPolylinePresent);

        return [.. present.Select(DelegateCache2.Instance.ClonePolyline)];
    }

    /// <summary>
    /// Finalizes processed layers to ensure they're ready for use
    /// </summary>
    private static List<List<List<ScaledPoint>>> ToFilledRegions(List<List<List<ScaledPoint>>> layers)
    {
        if (layers == null || layers.Count == 0)
        {
            return [];
        }

        try
        {
            // Nested layers are turned into a single path set, so all layers are filled together
            // rather than one by one.
            PathsD paths = SingletonHolder2277.FromNestedList(layers);

            // Returns a new empty list instead of calling FinalizeRegions on an empty path set.
            if (SingletonHolder2167.GetCount(paths) == 0)
            {
                return [];
            }

            // Under the NonZero fill rule a point is inside if its winding count is not zero, so
            // overlapping paths merge whatever their orientation.
            ClosedRegionsD regions = SingletonHolder2187.FinalizeRegions(
                paths,
                TreeFillRule.NonZero,
                ConstantProvider.NumericConstants(7),
                ConstantProvider.GetConstant(18));

            if (regions.Count == 0)
            {
                return [];
            }

            // Convert back to the app's format
            return regions.Select(DelegateCache2.Instance.ExtractRegionPolylines).ToList();
        }
        catch (Exception)
        {
            // The bare throw passes the exception on unchanged, keeping its original stack trace.
            throw;
        }
    }

    /// <summary>
    /// Creates a list of collision layers from a support node
    /// </summary>
    private static List<List<List<ScaledPoint>>> BuildSupportTree(SupportNode node, PathState pathState, TreeSupportConfig config)
    {
        // Same result shape as the token variant, but SupportTreeBuilder gets
        // CancellationToken.None and cannot be cancelled.
        return SupportTreeBuilder.Build(node, pathState, config, CancellationToken.None);
    }

    private static List<List<List<ScaledPoint>>> BuildSupportTreeWithToken(SupportNode node,
                                                                           PathState pathState,
                                                                           TreeSupportConfig config,
                                                                           CancellationToken cancellationToken)
    {
        // Checked before any node data is read, so a cancelled token fails even for a null node.
        cancellationToken.ThrowIfCancellationRequested();
        // Initialize result list
        List<List<List<ScaledPoint>>> result = [];

        // Guard against null node
        if (node == null)
        {
            return result;
        }

        int depth = NodeDepthCalculator.GetDepth(node);
        // A node counts as root when its flag is set and its depth offset is zero or less; that
        // choice changes which collision layers are fetched.
        bool isRootLayer = NodeFlagReader.GetFlag(node) && NodeDepthOffsetReader.GetDepthOffset(node) <= 0;

        // Generate base collision layers
        var collisionLayers = LayerCounter.GetCollisionLayers(depth, isRootLayer);

        cancellationToken.ThrowIfCancellationRequested();

        // Process based on node type
        if (NodeTypeReader.GetNodeType(node) == NodeType.MODEL)
        {
            // Only a model node with a non-empty contour produces geometry: its contour grows by
            // the configured distance in scaled units, then merges with the collision layers.
            if (NodeContourReader.GetContour(node) != null && NodeContourReader.GetContour(node).Any())
            {
                long offset = SingletonHolder2087.ToScaledLength(SingletonHolder4297.GetOffsetDistance(config));
                List<List<List<ScaledPoint>>> offsetLayers = SingletonHolder1997.OffsetPolygons([NodeContourReader.GetContour(node)], offset);

                cancellationToken.ThrowIfCancellationRequested();
                result.AddRange(LayerMerger.Merge(offsetLayers, collisionLayers));
            }

            // Without a contour the empty result still goes through the post filter, like every
            // other model node.
            return SupportPostFilter.Apply(result, node, config);
        }

        if (NodeTypeReader.GetNodeType(node) == NodeType.SUPPORT)
        {
            // A tip needs a negative depth offset and a cleared flag. A set flag with an offset of
            // zero or less marks a root instead, so no node is both.
            bool isTip = NodeDepthOffsetReader.GetDepthOffset(node) < 0 && !NodeFlagReader.GetFlag(node);
            bool isOverhang = NodeOverhangChecker.IsOverhanging(node, config);

            if (isTip && NodeContourReader.GetContour(node) != null && NodeContourReader.GetContour(node).Any())
            {
                // Tips are sliced with isTip true and merged with collision layers; overhangs
                // below are sliced with false and not merged.
                List<List<List<ScaledPoint>>> sliced = TreeSlicer.Slice(node, config, isTip);

                cancellationToken.ThrowIfCancellationRequested();
                result.AddRange(LayerMerger.Merge(sliced, collisionLayers));
                return SupportPostFilter.Apply(result, node, config);
            }

            if (isOverhang && NodeContourReader.GetContour(node) != null && NodeContourReader.GetContour(node).Any())
            {
                result.AddRange(TreeSlicer.Slice(node, config, false));
                return SupportPostFilter.Apply(result, node, config);
            }

            double radius = NodeRadiusReader2.GetRadius(node);

            // A separate probe node holds the position, radius and height, so building the contour
            // from pathState does not touch the original node.
            SupportNode probe = NodeFactory2.Create();
            NodePositionSetter.SetPosition(probe, SingletonHolder5466.GetPosition(node));
            NodeRadiusSetter.SetRadius(probe, radius);
            NodeHeightSetter2.SetHeight(probe, NodeMotion.GetHeight(node));
            List<ScaledPoint> outline = NodeTreeBuilder.BuildContour(probe, pathState);

            cancellationToken.ThrowIfCancellationRequested();

            // Outlines with fewer points than the constant minimum add nothing, and the empty
            // result goes straight to the post filter.
            if (outline != null && outline.Count >= ConstantProvider.GetConstant(8))
            {
                List<List<ScaledPoint>> merged = ContourBuilder2.Build(
                    new List<List<ScaledPoint>>[] { [new List<ScaledPoint>(outline)] },
                    collisionLayers);

                if (merged == null || merged.Count == 0)
                {
                    // Nothing has been added to result on this path yet, so an empty merge returns
                    // an empty, unfiltered list.
                    return result;
                }

                result.Add(merged);
            }

            return SupportPostFilter.Apply(result, node, config);
        }

        // Node types other than model and support reach here with an empty result, which is only
        // converted.
        return SingletonHolder2337.ConvertPolygonsToCollisionLayer(result);
    }

    private static List<List<List<ScaledPoint>>> ExpandSupportLayers(
        IEnumerable<List<List<ScaledPoint>>> layers,
        SupportNode node,
        TreeSupportConfig config)
    {
        // An empty conversion returns early, so the expander only runs on geometry, using
        // collision layers for the node's depth with the root flag off.
        List<List<List<ScaledPoint>>> converted = SingletonHolder2337.ConvertPolygonsToCollisionLayer(layers);

        if (converted.Count == 0)
        {
            return converted;
        }

        return SupportLayerExpander.Expand(converted, node, config,
            LayerCounter.GetCollisionLayers(NodeDepthCalculator.GetDepth(node), false));
    }

    private static List<List<List<ScaledPoint>>> IntersectLayers(IEnumerable<List<List<ScaledPoint>>> layers,
                                                                 List<List<List<ScaledPoint>>> clipLayers)
    {
        List<List<List<ScaledPoint>>> converted = SingletonHolder2337.ConvertPolygonsToCollisionLayer(layers);

        if (converted.Count == 0)
        {
            return converted;
        }

        // With no clip layers the converted input comes back as it is, not clipped against an
        // empty set.
        if (clipLayers == null || clipLayers.Count == 0)
        {
            return converted;
        }

        return SingletonHolder2337.ConvertPolygonsToCollisionLayer(
            SingletonHolder2007.ClipBoolean(converted, clipLayers, 0, true));
    }

    private static double ComputeSupportDistance(SupportNode node, TreeSupportConfig config)
    {
        // The base distance is the node's own distance, floored at a constant; a null node uses
        // the constant alone.
        return SupportDistanceCalculator2.Calculate(node, config,
            Math.Max(ConstantProvider.NumericConstants(7),
                node != null ? NodeDistanceReader.GetDistance(node) : ConstantProvider.NumericConstants(7)));
    }

    private static double ComputeSupportClearance(SupportNode node, TreeSupportConfig config, double baseDistance)
    {
        // A null node or config, a nonzero depth, or a config that passes IsValid all give the
        // constant without further math.
        if (node == null || config == null ||
            NodeDepthCalculator.GetDepth(node) != 0 ||
            ConfigValidator.IsValid(config))
        {
            return ConstantProvider.NumericConstants(7);
        }

        if (!ConfigFlagReader2.IsEnabled(config))
        {
            // With the flag off, the configured limit is used, floored at the same constant.
            return Math.Max(ConstantProvider.NumericConstants(7), ConfigLimitReader.GetLimit(config));
        }

        double distance = Math.Max(ConstantProvider.NumericConstants(7), baseDistance);
        double basePerGroup = Math.Max(SingletonHolder3977.GetBasePerGroup(config), ConstantProvider.NumericConstants(48));
        // ratio * basePerGroup equals max(distance, constant48 * basePerGroup), so the radius term
        // is always divided by at least distance.
        double ratio = Math.Max(distance / basePerGroup, ConstantProvider.NumericConstants(48));
        double limited = Math.Min(
            distance + Math.Max(ConstantProvider.NumericConstants(7), NodeRadiusReader.GetRadius(node)) / (ratio * basePerGroup) * ConstantProvider.NumericConstants(16),
            ConstantProvider.NumericConstants(188));

        // limited caps distance plus the radius term at a ceiling, so the returned extra clearance
        // is that capped addition, floored at another constant.
        return Math.Max(ConstantProvider.NumericConstants(3), limited - distance);
    }

    private static List<List<List<ScaledPoint>>> OffsetSupportLayers(
        IEnumerable<List<List<ScaledPoint>>> layers,
        SupportNode node,
        TreeSupportConfig config,
        List<List<List<ScaledPoint>>> boundaryLayers)
    {
        List<List<List<ScaledPoint>>> converted = SingletonHolder2337.ConvertPolygonsToCollisionLayer(layers);

        if (converted.Count == 0)
        {
            return converted;
        }

        double distance = SupportDistanceCalculator2.Calculate(node, config,
            Math.Max(ConstantProvider.NumericConstants(7), NodeRadius.GetValue(node)));

        // Distances at or below the threshold return the converted layers without any offset.
        if (distance <= ConstantProvider.NumericConstants(7))
        {
            return converted;
        }

        // The step is the larger of a constant and the configured scale times a constant, so a
        // zero scale still gives a positive step.
        return LayerOffsetter.Offset(converted, boundaryLayers, distance,
            Math.Max(ConstantProvider.NumericConstants(15), ConfigScaleReader.GetScale(config) * ConstantProvider.NumericConstants(16)));
    }

    private static List<List<List<ScaledPoint>>> ExpandLayersByStep(
        IEnumerable<List<List<ScaledPoint>>> layers,
        List<List<List<ScaledPoint>>> boundaryLayers,
        double distance,
        double step)
    {
        List<List<List<ScaledPoint>>> expanded = SingletonHolder1957.FinalizeLayers(
            SingletonHolder2337.ConvertPolygonsToCollisionLayer(layers));

        if (expanded.Count == 0 || distance <= ConstantProvider.NumericConstants(7))
        {
            return expanded;
        }

        // The distance splits into whole steps plus a remainder: distance 10 and step 3 give 3
        // steps and a remainder of 1.
        int steps = (int)Math.Floor(distance / step);
        double remainder = distance - steps * step;

        // Apply multiple smaller offsets
        for (int index = 0; index < steps; index += 1)
        {
            expanded = LayerInflater.Inflate(expanded, step);
            // Merging with boundary layers after each inflate keeps every partial growth limited
            // by the boundary before the next step.
            expanded = LayerMerger.Merge(expanded, boundaryLayers);

            if (expanded.Count == 0)
            {
                return expanded;
            }

            // Simplifying only on some iterations, picked by the index modulo a constant, cuts
            // vertex growth without paying for it every step.
            if (index % ConstantProvider.GetConstant(2) == ConstantProvider.GetConstant(17))
            {
                expanded = LayerSimplifier.Simplify(expanded, ConstantProvider.NumericConstants(208));
            }
        }

        // A remainder at or below the threshold is dropped, so the total growth can be slightly
        // less than distance.
        if (remainder > ConstantProvider.NumericConstants(48))
        {
            expanded = LayerInflater.Inflate(expanded, remainder);
        }

        expanded = LayerSimplifier.Simplify(expanded, ConstantProvider.NumericConstants(208));

        // The final simplify is followed by one more boundary merge, since the remainder inflate
        // and simplify may go past the boundary.
        return SingletonHolder1957.FinalizeLayers(LayerMerger.Merge(expanded, boundaryLayers));
    }

    private static List<List<List<ScaledPoint>>> InflateLayers(IEnumerable<List<List<ScaledPoint>>> layers, double delta)
    {
        List<List<List<ScaledPoint>>> converted = SingletonHolder2337.ConvertPolygonsToCollisionLayer(layers);

        if (converted.Count == 0)
        {
            return [];
        }

        // Paths are inflated with square joins, then filled with NonZero, so parts that overlap
        // after growing merge into single regions.
        ClosedRegionsD regions = SingletonHolder2187.FinalizeRegions(
            SingletonHolder2317.InflatePaths(
                SingletonHolder2277.FromNestedList(converted),
                delta,
                TreeJoinType.Square,
                ConstantProvider.NumericConstants(7),
                ConstantProvider.NumericConstants(3),
                ConstantProvider.NumericConstants(81),
                ConstantProvider.GetConstant(18)),
            TreeFillRule.NonZero,
            ConstantProvider.NumericConstants(7),
            ConstantProvider.GetConstant(18));

        return regions.Select(DelegateCache2.Instance.ExtractRegionPaths2).ToList();
    }
}

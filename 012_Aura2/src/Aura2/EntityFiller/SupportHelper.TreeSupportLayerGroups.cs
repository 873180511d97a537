/*
 * Builds tree-support layer groups and applies them to layer contours. BuildSupportEntities walks
 * the processing layers and merges each layer's contours with those of its neighbours into a
 * family area. It pairs that area with a run of higher layers found by FindLayerRange.
 * CollectSupportRegions later clips one layer's contours against every group whose range covers
 * that layer. The remaining helpers work on ScaledPoint contour sets through the PathsD boolean
 * and offset operations, and cancellation is checked inside each explicit loop.
 */
using Aura2.EntityFiller.TreeGeometry;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// Produces at most one LayerGroup per processing layer, and ranges from different layers may
    /// overlap. progress receives (done, total) counted in processing layers and ends with (total,
    /// total). When there are no processing layers it returns an empty list without calling
    /// progress.
    /// </summary>
    private static List<LayerGroup> BuildSupportEntities(
        IReadOnlyList<SupportLayerData> orderedLayers,
        TreeSupportConfig treeSupportConfig,
        CancellationToken cancellationToken,
        Action<int, int>? progress)
    {
        List<LayerGroup> segments = [];
        IReadOnlyList<(int OriginalIndex, List<List<List<ScaledPoint>>> Contours)> processingLayersWithContours = GetTreeSupportProcessingLayersWithContours(orderedLayers);
        if (processingLayersWithContours.Count == 0)
            return [];

        // Only the contour sets are copied here, so that neighbours can be addressed by processing
        // index. OriginalIndex is still read from the tuple list when the range is looked up.
        List<List<List<List<ScaledPoint>>>> processingLayersWithContourSets = processingLayersWithContours
            .Select(static x => x.Contours)
            .ToList();

        // Для текущего слоя объединяем область не только с предыдущим,
        // но и со следующим конвертированным слоем по данным ScaledPoint без lookup-карт пути.
        for (int processingIndex = 0; processingIndex < processingLayersWithContours.Count; processingIndex++)
        {
            cancellationToken.ThrowIfCancellationRequested();
            progress?.Invoke(processingIndex, processingLayersWithContours.Count);

            List<List<List<ScaledPoint>>> currentContours = processingLayersWithContourSets[processingIndex];
            if (currentContours.Count == 0)
                continue;

            // The first and last processing layers have only one neighbour, and the missing side
            // falls back to the layer's own contours. With a single processing layer,
            // familyContours therefore holds its contours twice before simplification.
            List<List<List<ScaledPoint>>> layerAreaContours = processingIndex + 1 < processingLayersWithContourSets.Count
                ? UnionTreeSupportContours(currentContours, processingLayersWithContourSets[processingIndex + 1], 0, true)
                : currentContours;
            List<List<List<ScaledPoint>>> previousAreaContours = processingIndex > 0
                ? UnionTreeSupportContours(currentContours, processingLayersWithContourSets[processingIndex - 1], 0, true)
                : currentContours;

            // The two unions are concatenated rather than unioned again. SimplifyContourSet below
            // is what merges any overlap between them.
            List<List<List<ScaledPoint>>> familyContours = new();
            familyContours.AddRange(layerAreaContours);
            familyContours.AddRange(previousAreaContours);
            if (familyContours.Count == 0)
                continue;

            (int startIndex, int endExclusive) = FindLayerRange(orderedLayers, processingLayersWithContours[processingIndex].OriginalIndex, treeSupportConfig, cancellationToken);
            // The range is looked up by the layer's index in orderedLayers, not by its processing
            // index. An empty range means no layer qualified above the boundary height, so this
            // layer yields no group.
            if (startIndex == endExclusive)
                continue;

            segments.Add(new LayerGroup
            {
                StartIndex = startIndex,
                EndExclusive = endExclusive,
                AreaContours = ScaledPointPrimitive.SimplifyContourSet(familyContours)
            });
        }

        cancellationToken.ThrowIfCancellationRequested();
        progress?.Invoke(processingLayersWithContours.Count, processingLayersWithContours.Count);
        return segments;
    }

    /// <summary>
    /// For each group that covers layerIndex, the group area minus the margin-built copy of the
    /// layer is subtracted from the layer's contours, and the result is collected. A group whose
    /// area is fully covered by that copy contributes nothing.
    /// </summary>
    private static List<List<List<ScaledPoint>>> CollectSupportRegions(
        List<List<List<ScaledPoint>>> currentLayerContours,
        int layerIndex,
        IReadOnlyList<LayerGroup> segments,
        TreeSupportConfig treeSupportConfig,
        CancellationToken cancellationToken)
    {
        if (currentLayerContours == null || currentLayerContours.Count == 0)
            return new List<List<List<ScaledPoint>>>();

        List<List<List<ScaledPoint>>> mergedContours = new();
        // This copy is built once, before the loop, from the family margin converted to scaled
        // distance, and every group subtraction shares it.
        List<List<List<ScaledPoint>>> immutableCurrentLayerContours = TreeSupportBoundaryUnionBuilder.CreateImmutableContourSet(
            currentLayerContours,
            TreeSupportNumericTuning.ToScaledDistance(TreeSupportConfigProjection.GetFamilyMarginNm(treeSupportConfig)));

        foreach (LayerGroup segment in segments)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // Ranges are half-open, which matches the exclusive end returned by FindLayerRange.
            if (layerIndex < segment.StartIndex || layerIndex >= segment.EndExclusive)
                continue;

            List<List<List<ScaledPoint>>> unionContours = SubtractTreeSupportContours(segment.AreaContours, immutableCurrentLayerContours);
            if (unionContours.Count == 0)
                continue;

            mergedContours.AddRange(SubtractTreeSupportContours(currentLayerContours, unionContours));
        }

        // Zero or one contour set is returned as it is. Several sets, which can overlap when more
        // than one group covers the layer, are simplified together.
        if (mergedContours.Count <= 1)
            return mergedContours;

        return ScaledPointPrimitive.SimplifyContourSet(mergedContours);
    }

    /// <summary>
    /// Takes the first layer whose bottom (LayerTopZ minus LayerPrintZ) is at or above
    /// boundaryTopZ, then extends over up to the configured boundary layer count of layers that
    /// stack without gaps. Example: a given top of 1000 and a height of 500 Z units give
    /// boundaryTopZ 1500. With a count of 3 and layers spanning 1500–1700, 1700–1900 and 1900–2100,
    /// the range covers those three layers.
    /// </summary>
    private static (int StartLayerIndex, int EndLayerIndexExclusive) FindLayerRange(IReadOnlyList<SupportLayerData> orderedLayers, int layerIndex, TreeSupportConfig treeSupportConfig, CancellationToken cancellationToken)
    {
        // boundaryTopZ adds a height converted to layer Z units to the top Z of the given layer;
        // negative configured heights are clamped to 0, and the checked cast
        // throws on overflow instead of wrapping.
        long boundaryTopZ = (long)orderedLayers[layerIndex].LayerTopZ + checked((long)TreeSupportNumericTuning.ToLayerZUnits(System.Math.Max(0.0, TreeSupportConfigProjection.GetBoundaryMaxHeightNm(treeSupportConfig))));

        // Count serves as the not-found value: the while loop below then does not run, and the
        // empty range (Count, Count) is returned.
        int startLayerIndex = orderedLayers.Count;
        for (int index = 0; index < orderedLayers.Count; index++)
        {
            cancellationToken.ThrowIfCancellationRequested();
            SupportLayerData layer = orderedLayers[index];
            // Null layers and layers with a non-positive print height are skipped during this
            // search, but they end the run in the extension loop below.
            if (layer == null)
                continue;

            if (layer.LayerPrintZ <= 0)
                continue;

            if ((long)layer.LayerTopZ - (long)layer.LayerPrintZ < boundaryTopZ)
                continue;

            startLayerIndex = index;
            break;
        }

        int endLayerIndexExclusive = startLayerIndex;
        // A count of zero or less leaves the range empty.
        int remainingBoundaryLayers = TreeSupportConfigProjection.GetBoundaryLayerCount(treeSupportConfig);
        while (endLayerIndexExclusive < orderedLayers.Count && remainingBoundaryLayers > 0)
        {
            cancellationToken.ThrowIfCancellationRequested();
            SupportLayerData layer = orderedLayers[endLayerIndexExclusive];
            if (layer == null)
                break;

            if (layer.LayerPrintZ <= 0)
                break;

            // The first layer in the range is always accepted. Each later layer must have its
            // bottom exactly equal to the previous layer's top, so any gap or overlap in Z ends
            // the run.
            if (endLayerIndexExclusive > startLayerIndex && (long)layer.LayerTopZ - (long)layer.LayerPrintZ != orderedLayers[endLayerIndexExclusive - 1].LayerTopZ)
                break;

            endLayerIndexExclusive++;
            remainingBoundaryLayers--;
        }

        return (startLayerIndex, endLayerIndexExclusive);
    }

    /// <summary>
    /// Returns the even-odd intersection of the two contour sets, simplified into closed regions.
    /// Null inputs count as empty, and an empty side gives an empty result without running the
    /// boolean operation.
    /// </summary>
    private static List<List<List<ScaledPoint>>> MergeSupportPolygons(IEnumerable<List<List<ScaledPoint>>>? first, IEnumerable<List<List<ScaledPoint>>>? second)
    {
        IEnumerable<List<List<ScaledPoint>>> firstSource = first ?? Enumerable.Empty<List<List<ScaledPoint>>>();
        IEnumerable<List<List<ScaledPoint>>> secondSource = second ?? Enumerable.Empty<List<List<ScaledPoint>>>();
        PathsD firstPaths = TreeGeometryAdapter.ToPaths(firstSource);
        PathsD secondPaths = TreeGeometryAdapter.ToPaths(secondSource);
        if (firstPaths.Count == 0 || secondPaths.Count == 0)
            return new List<List<List<ScaledPoint>>>();

        PathsD intersectionPaths = TreeBooleanOps.Execute(firstPaths, secondPaths, TreeClipOperation.Intersection, TreeFillRule.EvenOdd);
        ClosedRegionsD simplifiedRegions = TreeBooleanOps.Simplify(intersectionPaths, TreeFillRule.EvenOdd);
        return simplifiedRegions.Select(TreeGeometryAdapter.ToContour).ToList();
    }

    /// <summary>
    /// Accepts only finite values from the lower bound (0, or constant 240 when useAlternateMinimum
    /// is set) up to constant 167, both inclusive. NaN and infinities fail double.IsFinite, and the
    /// message prints the minimum but not the maximum.
    /// </summary>
    internal static void ValidateAngleRange(double externalFlow, bool useAlternateMinimum = false)
    {
        double minimum = useAlternateMinimum ? ConstantProvider.GetConstant(240) : 0;
        if (!double.IsFinite(externalFlow) || externalFlow < minimum || externalFlow > ConstantProvider.NumericConstants(167))
            throw new ArgumentOutOfRangeException(nameof(externalFlow), $"Внешний поток должен быть в диапазоне [{minimum}; максимум].");
    }

    /// <summary>
    /// A null config throws, and ExternalFlow is validated against the default lower bound before
    /// any early return, so an out-of-range value throws even when skipExpansion is set. When
    /// nothing is expanded, the input list itself is returned, or a new empty list if it is null.
    /// </summary>
    internal static List<List<List<ScaledPoint>>> OffsetSupportLayers(List<List<List<ScaledPoint>>> modelContours, List<List<List<ScaledPoint>>> boundaryContours, TreeSupportConfig treeSupportConfig, bool skipExpansion)
    {
        ArgumentNullException.ThrowIfNull(treeSupportConfig, nameof(treeSupportConfig));
        ValidateAngleRange(treeSupportConfig.ExternalFlow);

        if (modelContours == null || modelContours.Count == 0 || treeSupportConfig.ExternalFlow == 0.0 || skipExpansion)
            return modelContours ?? new List<List<List<ScaledPoint>>>();

        // Both distances are rounded to whole units, and the checked casts throw OverflowException
        // instead of wrapping. The second distance is TotalExpand scaled by constants 161 and 9.
        return TreeGeometryAdapter.ToClipperPaths(TreeBooleanOps.ExpandWithBoundary(
            TreeGeometryAdapter.ToPaths(modelContours),
            checked((long)Math.Round(treeSupportConfig.ExternalFlow * ConstantProvider.NumericConstants(9))),
            TreeGeometryAdapter.ToPaths(boundaryContours),
            checked((long)Math.Round(treeSupportConfig.TotalExpand * ConstantProvider.NumericConstants(161) * ConstantProvider.NumericConstants(9))),
            0,
            true));
    }

    /// <summary>
    /// Splits currentContours into the part kept clear of recent lower processing layers (source)
    /// and the overlap with them (target). On every early return, the source is currentContours
    /// itself and the target is an empty list.
    /// </summary>
    internal static (List<List<List<ScaledPoint>>> SourceContours, List<List<List<ScaledPoint>>> TargetContours) BuildSupportLayerPair(List<List<List<ScaledPoint>>> currentContours, IReadOnlyList<SupportLayerData> layers, int layerIndex, TreeSupportConfig treeSupportConfig, CancellationToken cancellationToken = default)
    {
        List<List<List<ScaledPoint>>> targetContours = new List<List<List<ScaledPoint>>>();
        // Because && binds tighter than ||, this returns early when neither HasBranchRadius nor
        // HasExtraWidth is set.
        if (currentContours.Count == 0 || layerIndex <= 0 || !treeSupportConfig.HasBranchRadius && !treeSupportConfig.HasExtraWidth)
            return (currentContours, targetContours);

        // Example: a max height of 600 over a layer height of 200 gives 3, and 500 over 200 gives
        // 2.5, which rounds away from zero to 3.
        int boundaryLayerCount = checked((int)Math.Round(Math.Max(0.0, TreeSupportConfigProjection.GetBoundaryMaxHeightNm(treeSupportConfig)) / TreeSupportConfigProjection.GetBoundaryLayerHeightNm(treeSupportConfig), MidpointRounding.AwayFromZero));
        if (boundaryLayerCount <= 0 || layerIndex < boundaryLayerCount)
            return (currentContours, targetContours);

        IReadOnlyList<(int OriginalIndex, List<List<List<ScaledPoint>>> Contours)> processingLayersWithContours = GetTreeSupportProcessingLayersWithContours(layers);
        // The window below is indexed by this processing position, while the early check above
        // compares layerIndex, the index in layers.
        int currentProcessingPosition = layers[layerIndex].ProcessingIndex;
        PathsD sourcePaths = TreeGeometryAdapter.ToPaths(currentContours);
        PathsD overlapPaths = new PathsD(PathKind.Closed, 0);

        // Looks back from the current processing layer through at most boundaryLayerCount earlier
        // layers, inclusive, stopping at processing index 0. The current layer itself is not
        // intersected.
        for (int offset = 1; offset <= boundaryLayerCount && offset <= currentProcessingPosition; offset++)
        {
            cancellationToken.ThrowIfCancellationRequested();
            PathsD targetPaths = TreeGeometryAdapter.ToPaths(processingLayersWithContours[currentProcessingPosition - offset].Contours);
            // Each intersection is appended without a union, so overlaps from several earlier
            // layers may stack. The later NonZero operations treat them as one area.
            foreach (PathD path in TreeBooleanOps.Execute(sourcePaths, targetPaths, TreeClipOperation.Intersection, TreeFillRule.NonZero))
                overlapPaths.Add(path);
        }

        if (overlapPaths.Count == 0)
            return (currentContours, targetContours);

        // The overlap is grown by constant 10 with round joins before the subtraction, so the
        // source keeps a gap around the overlap instead of touching it.
        PathsD cushionPaths = TreeBooleanOps.Offset(overlapPaths, ConstantProvider.NumericConstants(10), TreeJoinType.Round);
        PathsD remainingPaths = TreeBooleanOps.Execute(sourcePaths, cushionPaths, TreeClipOperation.Difference, TreeFillRule.NonZero);
        // Example: position 5 with count 3 looks at processing layers 4, 3 and 2, and any overlap
        // that also lies inside layer 2 is removed from the target. At position 3 the window
        // reaches index 0, so this step is skipped. The cushion was already built from the full
        // overlap, so the source is not affected.
        if (currentProcessingPosition > boundaryLayerCount)
        {
            PathsD oldestLayerPaths = TreeGeometryAdapter.ToPaths(processingLayersWithContours[currentProcessingPosition - boundaryLayerCount].Contours);
            PathsD oldestOverlapPaths = TreeBooleanOps.Execute(overlapPaths, oldestLayerPaths, TreeClipOperation.Intersection, TreeFillRule.NonZero);
            if (oldestOverlapPaths.Count > 0)
                overlapPaths = TreeBooleanOps.Execute(overlapPaths, oldestOverlapPaths, TreeClipOperation.Difference, TreeFillRule.NonZero);
        }

        return (TreeGeometryAdapter.ToContours(remainingPaths), TreeGeometryAdapter.ToContours(overlapPaths));
    }
}

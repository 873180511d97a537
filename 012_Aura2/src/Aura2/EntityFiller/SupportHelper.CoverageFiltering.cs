/*
 * Computes bounding boxes of nested point paths, filters path groups by overlap with a part's box
 * and by how much of their area falls inside part and layer clip groups, and merges, offsets or
 * intersects regions. ProcessLayers forwards to ProcessLayersParallel, which fills a shared
 * LayerDropContext and runs its ProcessItem over every layer entry, gathering results in a
 * concurrent dictionary and failures in a concurrent queue. BuildLayerResult copies one layer's
 * data onto a part and builds its support geometry from layer geometry, merged active anchors and
 * the part's shell.
 */
using Aura2.Aura.Engine.Util;
using Aura2.EntityFiller.TreeGeometry;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// Finds the axis-aligned box over every point in every non-null sub-path of every non-null
    /// group, as (minX, minY, maxX, maxY) widened by margin on each side. Returns false with a
    /// default box when there are no points, which includes a null input. Example: points (2,5) and
    /// (8,1) with margin 3 give (-1,-2,11,8).
    /// </summary>
    private static bool TryGetLayerBounds(
        IEnumerable<List<List<ScaledPoint>>>? paths,
        long margin,
        out (long, long, long, long) box)
    {
        long minX = 0;
        long minY = 0;
        long maxX = 0;
        long maxY = 0;
        var foundPoints = false;

        // A null paths argument falls back to an empty sequence, so nothing is visited and the
        // method returns false.
        foreach (var group in paths as IEnumerable<List<List<ScaledPoint>>> ?? Enumerable.Empty< List<List<ScaledPoint>>>())
        {
            if (group == null)
            {
                continue;
            }

            foreach (var subPath in group)
            {
                if (subPath == null)
                {
                    continue;
                }

                foreach (var point in subPath)
                {
                    // The first point seeds all four extremes; without this, the zero starting
                    // values would be pulled into the box.
                    if (!foundPoints)
                    {
                        minX = point.X;
                        minY = point.Y;
                        maxX = point.X;
                        maxY = point.Y;
                        foundPoints = true;
                        continue;
                    }

                    minX = Math.Min(minX, point.X);
                    minY = Math.Min(minY, point.Y);
                    maxX = Math.Max(maxX, point.X);
                    maxY = Math.Max(maxY, point.Y);
                }
            }
        }

        if (!foundPoints)
        {
            box = default;
            return false;
        }

        // checked makes the margin arithmetic throw OverflowException near the long limits instead
        // of wrapping round.
        box = checked((
            minX - margin,
            minY - margin,
            maxX + margin,
            maxY + margin));

        return true;
    }

    /// <summary>
    /// For vertical input, keeps only groups whose own box (margin 0) overlaps partBounds. The
    /// tests are strict, so a box that only touches an edge still counts as overlapping.
    /// Non-vertical input always gets a new empty list, while an empty vertical input gets back the
    /// normalized list. Example: a path box of (0,0,10,10) against part (10,5,20,15) passes all
    /// four tests and is kept.
    /// </summary>
    private static List<List<List<ScaledPoint>>> FilterPathsInBounds(
        IEnumerable<List<List<ScaledPoint>>>? paths,
        bool vertical,
        (long, long, long, long) partBounds)
    {
        var list = SingletonHolder2337.ToSafeList(paths);
        if (!vertical || list.Count == 0)
        {
            return vertical
                ? list
                : new List<List<List<ScaledPoint>>>();
        }

        List<List<List<ScaledPoint>>> filtered = [];
        foreach (var path in list)
        {
            // A group with no points has no box and is dropped.
            if (!TryGetLayerBounds(new[] { path }, 0, out var pathBounds))
            {
                continue;
            }

            // Tuple items are (minX, minY, maxX, maxY); each test drops a path lying wholly to the
            // left of, below, above or to the right of the part.
            if (pathBounds.Item3 < partBounds.Item1)
            {
                continue;
            }
            if (pathBounds.Item4 < partBounds.Item2)
            {
                continue;
            }
            if (pathBounds.Item2 > partBounds.Item4)
            {
                continue;
            }
            if (pathBounds.Item1 > partBounds.Item3)
            {
                continue;
            }
            filtered.Add(path);
        }
        return filtered;
    }

    /// <summary>
    /// Merges the candidates only when there is more than one group, then offsets by the amount
    /// only when it is positive. A zero or negative offset returns the merged list, or the single
    /// normalized group, unchanged.
    /// </summary>
    private static List<List<List<ScaledPoint>>> OffsetRegions(
        IEnumerable<List<List<ScaledPoint>>>? candidates,
        long offset)
    {
        var normalized = SingletonHolder2337.ToSafeList(candidates);
        if (normalized.Count == 0)
        {
            return normalized;
        }

        var working = normalized.Count > 1 ? SingletonHolder1957.Merge(normalized) : normalized;
        return offset <= 0 ? working : SingletonHolder1997.Offset(working, offset);
    }

    /// <summary>
    /// Decides group by group what to keep. When preserveGhostLike is set, every group is kept
    /// without measuring, but cancellation is still checked for each one. Otherwise, groups whose
    /// area is at or below the NumericConstants(7) threshold are skipped, and the rest are measured
    /// against two clip groups in an order set by vertical. Vertical paths try layer coverage first
    /// against one area ratio and then part coverage. Non-vertical paths try part coverage first
    /// and then compare layer coverage with the absolute minGroupLength rather than a share of the
    /// path area.
    /// </summary>
    private static List<List<List<ScaledPoint>>> FilterRegionsByCoverage(
        IEnumerable<List<List<ScaledPoint>>>? paths,
        bool vertical,
        bool preserveGhostLike,
        TreeClipper2D.PathGroup partClipper,
        TreeClipper2D.PathGroup layerClipper,
        double minGroupLength,
        CancellationToken t)
    {
        List<List<List<ScaledPoint>>> candidates = [];
        foreach (var path in SingletonHolder2337.ToSafeList(paths))
        {
            bool keep;
            if (preserveGhostLike)
            {
                keep = preserveGhostLike;
                t.ThrowIfCancellationRequested();
            }
            else
            {
                var pathArea = RegionAreaCalculator.GetArea(path);
                if (pathArea <= ConstantProvider.NumericConstants(7))
                {
                    continue;
                }

                // Converts the single group into the double-precision form that the clip helpers
                // take.
                var normalizedPath = SingletonHolder2277.ToPathsD(new[] { path });
                if (vertical)
                {
                    keep = ComputeCoverageArea(normalizedPath, layerClipper) >= ConstantProvider.NumericConstants(210) * pathArea;
                    if (!keep)
                    {
                        keep = ComputeCoverageArea(normalizedPath, partClipper) >= ConstantProvider.NumericConstants(75) * pathArea;
                    }
                }
                else
                {
                    keep = ComputeCoverageArea(normalizedPath, partClipper) >= ConstantProvider.NumericConstants(75) * pathArea;
                    if (!keep)
                    {
                        keep = ComputeCoverageArea(normalizedPath, layerClipper) >= minGroupLength;
                    }
                }
            }

            if (keep)
            {
                candidates.Add(path);
            }
        }

        return candidates;
    }

    /// <summary>
    /// Intersects the paths with the clip group under the non-zero fill rule and returns the area
    /// of the result scaled by NumericConstants(71). Null or empty paths, a null or empty clip
    /// group and an empty intersection all return the NumericConstants(7) value instead.
    /// </summary>
    private static double ComputeCoverageArea(
        PathsD? paths,
        TreeClipper2D.PathGroup? remainingClipper)
    {
        if (paths == null ||
            SingletonHolder2167.GetCount(paths) == 0 ||
            remainingClipper == null ||
            PathGroupState.IsEmpty(remainingClipper))
        {
            return ConstantProvider.NumericConstants(7);
        }

        var clipped = PathGroupClipper.Clip(paths, remainingClipper, TreeFillRule.NonZero, ConstantProvider.NumericConstants(7));
        return SingletonHolder2167.GetCount(clipped) != 0
            ? SingletonHolder2407.GetArea(clipped) * ConstantProvider.NumericConstants(71)
            : ConstantProvider.NumericConstants(7);
    }

    /// <summary>
    /// Intersects subject with clip under non-zero fill after converting both sides to double
    /// paths, then turns each resulting closed region back into a path group. When either side is
    /// empty, it returns a new empty list without calling the clipper.
    /// </summary>
    private static List<List<List<ScaledPoint>>> ClipRegions(
        IEnumerable<List<List<ScaledPoint>>>? subject,
        IEnumerable<List<List<ScaledPoint>>>? clip)
    {
        var subjectPaths = SingletonHolder2337.ToSafeList(subject);
        var clipPaths = SingletonHolder2337.ToSafeList(clip);
        if (subjectPaths.Count == 0 || clipPaths.Count == 0)
        {
            return new List<List<List<ScaledPoint>>>();
        }

        ClosedRegionsD clippedRegions = SingletonHolder2187.ToRegions(
            SingletonHolder2177.Execute(
                SingletonHolder2277.ToPathsD(subjectPaths),
                SingletonHolder2277.ToPathsD(clipPaths),
                TreeClipOperation.Intersection,
                TreeFillRule.NonZero,
                ConstantProvider.NumericConstants(7),
                ConstantProvider.GetConstant(18)),
            TreeFillRule.NonZero,
            ConstantProvider.NumericConstants(7),
            ConstantProvider.GetConstant(18));

        return ((IEnumerable<ClosedRegionD>)clippedRegions)
            .Select(DelegateCache2.Instance.ConvertRegionToPaths)
            .ToList();
    }

    /// <summary>
    /// Non-cancellable entry point: passes CancellationToken.None and no per-layer progress
    /// callback to the parallel version.
    /// </summary>
    private static Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>> SupportGeometry, List<List<List<ScaledPoint>>> ShellAnchors)> ProcessLayers(
        Dictionary<int, LayerData2> allDownSkinData,
        List<SupportLayerData> parts,
        SessionSet sessionSet,
        Action<double>? progress = null)
    {
        return ProcessLayersParallel(allDownSkinData, parts, sessionSet, CancellationToken.None, progress, null);
    }

    /// <summary>
    /// All loop iterations share one context, so its fields must be set before Parallel.ForEach
    /// starts. Workers are capped at the processor count. Queued errors are rethrown together as
    /// one AggregateException; otherwise the concurrent results are copied into a plain Dictionary
    /// keyed by part.
    /// </summary>
    private static Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>> SupportGeometry, List<List<List<ScaledPoint>>> ShellAnchors)> ProcessLayersParallel(
        Dictionary<int, LayerData2> allDownSkinData,
        List<SupportLayerData> parts,
        SessionSet sessionSet,
        CancellationToken cancellationToken,
        Action<double>? progress = null,
        Action<int, int>? layerProgress = null)
    {
        var context = new LayerDropContext();

        context.DropCancelToken = cancellationToken;
        context.Parts = parts;
        context.Progress = progress;
        context.LayerProgress = layerProgress;
        // Because this check runs before validation, a cancelled token throws
        // OperationCanceledException even when the arguments are invalid.
        context.DropCancelToken.ThrowIfCancellationRequested();
        context.Results =
            new ConcurrentDictionary<SupportLayerData, (List<List<List<ScaledPoint>>>,
                List<List<List<ScaledPoint>>>)>();

        if (allDownSkinData == null ||
            !allDownSkinData.Any())
        {
            throw new ArgumentException(
                global::StringTable.GetFormatString(36309),
                global::StringTable.GetFormatString(36129));
        }

        if (context.Parts == null ||
            context.Parts.Count == 0)
        {
            throw new ArgumentException(
                global::StringTable.GetFormatString(36119),
                global::StringTable.GetFormatString(36213));
        }

        // Total is the number of layer entries; the other counters and the error queue are reset
        // before any worker runs.
        context.Total = allDownSkinData.Count;
        context.Completed = 0;
        context.Errors = new ConcurrentQueue<Exception>();
        context.Reported = 0;

        Parallel.ForEach(
            allDownSkinData.ToList(),
            new ParallelOptions
            {
                MaxDegreeOfParallelism = Environment.ProcessorCount,
                CancellationToken = context.DropCancelToken,
            },
            new Action<KeyValuePair<int, LayerData2>, ParallelLoopState>(context.ProcessItem));

        // Checked again after the loop so that cancellation takes priority over reporting the
        // collected errors.
        context.DropCancelToken.ThrowIfCancellationRequested();

        if (!context.Errors.IsEmpty)
        {
            throw new AggregateException(
                global::StringTable.GetFormatString(36206),
                context.Errors);
        }

        return new Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>(
            context.Results);
    }

    /// <summary>
    /// Copies one layer's data onto the part and builds the result. Candidates, remaining geometry
    /// (stored as the floor), region support and ghost-like data are written to the part, with null
    /// lists replaced by empty ones. The shell-anchor flag comes from anchors the part already
    /// holds. Contacts are merged only when there are two or more groups; otherwise the list is
    /// only normalized.
    /// </summary>
    private static (List<List<List<ScaledPoint>>> SupportGeometry, List<List<List<ScaledPoint>>> ShellAnchors) BuildLayerResult(
        SupportLayerData part,
        LayerData2 data)
    {
        var candidateGeometry = LayerCandidatesAccessor.GetCandidates(data)
                                ?? new List<List<List<ScaledPoint>>>();

        PartCandidatesAccessor.SetCandidates(part, candidateGeometry);

        PartShellAnchorFlagAccessor.SetHasShellAnchors(
            part,
            PartShellAnchorsAccessor.GetShellAnchors(part).Count > 0);

        var regularVertical = LayerRemainingAccessor.GetRemaining(data)
                              ?? new List<List<List<ScaledPoint>>>();

        FloorSetter.SetFloor(part, regularVertical);

        var rawRegionOwnedSupport = LayerRegionSupportAccessor.GetRegionSupport(data)
                                    ?? new List<List<List<ScaledPoint>>>();

        SingletonHolder1987.SetRegionSupport(part, rawRegionOwnedSupport);

        LayerDataAssigner.Assign(part, LayerGhostAccessor.GetGhostLike(data));

        var contacts = LayerContactAccessor.GetContacts(data);
        var mergeContacts = contacts != null && contacts.Count > 1;
        PartContactAccessor.SetContacts(
            part,
            mergeContacts
                ? SingletonHolder1957.Merge(contacts)
                : SingletonHolder2337.ToSafeList(contacts));

        // Support geometry starts empty and takes the layer geometry only when that geometry is
        // non-empty.
        var finalSupportGeometry = new List<List<List<ScaledPoint>>>();

        var layerGeometry = LayerGeometryAccessor.GetGeometry(data);
        if (layerGeometry != null && layerGeometry.Any())
        {
            finalSupportGeometry = layerGeometry;
        }

        var activeAnchors = LayerAnchorsAccessor.GetActiveAnchors(data);
        var shellAnchors = new List<List<List<ScaledPoint>>>();

        if (activeAnchors.Any())
        {
            shellAnchors = SingletonHolder1957.Merge(activeAnchors);
        }

        var supportGeometry = finalSupportGeometry;

        // Anchors are combined in only when both sides are non-empty, and the part's shell is
        // added only when geometry is non-empty. Empty layer geometry therefore gives empty
        // support geometry even when anchors exist. Both Combine calls use GetConstant(2) and
        // true.
        if (finalSupportGeometry.Any() && shellAnchors.Any())
        {
            supportGeometry = SingletonHolder2007.Combine(
                supportGeometry,
                shellAnchors,
                ConstantProvider.GetConstant(2),
                true);
        }

        if (supportGeometry.Any() &&
            SafeListExtension.TrueAny(PartShellAccessor.GetShell(part)))
        {
            supportGeometry = SingletonHolder2007.Combine(
                supportGeometry,
                PartShellAccessor.GetShell(part),
                ConstantProvider.GetConstant(2),
                true);
        }

        // The returned anchors are the merged active anchors, or a new empty list when there are
        // none.
        return (supportGeometry, shellAnchors);
    }
}

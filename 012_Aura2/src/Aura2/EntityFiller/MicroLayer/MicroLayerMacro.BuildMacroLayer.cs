/*
 * Builds and ranks macro-layer fiber results, and clones layer contexts. BuildMacroLayer copies a
 * source context's fibers and layer sets into a new FiberResult, then records how many selected
 * rings match those fibers and a per-fiber point sum. IsLayerGreater orders such results by match
 * count, then fiber count, then point count. The remaining helpers filter rings, count ring
 * matches, test a fiber against a ring and excluded rings, compare two point paths, and read a
 * fiber's points from whichever segment source its GUID check accepts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.EntityFiller.MicroLayer;

public partial class MicroLayerMacro : MicroLayerBase
{
    private static FiberResult BuildMacroLayer(LayerContext source, List<List<List<ScaledPoint>>> layers, int maskRuleId, int bandIndex, int zoneIndex)
    {
        // Rings come from RingSelector, not from SelectValidRings below, so the zone guard in that
        // method does not apply here.
        List<List<ScaledPoint>> rings = RingSelector.SelectRings(layers, bandIndex, zoneIndex);
        FiberResult result = FiberResultFactory.Create();
        RuleIdWriter.Write(result, maskRuleId);

        List<PolygonFiber>? sourceFibers = FiberCollectionProvider.GetFibers(source);
        // ToList gives the result its own list object, so adding or removing fibers in one list
        // does not affect the other; the fibers themselves stay shared. A null source collection
        // becomes an empty list.
        ResultFiberWriter.Write(result, sourceFibers?.ToList() ?? new List<PolygonFiber>());

        // Each of the six layer sets passes through CopyLayers, so the result never holds a null
        // layer set.
        SupportLayerWriter.Write(result, CopyLayers(SupportFiberProvider.GetLayers(source)));
        OuterLayerWriter.Write(result, CopyLayers(OuterLayerProvider.GetLayers(source)));
        InnerLayerWriter.Write(result, CopyLayers(InnerLayerProvider.GetLayers(source)));
        SourceLayerWriter.Write(result, CopyLayers(LayerSource2.GetLayers(source)));
        ExtraLayerWriter.Write(result, CopyLayers(LayerReader.GetLayers(source)));
        ThresholdLayerWriter.Write(result, CopyLayers(ThresholdProvider.GetLayers(source)));

        // The count is taken against the source fibers, not against the copied list written above.
        MatchCountWriter.Write(result, RingMatchCounter.Count(rings, FiberCollectionProvider.GetFibers(source)));

        List<PolygonFiber>? fibers = FiberCollectionProvider.GetFibers(source);
        long pointCount;
        if (fibers == null)
        {
            pointCount = ConstantProvider.GetConstant(3);
        }
        else
        {
            // The ??= stores the delegate in a static cache on first use, so later calls reuse it.
            // The sum adds that delegate's value for each fiber; for example, fibers giving 4, 6
            // and 10 produce 20.
            Func<PolygonFiber, long> selector = DelegateCache.FiberPointSum ??= DelegateCache.DelegateHandlers.Evaluate;
            pointCount = fibers.Sum(selector);
        }

        PointCountWriter.Write(result, pointCount);
        return result;

        static List<List<List<ScaledPoint>>> CopyLayers(List<List<List<ScaledPoint>>>? original)
        {
            // A null input skips the copier, and a null result from the copier also falls back to
            // a new empty list.
            return (original == null ? null : SingletonHolder5622.CopyLayers(original))
                ?? new List<List<List<ScaledPoint>>>();
        }
    }

    private static List<List<ScaledPoint>> SelectValidRings(List<List<List<ScaledPoint>>> layers, int bandIndex, int zoneIndex)
    {
        // At or below this threshold the method returns an empty list without looking at the
        // layers.
        if (zoneIndex <= ConstantProvider.GetConstant(3))
        {
            return new List<List<ScaledPoint>>();
        }

        List<List<ScaledPoint>>? rings = null;
        if (layers != null)
        {
            Func<List<List<ScaledPoint>>, bool> groupFilter = DelegateCache.RingGroupFilter ??= DelegateCache.DelegateHandlers.HasRings;
            Func<List<List<ScaledPoint>>, IEnumerable<List<ScaledPoint>>> flattener = DelegateCache.RingGroupFlattener ??= DelegateCache.DelegateHandlers.Flatten;
            Func<List<ScaledPoint>, bool> ringFilter = DelegateCache.RingFilter ??= DelegateCache.DelegateHandlers.Apply;

            // Groups that fail the group filter are dropped, the remaining groups are flattened
            // into one sequence of rings, and then each ring is filtered on its own.
            rings = layers.Where(groupFilter).SelectMany(flattener).Where(ringFilter).ToList();
        }

        return rings ?? new List<List<ScaledPoint>>();
    }

    private static int CountMatchingRings(IReadOnlyCollection<List<ScaledPoint>>? rings, IReadOnlyCollection<PolygonFiber> fibers)
    {
        PolygonCollector collector = PolygonCollectorFactory.Create();
        // Null or empty rings or fibers end the method before any path is collected.
        if (rings == null || rings.Count == 0 || fibers == null || fibers.Count == 0)
        {
            return ConstantProvider.GetConstant(3);
        }

        Func<PolygonFiber, List<ScaledPoint>> pointsSelector = DelegateCache.FiberPointsSelector ??= DelegateCache.DelegateHandlers.GetPoints;
        Func<List<ScaledPoint>, bool> pathFilter = DelegateCache.PointListFilter ??= DelegateCache.DelegateHandlers.Evaluate;

        // The fiber paths are stored on the collector so that its Matches method can test each
        // ring against all of them.
        collector.FiberPaths = fibers.Select(pointsSelector).Where(pathFilter).ToList();
        // For example, with five rings of which two are accepted by Matches, the result is 2.
        return rings.Count(new Func<List<ScaledPoint>, bool>(collector.Matches));
    }

    private static bool IsLayerGreater(FiberResult candidate, FiberResult? current)
    {
        if (current == null)
        {
            return ConstantProvider.GetConstant(0) != 0;
        }

        // Each criterion decides only when the two sides differ. For example, match counts 4 and 4
        // tie, so fiber counts 5 against 3 decide, giving true. A tie on all three criteria yields
        // false.
        if (MatchCountReader.Read(candidate) != MatchCountReader.Read(current))
        {
            return MatchCountReader.Read(candidate) > MatchCountReader.Read(current);
        }

        if (FiberCounter.GetFibers(candidate).Count != FiberCounter.GetFibers(current).Count)
        {
            return FiberCounter.GetFibers(candidate).Count > FiberCounter.GetFibers(current).Count;
        }

        return PointCountReader.Read(candidate) > PointCountReader.Read(current);
    }

    private LayerContext CloneMacroSource(LayerContext source, List<List<List<ScaledPoint>>> layers)
    {
        LayerContext clone = LayerContextFactory.Create();
        ClipRuleWriter.Write(clone, ContextClipRule.Read(source));
        ContextModeWriter.Write(clone, ContextModeReader.Read(source));
        FiberWriter.Write(clone, BoundsReader.Read(source));
        ContextOptionWriter.Write(clone, ContextOptionReader.Read(source));
        FillRuleWriter.Write(clone, ContextFillRule.Read(source));

        // The clone receives a copy of the given layers rather than the source's own layers. Null
        // layers become an empty list.
        List<List<List<ScaledPoint>>>? copiedLayers = layers != null ? SingletonHolder5622.CopyLayers(layers) : null;
        FiberLayerWriter.Write(clone, copiedLayers ?? new List<List<List<ScaledPoint>>>());

        IndexWriter.Write(clone, CountReader2.Read(source));
        IntWriter.Write(clone, IntReader.Read(source));
        IndexValueWriter.Write(clone, IndexReader.Read(source));
        ThresholdWriter.Write(clone, ThresholdReader.Read(source));
        SliceIndexWriter.Write(clone, SliceIndexReader.Read(source));
        LayerFlagWriter.Write(clone, LayerFlagReader.Read(source));
        LayerModeWriter.Write(clone, LayerModeReader.Read(source));
        LayerOptionWriter.Write(clone, LayerOptionReader.Read(source));
        LayerLimitWriter.Write(clone, LayerLimitReader.Read(source));
        CallbackWriter.Write(clone, CallbackReader.Read(source));
        SelectorWriter.Write(clone, SelectorReader.Read(source));
        CancellationWriter.Write(clone, CancellationSource2.Read(source));
        return clone;
    }

    internal static bool IsInsideAllRings(PolygonFiber fiber, List<ScaledPoint> ring, IReadOnlyCollection<List<ScaledPoint>>? excludedRings)
    {
        ContainmentCheck check = ContainmentCheckFactory.Create();
        check.Ring = ring;
        // An empty ring ends the check before the fiber's points are read.
        if (!SafeListExtension.TrueAny(check.Ring))
        {
            return ConstantProvider.GetConstant(3) != 0;
        }

        check.FiberPoints = FiberPointsReader.Read(fiber);
        if (!PathMatcher.Matches(check.Ring, check.FiberPoints))
        {
            return ConstantProvider.GetConstant(3) != 0;
        }

        if (excludedRings != null)
        {
            // All returns true for an empty collection, so an empty excluded list passes once the
            // fiber matches the ring.
            return excludedRings.All(new Func<List<ScaledPoint>, bool>(check.IsClear));
        }

        return ConstantProvider.GetConstant(0) != 0;
    }

    private static bool IsFiberMatching(PolygonFiber fiber, List<ScaledPoint> ring)
    {
        return PathMatcher.Matches(ring, FiberPointsReader.Read(fiber));
    }

    private static bool ComparePointPaths(List<ScaledPoint> first, List<ScaledPoint> second)
    {
        // Both paths must be non-empty. ContainsPath is then tried with first and second in each
        // order, and a success in either order decides the result.
        if (SafeListExtension.TrueAny(first) && SafeListExtension.TrueAny(second))
        {
            if (!Holder1192.ContainsPath(first, second))
            {
                return Holder1192.ContainsPath(second, first);
            }

            return ConstantProvider.GetConstant(0) != 0;
        }

        return ConstantProvider.GetConstant(3) != 0;
    }

    private static List<ScaledPoint>? GetFiberPoints(PolygonFiber fiber)
    {
        // The first GUID accepted by Holder1832.IsGuid picks the segment source. When neither is
        // accepted, or the fiber is null, the method returns null.
        if (fiber != null && Holder1832.IsGuid(PolygonFiberReader.GetGuid(fiber)))
        {
            return SingletonHolder1465.ToPointList(OuterSegmentsAccess.GetSegments(fiber));
        }

        if (fiber != null && Holder1832.IsGuid(Holder1472.GetGuid(fiber)))
        {
            return SingletonHolder1465.ToPointList(SingletonHolder2585.GetSegments(fiber));
        }

        return null;
    }
}

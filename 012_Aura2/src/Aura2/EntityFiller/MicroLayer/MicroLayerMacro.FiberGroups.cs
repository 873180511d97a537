/*
 * Static helpers of MicroLayerMacro that select, filter and merge layered polygon geometry, where
 * a layer is a list of paths and a path is a list of ScaledPoint. BuildMicroLayer hands the first
 * selected layer's first path and a point path to FillLayerBuilder. CollectFibers and
 * BuildFillResult narrow geometry against a set of eligible paths, the latter also by a point
 * path. FillLayers walks layer indices, storing each index in the context before preparing that
 * layer and building a candidate window. It keeps the best candidate and stops early once existing
 * fibers match every path in the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using PolygonFiber = Aura2.Aura.Engine.Util.GeometryBasics.PolygonFiber;

namespace Aura2.EntityFiller.MicroLayer
{
    public partial class MicroLayerMacro : MicroLayerBase
    {
        private static List<List<List<ScaledPoint>>> BuildMicroLayer(List<List<List<ScaledPoint>>> fullPaths, List<ScaledPoint> point, int tipIndex, long stepSize)
        {
            var context = new PointContext { Point = point };

            /* pick the first layer that the selection applies to */
            var selectedLayer = fullPaths?.FirstOrDefault(context.IsSelectedLayer);
            // Returns an empty list, not null, when no layer passed IsSelectedLayer or the point
            // path fails TrueAny.
            if (!selectedLayer.TrueAny() || !context.Point.TrueAny()) return new List<List<List<ScaledPoint>>>();

            /* only the outer path of the selected layer and the point path are handed over */
            var newSelectedLayer = new List<List<ScaledPoint>> { SingletonHolder3185.Copy(selectedLayer[0]), SingletonHolder3185.Copy(context.Point) };

            return FillLayerBuilder.Build(newSelectedLayer, 0, tipIndex, stepSize, default);
        }

        internal static List<FiberGroup> CreateFiberGroups(List<List<List<ScaledPoint>>> fullPaths)
        {
            return SliceSplitter.Split(fullPaths, null);
        }

        private static List<FiberGroup> CollectFibers(List<List<List<ScaledPoint>>> archetype, IReadOnlyCollection<List<ScaledPoint>> eligible)
        {
            var validationPaths = new List<FiberGroup>();
            // An archetype that fails TrueAny yields an empty list, so callers never get null.
            if (!archetype.TrueAny()) return validationPaths;

            foreach (var subPaths in archetype.Where(DelegateCache.DelegateHandlers.IsLayerIncluded))
            {
                /* every path but the first one */
                var hollowpaths = subPaths.Skip(1).ToList();

                foreach (var subPath in hollowpaths)
                {
                    // Paths already present in the eligible set are skipped, so only paths not yet
                    // accounted for become groups.
                    if (FiberMembershipChecker.Contains(subPath, eligible)) continue;

                    // Each group gets its own Copy of the whole layer. Every group built from the
                    // same layer shares one hollowpaths list instance as SuspendedPathArray.
                    validationPaths.Add(new FiberGroup()
                    {
                        SourceLayers = [SingletonHolder5336.Copy(subPaths)],
                        path = subPath,
                        SuspendedPathArray = hollowpaths
                    });
                }
            }

            return validationPaths;
        }

        private static bool HasIntersectingLayer(List<List<List<ScaledPoint>>> layers, IReadOnlyCollection<List<ScaledPoint>> eligible)
        {
            var context = new BoundaryContext { Eligible = eligible };

            // Either collection failing TrueAny gives false without testing any layer.
            if (context.Eligible.TrueAny() && layers.TrueAny()) return layers.Any(context.IntersectsLayer);

            return false;
        }

        private static bool HasOverlappingPath(List<ScaledPoint> path, IReadOnlyCollection<List<ScaledPoint>> eligible)
        {
            var context = new PathContext { Path = path };

            // Either input failing TrueAny gives false without testing any eligible path.
            if (context.Path.TrueAny() && eligible.TrueAny()) return eligible.Any(context.OverlapsPath);

            return false;
        }

        private static FiberResult BuildFillResult(FiberResult source, List<ScaledPoint> point, IReadOnlyCollection<List<ScaledPoint>> eligible)
        {
            var context = new FilterContext { Point = point, Eligible = eligible };

            var fibers = FiberCounter.GetFibers(source).Where(context.IsFiberKept).ToList();

            // Regions, Holes and Infill are filtered and projected against the point and eligible
            // paths. Slice, Walls, Bounds and Metadata are passed through from the source
            // unchanged.
            var result = new FiberResult
            {
                Slice = source.Slice,
                Fibers = fibers,
                Regions = FilterAndProjectLayers(RegionGeometryReader.Read(source), context.Point, context.Eligible),
                Holes = FilterAndProjectLayers(source.Holes, context.Point, context.Eligible),
                Infill = FilterAndProjectLayers(source.Infill, context.Point, context.Eligible),
                Walls = source.Walls,
                Bounds = source.Bounds,
                Metadata = source.Metadata,
                HasFibers = fibers.TrueAny()
            };

            // Sums GetFiberSize over the kept fibers only, so FiberTotal is 0 when every fiber was
            // filtered out.
            result.FiberTotal = fibers.Sum(DelegateCache.DelegateHandlers.GetFiberSize);
            return result;
        }

        private static List<List<List<ScaledPoint>>> FilterAndProjectLayers(IEnumerable<List<List<ScaledPoint>>> layers, List<ScaledPoint> point, IReadOnlyCollection<List<ScaledPoint>> eligible)
        {
            var context = new LayerContext2 { Point = point, Eligible = eligible };

            // A null layer sequence or a point path failing TrueAny gives an empty list rather
            // than null.
            if (layers == null || !context.Point.TrueAny()) return new List<List<List<ScaledPoint>>>();

            return layers.Where(context.IsLayerKept).Select(DelegateCache.DelegateHandlers.ProjectLayer).ToList();
        }

        private static bool IsContainedInBoundary(List<List<ScaledPoint>> layer, List<ScaledPoint> point, IReadOnlyCollection<List<ScaledPoint>> eligible)
        {
            var context = new OverlapContext { Layer = layer, Point = point };

            // A layer must fail neither TrueAny nor the touch test, so at least one of its paths
            // must touch the point.
            if (!context.Layer.TrueAny() || !context.Layer.Any(context.TouchesPoint)) return false;

            // All over an empty eligible collection returns true, so an empty set keeps every
            // layer that touches the point.
            if (eligible != null) return eligible.All(context.IsWithin);

            return true;
        }

        private static List<List<List<ScaledPoint>>> MergeLayers(List<List<List<ScaledPoint>>> baseLayers, List<List<List<ScaledPoint>>> addLayers)
        {
            // Returns baseLayers itself, not a copy, when there is nothing to add.
            if (!addLayers.TrueAny()) return baseLayers;

            // With no base layers, a copy of addLayers is returned, so the caller never holds the
            // caller-supplied list.
            if (!baseLayers.TrueAny()) return SingletonHolder5622.Copy(addLayers);

            return Holder1632.Merge(baseLayers, addLayers, false);
        }

        private void FillLayers(LayerContext context, List<List<List<ScaledPoint>>> layers, int lastIndex)
        {
            if (ThresholdReader.Read(context) <= 0)
            {
                /* nothing to search; reset the context to the incoming layers */
                IntWriter.Write(context, 0);
                GeometryListWriter.Write(context, new List<List<List<ScaledPoint>>>());
                HoleListWriter.Write(context, new List<List<List<ScaledPoint>>>());
                FiberListWriter.Write(context, new List<PolygonFiber>());
                // BrimApplier and ResultWriter each receive their own Copy call, and a null layers
                // value becomes an empty list.
                BrimApplier.Apply(context, (layers == null ? null : SingletonHolder5622.Copy(layers)) ?? new List<List<List<ScaledPoint>>>());
                InnerWriter.Write(context, new List<List<List<ScaledPoint>>>());
                OverlapWriter.Write(context, new List<List<List<ScaledPoint>>>());
                ResultWriter.Write(context, (layers == null ? null : SingletonHolder5622.Copy(layers)) ?? new List<List<List<ScaledPoint>>>());
                return;
            }

            // firstIndex is at least 1 and endIndex never below it, so the loop runs at least
            // once. For example, FirstLayerIndex 0 and lastIndex 0 give a single pass with i = 1.
            var firstIndex = Math.Max(1, context.FirstLayerIndex);
            var endIndex = Math.Max(firstIndex, lastIndex);
            FiberResult best = null;

            for (var i = firstIndex; i <= endIndex; i++)
            {
                // The index is stored before PrepareLayer and SliceWindowFactory run, since both
                // receive the context.
                IntWriter.Write(context, i);

                PrepareLayer(context, layers);

                var candidate = SliceWindowFactory.Create(context, layers, i, SliceIndexReader.Read(context) + ConstantProvider.GetConstant(253), ThresholdReader.Read(context));

                // best starts as null, so IsBetterResult decides whether the first candidate is
                // taken.
                if (IsBetterResult(candidate, best)) best = candidate;

                /* existing fibers already cover the range */
                if (HasMatchingFibers(layers, FiberCollectionProvider.GetFibers(context), SliceIndexReader.Read(context) + ConstantProvider.GetConstant(253), ThresholdReader.Read(context))) break;
            }

            // best remains null unless IsBetterResult accepted at least one candidate.
            context.BestResult = best;
        }

        internal static bool HasMatchingFibers(List<List<List<ScaledPoint>>> layers, IReadOnlyCollection<PolygonFiber> fibers, int startIndex, int endIndex)
        {
            var paths = GetLayerPaths(layers, startIndex, endIndex);
            // An empty window counts as fully covered and returns true, even when there are no
            // fibers.
            if (paths.Count == 0) return true;

            if (fibers == null || fibers.Count == 0) return false;

            // True only when every path in the window is matched by some fiber.
            return CountMatchedPaths(paths, fibers) == paths.Count;
        }
    }
}

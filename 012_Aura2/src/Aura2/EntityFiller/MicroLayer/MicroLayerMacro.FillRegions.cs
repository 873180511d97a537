/*
 * Turns a block's routing polygons, with the first taken as the outer outline and the rest as
 * holes, into fill regions. It builds a band inside the outline whose depth is set by a thickness,
 * and a band around each hole whose width is set by a repeat count, both scaled by the micro-layer
 * inset interval. BuildFilledRegions does the geometry. FillSurfaceRegions and BuildLayerTuples
 * call it once for the outline and once per hole, keeping each result only if it lies within a
 * surface geometry. AccumulateLayerResults then combines the areas with fibers taken from a layer
 * context, and QueueLayerFill routes left-side layers to the separating list and the rest to the
 * shared block areas.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using g3;

namespace Aura2.EntityFiller.MicroLayer;

public partial class MicroLayerMacro : MicroLayerBase {
    /// <summary>
    /// Empty input adds nothing to either list. A left layer is merged with _originalBlockRegion
    /// and queued for separation with its neighbouring set, while any other layer is appended to
    /// sharedBlockAreas.
    /// </summary>
    private void QueueLayerFill(List<List<List<ScaledPoint>>> rightAreaLayer, SessionSet neighboringSet, bool left,
        List<(List<List<List<ScaledPoint>>>, SessionSet, List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>
        outerSeparatingAreas, List<List<List<ScaledPoint>>> sharedBlockAreas) {
        if (!rightAreaLayer.TrueAny()) {
            return;
        }

        if (left) {
            var merged = rightAreaLayer.MergeIntoPolyTree(_originalBlockRegion);
            if (merged.TrueAny()) {
                // _originalBlockRegion fills both trailing tuple slots, and a merge that yields
                // nothing is not queued.
                outerSeparatingAreas.Add((merged, neighboringSet, _originalBlockRegion, _originalBlockRegion));
            }

            return;
        }

        sharedBlockAreas.AddRange(rightAreaLayer.Dupe());
    }

    /// <summary>
    /// Returns an empty list when the area has nothing in it, otherwise the Dupe of the area.
    /// </summary>
    internal static List<List<List<ScaledPoint>>> NormalizeGeometry(
        List<List<List<ScaledPoint>>> argProtectedBlockArea, List<List<List<ScaledPoint>>> sharedEdgeGeometries) {
        if (!argProtectedBlockArea.TrueAny()) {
            return [];
        }

        return argProtectedBlockArea.Dupe();
    }

    internal static List<List<List<ScaledPoint>>> BuildFilledRegions(
        List<List<ScaledPoint>> routingPolygons, int centerFiberThickness, int repeat,
        long microLayerInsetInterval, CancellationToken cancellationToken = default) {
        cancellationToken.ThrowIfCancellationRequested();

        // A non-positive interval would make every offset zero or flip its direction, so it yields
        // no regions.
        if (!routingPolygons.TrueAny() || microLayerInsetInterval <= 0) {
            return [];
        }

        // The whole polygon set, outline plus holes, forms the single area the rings are taken
        // against.
        var geometries = new List<List<List<ScaledPoint>>> { routingPolygons.Dupe() };
        var rings = new List<List<List<ScaledPoint>>>();
        // The outline is offset by a negative distance of thickness times interval, for example 3
        // and 100 give -300. The multiplication runs in long, so large products do not overflow
        // int.
        if (centerFiberThickness > 0) {
            var outer = new List<List<List<ScaledPoint>>> {
                new List<List<ScaledPoint>> { routingPolygons[0].Dupe() }
            };
            rings.AddRange(Holder1952.ApplyBooleanArea(outer,
                AreaGenerator.Offset(outer, -centerFiberThickness * microLayerInsetInterval, 2, false),
                0, true, true));
        }

        if (repeat > 0) {
            // Index 0 is the outline, so only the holes are visited, each on its own.
            for (var i = 1; i < routingPolygons.Count; i++) {
                cancellationToken.ThrowIfCancellationRequested();
                var hole = new List<List<List<ScaledPoint>>> {
                    new List<List<ScaledPoint>> { routingPolygons[i].Dupe() }
                };
                // Each hole is offset outward by repeat times interval, for example 2 and 50 give
                // 100, and the result is combined with the hole itself.
                rings.AddRange(Holder1952.ApplyBooleanArea(
                    AreaGenerator.Offset(hole, repeat * microLayerInsetInterval, 2, false), hole,
                    0, true, true));
            }
        }

        cancellationToken.ThrowIfCancellationRequested();
        // Rings stay empty when thickness and repeat are both non-positive, or when thickness is
        // non-positive and there are no holes.
        if (!rings.TrueAny()) {
            return [];
        }

        return LayerDifferenceCalculator.Subtract(rings, geometries).MorphSimplify();
    }

    /// <summary>
    /// Runs one clipper per pair, so m areas against n areas cost m times n clips. Each non-empty
    /// intersection is appended without merging, so overlaps between pairs remain separate entries.
    /// </summary>
    private static List<List<List<ScaledPoint>>> IntersectGeometryPairs(
        List<List<List<ScaledPoint>>> argSharedGeometry,
        List<List<List<ScaledPoint>>> argCoverSharedGeometry) {
        var covered = new List<List<List<ScaledPoint>>>();
        foreach (var areaA in argSharedGeometry) {
            foreach (var areaB in argCoverSharedGeometry) {
                var interception = new PolygonClipper();
                interception.AddPath(areaA, GeometryPathRole.Subject, true);
                interception.AddPath(areaB, GeometryPathRole.Clip, true);
                var polytree = new PolygonTree();
                // EvenOdd means nested paths inside one area alternate between filled and empty.
                interception.Execute(GeometryClipType.Intersection, polytree, GeometryFillRule.EvenOdd);
                covered.AddRange(polytree.ConvertToPaths());
            }
        }

        return covered;
    }

    internal static List<List<List<ScaledPoint>>> TryFillRegion(
        List<List<ScaledPoint>> argProtectBlockArea,
        int thickness, int repeat, long microLayerInsetInterval,
        List<List<List<ScaledPoint>>> argSharedEdgeGeometries) {
        if (!argProtectBlockArea.TrueAny() || microLayerInsetInterval <= 0) {
            return [];
        }

        // With no shared edge geometry there is no surface to test containment against, so nothing
        // is filled.
        if (argSharedEdgeGeometries.TrueAny()) {
            return FillSurfaceRegions(argProtectBlockArea, thickness, repeat, microLayerInsetInterval,
                SurfaceConverter.Convert(argSharedEdgeGeometries));
        }

        return [];
    }

    internal static List<List<List<ScaledPoint>>> FillSurfaceRegions(
        List<List<ScaledPoint>> argProtectBlockArea,
        int thickness, int repeat, long microLayerInsetInterval,
        SurfaceGeometryD gbd) {
        List<List<List<ScaledPoint>>> result;
        if (argProtectBlockArea.TrueAny() && microLayerInsetInterval > 0 && !gbd.IsEmpty()) {
            result = new List<List<List<ScaledPoint>>>();
        } else {
            return [];
        }

        if (thickness > 0) {
            // Passing only the outline with repeat 0 yields just the inner band of the outline.
            var geometries = BuildFilledRegions([argProtectBlockArea[0].Dupe()], thickness, 0,
                microLayerInsetInterval);
            if (geometries.IsWithin(gbd)) {
                result.AddRange(geometries);
            }
        }

        if (repeat > 0) {
            for (var i = 1; i < argProtectBlockArea.Count; i++) {
                // Each hole is paired alone with the outline, so its band is checked against gbd
                // by itself. A hole whose band falls outside is dropped without discarding the
                // others.
                var g = BuildFilledRegions([argProtectBlockArea[0].Dupe(), argProtectBlockArea[i].Dupe()], 0,
                    repeat, microLayerInsetInterval);
                if (g.IsWithin(gbd)) {
                    result.AddRange(g);
                }
            }
        }

        // Results are simplified only once, after all bands are gathered.
        return result.TrueAny() ? result.MorphSimplify() : [];
    }

    private static List<List<List<ScaledPoint>>> ResolveFillLayers(
        List<List<ScaledPoint>> routingPolygons, int centerFiberThickness, int repeat,
        SurfaceGeometryD argGbd, CancellationToken cancellationToken) {
        cancellationToken.ThrowIfCancellationRequested();

        var layers = ComputeFillLayers(routingPolygons, centerFiberThickness, repeat, cancellationToken);

        cancellationToken.ThrowIfCancellationRequested();

        // All or nothing: the computed layers are returned only if the whole set lies within the
        // surface geometry.
        return layers.IsWithin(argGbd) ? layers : [];
    }

    private static List<(List<ScaledPoint>, List<List<List<ScaledPoint>>>)> BuildLayerTuples(
        List<List<ScaledPoint>> argProtectBlockArea, int repeat, long microLayerInsetInterval,
        SurfaceGeometryD argGbd,
        IReadOnlyCollection<List<ScaledPoint>> argNoFillZones) {
        // Only hole bands are built here, so a non-positive repeat means there is nothing to
        // build.
        if (!argProtectBlockArea.TrueAny() || repeat <= 0 || microLayerInsetInterval <= 0) {
            return [];
        }

        var resultA = new List<(List<ScaledPoint>, List<List<List<ScaledPoint>>>)>();

        for (var i = 1; i < argProtectBlockArea.Count; i++) {
            var p = argProtectBlockArea[i];
            // Holes lying within a no-fill zone get no band.
            if (p.IsWithin(argNoFillZones)) {
                continue;
            }

            var geometryC = BuildFilledRegions(
                [argProtectBlockArea[0].Dupe(), p.Dupe()], 0, repeat, microLayerInsetInterval);
            if (geometryC.IsWithin(argGbd)) {
                // Each tuple keeps a copy of its hole alongside that hole's band, so later steps
                // can match fibers to the hole.
                resultA.Add((p.Dupe(), geometryC));
            }
        }

        if (!resultA.TrueAny()) {
            return [];
        }

        return resultA;
    }

    private static List<List<List<ScaledPoint>>> AccumulateLayerResults(LayerContext context,
        List<List<List<ScaledPoint>>> baseArea,
        IReadOnlyCollection<(List<ScaledPoint>, List<List<List<ScaledPoint>>>)> layerTuples) {
        var result = new List<List<List<ScaledPoint>>>();
        // The base area is combined with the context's fibers, fill rule and clip rule only when
        // it has content, and the combined result seeds the accumulator.
        if (baseArea.TrueAny()) {
            var contextArea = LayerTupleCombiner.Combine(ContextLayerSource.GetFibers(context),
                ContextFillRule.Get(context), ContextClipRule.Get(context));
            result = LayerAccumulator.Accumulate(result,
                Holder1952.ApplyBooleanArea(baseArea, contextArea, 0, true, true));
        }

        foreach (var layerTuple in layerTuples) {
            // The cursor carries the current tuple, and its Matches filter restricts the fibers to
            // those it accepts for that tuple.
            var cursor = new LayerCursor();
            cursor.Entry = layerTuple;
            var fiberArea = LayerTupleCombiner.Combine(
                FiberCollectionProvider.GetFibers(context).Where(cursor.Matches).ToList(),
                ContextFillRule.Get(context), ContextClipRule.Get(context));
            result = LayerAccumulator.Accumulate(result,
                Holder1952.ApplyBooleanArea(cursor.Entry.Item2, fiberArea, 0, true, true));
        }

        return result;
    }

    private static List<List<List<ScaledPoint>>> ComputeFillLayers(List<List<ScaledPoint>> routingPolygons,
        int centerFiberThickness, int repeat, CancellationToken cancellationToken) {
        // Split runs in full here and again in ComputeFillOutline, so calling both computes it
        // twice. This method keeps the first item and ComputeFillOutline keeps the second.
        return FillLayerPairSplitter.Split(routingPolygons, centerFiberThickness, repeat, cancellationToken).Item1;
    }

    private static List<List<ScaledPoint>> ComputeFillOutline(List<List<ScaledPoint>> routingPolygons,
        int centerFiberThickness, int repeat, CancellationToken cancellationToken) {
        return FillLayerPairSplitter.Split(routingPolygons, centerFiberThickness, repeat, cancellationToken).Item2;
    }
}

/*
 * Answers travel and retraction questions for a layer using flags and geometry fixed at
 * construction. It reports whether a retraction applies at all, whether path segments fall in
 * slicing areas (through a segment index), and how a layer path relates to the outer machine-area
 * boundary. Path segments are turned into two-point open paths and intersected with machine-area
 * polygons using Clipper2. Clip polygons for each machine-area surface are scaled once and kept in
 * a static weak table keyed by the surface object, so repeated queries reuse them and the entries
 * go away with their surfaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Clipper2Lib;

namespace Aura2.LayersStruct.PPBlocksCollection;

public sealed class TravelRetractionContextD
{
    /// <summary>
    /// Decimal precision for every ClipperD built here. Cached clip paths are scaled by ten to this
    /// power so they match the integer coordinates those clippers use internally.
    /// </summary>
    private static readonly int ClipperPrecision = ConstantProvider.GetConstant(13);

    /// <summary>
    /// The keys are weak, so a cache entry lives only as long as its SurfaceGeometryD instance, and
    /// lookups go by object identity.
    /// </summary>
    private static readonly ConditionalWeakTable<SurfaceGeometryD, CachedPathEntry> SurfaceRegionCache = new();

    private readonly bool _hasPrintCacheEntities;
    private readonly bool _hasMachineAreas;
    private readonly bool _hasRectangularMachineArea;
    private readonly bool _hasOuterContourMachineArea;
    private readonly SurfaceGeometryD _boundingMachineArea;
    private readonly PathSegmentIndex _segmentIndex;
    private readonly IReadOnlyList<SurfaceGeometryD> _machineAreas;

    /// <summary>
    /// Stores all seven values as given, without checking them.
    /// </summary>
    internal TravelRetractionContextD(bool hasPrintCacheEntities, bool hasMachineAreas, bool hasRectangularMachineArea,
        bool hasOuterContourMachineArea, SurfaceGeometryD boundingMachineArea, PathSegmentIndex segmentIndex,
        IReadOnlyList<SurfaceGeometryD> machineAreas)
        => (this._hasPrintCacheEntities, this._hasMachineAreas, this._hasRectangularMachineArea,
            this._hasOuterContourMachineArea, this._boundingMachineArea, this._segmentIndex, this._machineAreas) =
            (hasPrintCacheEntities, hasMachineAreas, hasRectangularMachineArea, hasOuterContourMachineArea,
                boundingMachineArea, segmentIndex, machineAreas);

    /// <summary>
    /// Yields false whenever there is no outer-contour machine area. Otherwise it is true exactly
    /// when the boundary-index query returns an empty list for the layer path.
    /// </summary>
    internal bool HasSurfaceOverlap(IReadOnlyList<ModelPathSegmentD> layerPath)
        => this._hasOuterContourMachineArea
            ? SurfaceGeometryScalingOperationsD.GetOverlappingBoundaryIndices(this._boundingMachineArea, layerPath)
                  .Count == 0
            : false;

    internal bool AnySegmentOverlaps(IReadOnlyList<ModelPathSegmentD> segments)
        => segments.Any(this.SegmentOverlaps);
    /// <summary>
    /// Retraction applies only when there are no print-cache entities and machine areas are
    /// present.
    /// </summary>
    internal bool ShouldRetract => !this._hasPrintCacheEntities && this._hasMachineAreas;

    private bool SegmentOverlaps(ModelPathSegmentD segment)
        => this._segmentIndex.IsMoveInSlicingAreas(segment);

    private static bool IsOutsideAnyMachineArea(IReadOnlyList<SurfaceGeometryD>? machineAreas,
        IReadOnlyList<ModelPathSegmentD> segments)
    {
        // With no areas, the move is not counted as outside any of them.
        if (machineAreas is null || machineAreas.Count == 0)
            return false;

        var path = CreatePaths(segments);
        foreach (var machineArea in machineAreas)
        {
            // GetValue builds the scaled entry the first time a surface is seen and returns the
            // stored one afterwards; the static lambda captures nothing.
            var surfaceRegion = SurfaceRegionCache.GetValue(machineArea,
                static surface => new CachedPathEntry(surface));
            // A new clipper for each area gets the same open subject paths plus that area's cached
            // clip container.
            var clipper = new ClipperContext();
            clipper.AddOpenSubject(path);
            clipper.AddReuseableData(surfaceRegion.Container);

            var intersection = new PathsD();
            // Clipped open subjects come back in the last argument, and the closed-solution list
            // is thrown away. A failed execution throws instead of returning a result.
            if (!clipper.Execute(ClipType.Intersection, FillRule.NonZero, new PathsD(), intersection))
                throw new InvalidOperationException("Machine area move intersection.");

            // Returns on the first area the path misses entirely, so the remaining areas are not
            // checked.
            if (intersection.Count == 0)
                return true;
        }

        return false;
    }

    internal static PathsD ClipPathToSurface(SurfaceGeometryD outerMachineArea, IReadOnlyList<ModelPathSegmentD> layerPath)
    {
        // Unlike the cached route, this adds the surface's clip paths directly on every call.
        var clipper = new ClipperD(ClipperPrecision);

        clipper.AddOpenSubject(CreatePaths(layerPath));
        clipper.AddClip(outerMachineArea.Paths);

        var intersection = new PathsD();
        if (!clipper.Execute(ClipType.Intersection, FillRule.NonZero, new PathsD(), intersection))
            throw new InvalidOperationException("Layer/machine area boundary intersection.");

        return intersection;
    }

    /// <summary>
    /// Each segment becomes its own two-point open path, so consecutive segments stay separate
    /// pieces; an empty list gives empty paths.
    /// </summary>
    private static PathsD CreatePaths(IReadOnlyList<ModelPathSegmentD> layerPath)
    {
        var path = new PathsD();
        foreach (var segment in layerPath)
            path.Add(new PathD
            {
                new PointD(segment.StartPoint.X, segment.StartPoint.Y),
                new PointD(segment.EndPoint.X, segment.EndPoint.Y)
            });

        return path;
    }

    internal sealed class CachedPathEntry
    {
        internal readonly ReuseableDataContainer64 Container;

        internal CachedPathEntry(SurfaceGeometryD surface)
        {
            this.Container = new ReuseableDataContainer64();
            this.Container.AddPaths(Clipper.ScalePaths64(surface.Paths, Math.Pow(10, ClipperPrecision)),
                PathType.Clip, false);
        }
    }

    internal sealed class ClipperContext : ClipperD
    {
        internal ClipperContext() : base(ClipperPrecision)
        {
        }

        internal new void AddReuseableData(ReuseableDataContainer64 reuseableData) => base.AddReuseableData(reuseableData);
    }
}

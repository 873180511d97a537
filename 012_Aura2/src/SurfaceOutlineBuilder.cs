/*
 * Prepares a source surface geometry for outline queries. The constructor converts it to Clipper
 * polygons and flattens those into integer Path64 paths. It then precomputes an axis-aligned
 * bounding box for each flat path. Finally it builds an edge index over the polygon form. A
 * dictionary keyed by coordinate pairs starts empty for use as a cache.
 */
using Clipper2Lib;
using System;
using System.Collections.Generic;

internal sealed class SurfaceOutlineBuilder
{
    private readonly Paths64 _sourceAll;
    private readonly PathBounds[] _sourceAllBounds;
    private readonly PathEdgeIndex _edgeIndexAll;
    private readonly Dictionary<(double, double), double> _boundsCache = new Dictionary<(double, double), double>();

    private const double STRUCT_BOUNDS_CACHE_LOOKUP_EPSILON_MM = 1e-6d;
    private const double STRUCT_BOUNDS_NEVER_CACHED_BOT_MM = 99999.99999999999d;
    private const double STRUCT_BOUNDS_COORD_EPSILON = 1e-12d;

    internal SurfaceOutlineBuilder(
        Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD sourceAll)
    {
        // A null geometry throws ArgumentNullException before any conversion starts.
        ArgumentNullException.ThrowIfNull(sourceAll);

        var sourceAllClipper = GeometryUtilsPostProcessor.GetModelClipperPolygons(sourceAll);

        _sourceAll = GeometryUtilsPostProcessor.MakeFlatClipperPath64(sourceAllClipper);
        // This array runs parallel to _sourceAll, so entry i holds the bounds of path i.
        _sourceAllBounds = new PathBounds[_sourceAll.Count];

        for (int i = 0; i < _sourceAll.Count; i++)
        {
            _sourceAllBounds[i] = new PathBounds(_sourceAll[i]);
        }

        // The edge index is built from the unflattened polygons, not from the Path64 set.
        _edgeIndexAll = new PathEdgeIndex(sourceAllClipper);
    }

    internal readonly struct PathBounds
    {
        private readonly bool _isBoxLike;
        private readonly long _minX;
        private readonly long _maxX;
        private readonly long _minY;
        private readonly long _maxY;

        internal PathBounds(Clipper2Lib.Path64 path)
        {
            // Paths with fewer than four points get all-zero bounds and are not flagged box-like,
            // since a box needs four corners.
            if (path.Count < 4)
            {
                _isBoxLike = false;
                _minX = _maxX = _minY = _maxY = 0;
                return;
            }

            // Any path with four or more points is flagged box-like. The flag is not checked
            // against the path's actual shape.
            _isBoxLike = true;

            // The bounds are seeded from the first point, so the loop starts at index 1. For
            // example, points (0,0), (5,2), (3,-1) and (1,4) give X from 0 to 5 and Y from -1 to
            // 4.
            long minX = path[0].X;
            long maxX = path[0].X;
            long minY = path[0].Y;
            long maxY = path[0].Y;

            for (int i = 1; i < path.Count; i++)
            {
                var point = path[i];
                minX = Math.Min(minX, point.X);
                maxX = Math.Max(maxX, point.X);
                minY = Math.Min(minY, point.Y);
                maxY = Math.Max(maxY, point.Y);
            }

            _minX = minX;
            _maxX = maxX;
            _minY = minY;
            _maxY = maxY;
        }
        private bool IsBoxLike => _isBoxLike;

        private long MinX => _minX;

        private long MaxX => _maxX;

        private long MinY => _minY;

        private long MaxY => _maxY;
    }
}

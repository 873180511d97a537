using System;
using System.Collections.Generic;
using Aura2.Geometry;
using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

/// <summary>
/// Provides conversion helpers between <see cref="PointD"/> and Clipper2's point / path representations.
/// Coordinates are stored directly as doubles in micrometres.
/// </summary>
public static class PointDConversion
{
    /// <summary>
    /// Number of micrometres per millimetre (retained for compatibility).
    /// </summary>
    public const double MicrometresPerMillimetre = 1000d;

    /// <summary>
    /// Converts a <see cref="ScaledPoint"/> (integer micrometres) into a floating point <see cref="PointD"/>.
    /// </summary>
    /// <param name="point">Source scaled point.</param>
    /// <param name="originXUM">X origin offset.</param>
    /// <param name="originYUM">Y origin offset.</param>
    /// <returns>A <see cref="PointD"/> instance.</returns>
    public static PointD FromScaledPoint(ScaledPoint point, long originXUM = 0, long originYUM = 0)
    {
        // The cast to double happens before the origin is subtracted, so the subtraction runs in
        // floating point and cannot overflow long. For example, X = 5000 with origin 1000 gives
        // 4000.0. Z passes through without an offset.
        return new PointD((double)point.X - originXUM, (double)point.Y - originYUM, point.Z);
    }

    /// <summary>
    /// Converts an <see cref="IEnumerable{ScaledPoint}"/> path into a Clipper2 <see cref="PathD"/>.
    /// </summary>
    /// <param name="points">Sequence of points representing a path.</param>
    /// <param name="kind">The path kind to tag the resulting path with.</param>
    /// <param name="originXUM">X origin offset.</param>
    /// <param name="originYUM">Y origin offset.</param>
    /// <returns>A populated <see cref="PathD"/>.</returns>
    public static PathD FromIntPath(IEnumerable<ScaledPoint> points, PathKind kind, long originXUM = 0, long originYUM = 0)
    {
        if (points is null)
        {
            throw new ArgumentNullException(nameof(points));
        }

        var path = new PathD(capacity: 8, kind: kind);
        foreach (var point in points)
        {
            path.Add(FromScaledPoint(point, originXUM, originYUM));
        }

        return path;
    }

    /// <summary>
    /// Converts an island (outer boundary followed by optional holes) into closed Clipper2 paths.
    /// </summary>
    /// <param name="island">Collection of loops, where the first loop is the outer boundary.</param>
    /// <returns>A <see cref="PathsD"/> representing the shape.</returns>
    public static PathsD FromIsland(List<List<ScaledPoint>> island)
    {
        return FromIsland(island, 0, 0);
    }

    /// <summary>
    /// Converts an island (outer boundary followed by optional holes) into closed Clipper2 paths with an origin offset.
    /// </summary>
    /// <param name="island">Collection of loops, where the first loop is the outer boundary.</param>
    /// <param name="originXUM">X origin offset.</param>
    /// <param name="originYUM">Y origin offset.</param>
    /// <returns>A <see cref="PathsD"/> representing the shape.</returns>
    public static PathsD FromIsland(List<List<ScaledPoint>> island, long originXUM, long originYUM)
    {
        if (island is null)
        {
            throw new ArgumentNullException(nameof(island));
        }

        // A null loop inside the island throws ArgumentNullException from FromIntPath. An empty
        // island yields an empty collection.
        var paths = new PathsD(capacity: island.Count, kind: PathKind.Closed);
        foreach (var loop in island)
        {
            // Every loop is tagged Closed, including holes, and kept in input order. This means
            // the outer boundary stays at index 0.
            paths.Add(FromIntPath(loop, PathKind.Closed, originXUM, originYUM));
        }

        return paths;
    }

    /// <summary>
    /// Converts a <see cref="SurfaceGeometryD"/> (floating point helpers used by slicer) into <see cref="PathsD"/>.
    /// </summary>
    /// <param name="surface">The surface to convert.</param>
    /// <returns>A <see cref="PathsD"/> with closed paths.</returns>
    public static PathsD FromSurface(SurfaceGeometryD surface)
    {
        if (surface is null)
        {
            throw new ArgumentNullException(nameof(surface));
        }

        // Capacity 8 is only an initial size hint. Paths grow as loops are added.
        var paths = new PathsD(capacity: 8, kind: PathKind.Closed);
        foreach (var path in surface.GetPathsD())
        {
            var converted = new PathD(kind: PathKind.Closed);
            foreach (var pt in path)
            {
                // Z is always set to zero because surface paths carry only x and y.
                converted.Add(new PointD(pt.x, pt.y, 0d));
            }
            paths.Add(converted);
        }

        return paths;
    }

    /// <summary>
    /// Converts a Clipper2 <see cref="PointD"/> back into a <see cref="ScaledPoint"/>.
    /// </summary>
    /// <param name="point">Point to convert.</param>
    /// <param name="originXUM">X origin offset.</param>
    /// <param name="originYUM">Y origin offset.</param>
    /// <returns>A ScaledPoint instance.</returns>
    public static ScaledPoint ToScaledPoint(PointD point, long originXUM = 0, long originYUM = 0)
    {
        // The instance conversion is used here. The private double-based path with finiteness and
        // overflow checks is not called from this method.
        return point.ToScaledPoint(originXUM, originYUM);
    }

    private static ScaledPoint ToScaledPointUsingDoubles(PointD point, long originXUM, long originYUM)
    {
        // NaN and infinity are rejected first, because a cast of a non-finite double to long does
        // not fail and would yield a meaningless coordinate. The same argument name is reported
        // for all three axes.
        EnsureFinite(point.X, nameof(point));
        EnsureFinite(point.Y, nameof(point));
        EnsureFinite(point.Z, nameof(point));

        // checked makes an addition that overflows long throw OverflowException rather than wrap.
        // The casts from Math.Round results sit inside it too, so a value beyond the long range
        // also throws. Math.Round uses banker's rounding, so 2.5 becomes 2 and 3.5 becomes 4.
        return checked(new ScaledPoint(
            (long)Math.Round(point.X) + originXUM,
            (long)Math.Round(point.Y) + originYUM,
            (long)Math.Round(point.Z)));
    }

    private static void EnsureFinite(double value, string argumentName)
    {
        if (double.IsNaN(value) || double.IsInfinity(value))
        {
            throw new ArgumentOutOfRangeException(argumentName, "Coordinates must be finite numbers.");
        }
    }

    /// <summary>
    /// Converts coordinate-only paths into PathsD.
    /// </summary>
    /// <param name="paths">The source collection of point collections (legacy path structure).</param>
    /// <param name="kind">The desired path kind for each sub-path.</param>
    public static PathsD FromLegacyPaths(IEnumerable<IEnumerable<PointD>> paths, PathKind kind)
    {
        if (paths is null)
        {
            throw new ArgumentNullException(nameof(paths));
        }

        var result = new PathsD(capacity: 8, kind: kind);
        foreach (var path in paths)
        {
            // A null sub-path is reported against the whole collection, since the failing entry
            // has no name of its own.
            if (path is null)
            {
                throw new ArgumentException("Path collection cannot contain null entries.", nameof(paths));
            }

            // Every sub-path receives the same kind, whatever it held before.
            result.Add(new PathD(path, kind));
        }

        return result;
    }

    /// <summary>
    /// Converts PathsD back to the coordinate-only paths structure used by legacy engines.
    /// </summary>
    /// <param name="paths">The PathsD collection to convert.</param>
    public static List<List<PointD>> ToLegacyPaths(PathsD paths)
    {
        if (paths is null)
        {
            throw new ArgumentNullException(nameof(paths));
        }

        var result = new List<List<PointD>>(capacity: paths.Count);
        foreach (var path in paths)
        {
            // Each path is copied into a new list, so later changes to the result do not alter the
            // source PathsD.
            result.Add(new List<PointD>(path));
        }

        return result;
    }

    /// <summary>
    /// Combines an outer boundary with zero or more hole paths into a PathsD.
    /// </summary>
    /// <param name="outer">The outer boundary path (must be closed).</param>
    /// <param name="holes">Optional collection of hole paths.</param>
    public static PathsD CombineClosed(PathD outer, IEnumerable<PathD> holes)
    {
        if (outer is null)
        {
            throw new ArgumentNullException(nameof(outer));
        }

        // Only the outer path's kind is checked. Holes are added as given.
        if (outer.PathKind != PathKind.Closed)
        {
            throw new ArgumentException("Outer path must be closed.", nameof(outer));
        }

        var result = new PathsD(capacity: 4, kind: PathKind.Closed);
        // The outer boundary is added first so that it sits at index 0, ahead of the holes.
        result.Add(outer);
        // A null holes argument is treated the same as no holes.
        if (holes is not null)
        {
            result.AddRange(holes);
        }

        return result;
    }
}

/*
 * Polygon and contour utilities on ScaledPoint data: clipping a closed contour against island
 * areas, cutting an open path down to the runs of edges that fall inside areas, finding the
 * closest point across nested contour collections, and checking a Voronoi builder's output. The
 * clipping routines feed one subject and several clip paths to a PolygonClipper and collect its
 * output lists. The GetClosestPoint overloads nest, each outer overload calling the next finer one
 * and keeping the smallest distance, so results bubble up from single edges to whole collections.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura2.Geometry;
using Aura2.Aura.Engine.Util.GeometryBasics.BoostVoronoiLib;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

public static partial class PolygonHelper
{

    /// <summary>
    /// Rebuilds the builder from offset islands and returns true only when the rebuilt diagram is
    /// non-empty and all its finite vertices have finite coordinates; problems after the first
    /// check raise exceptions instead of returning false.
    /// </summary>
    private static bool IsVoronoiValid(BoostVoronoi builder, List<List<ScaledPoint>> islands, double lineWidth )
    {
        // A builder that is empty on entry is reported invalid before it is reset, so the caller
        // must already have initialized it once.
        if (builder.IsEmpty()) return false;
            // With lineWidth 0.4 the offset distance is 1.2, applied as +1.2 and -1.2 through
            // EachOffset before ToIslands regroups the result.
            double islandWidth = 3 * lineWidth;
            var withoutIslands = islands.EachOffset(islandWidth, -islandWidth).ToIslands();
            if (withoutIslands.Count == 0)
            {
                throw new InvalidOperationException("Драконий взрыв шоколадных зубов. Почему то мы удалили все острова");
            }

            // Begin and End must bracket all InitWithCircle calls; the builder's contents are
            // replaced by the offset islands.
            builder.BeginInitialization();
            foreach (var withoutIsland in withoutIslands)
            {
                builder.InitWithCircle(withoutIsland);
            }
            builder.EndInitialization();
            if (builder.IsEmpty())
            {
                throw new InvalidOperationException("По моему если мы все верно сделали то никогда не должно быть false. Это мой 1 баг репорт на бусте");
            }

            // A null vertex is accepted, so edges missing an end pass this check; only a present
            // vertex with an infinite or NaN coordinate fails.
            foreach (var edge in builder.GetEdges())
            {
                if ((edge.Vertex0 != null && !(double.IsFinite(edge.Vertex0.X) && double.IsFinite(edge.Vertex0.Y) )) ||
                    (edge.Vertex1 != null && !(double.IsFinite(edge.Vertex1.X) && double.IsFinite(edge.Vertex1.Y))))
                {
                    throw new InvalidOperationException("Пхп - это все цифры от 1 до 6, даже в хексе! боский взрыв. Нужно разобраться в чем проблема.");
                }
            }
            return true;
    }


    [SuppressMessage("ReSharper.DPA", "DPA0002: Excessive memory allocations in LOH", MessageId = "type: System.Func`2[ScaledPoint,System.Boolean]")]
    public static List<List<ScaledPoint>>? DifferenceForContour(this List<ScaledPoint> contour, List<List<List<ScaledPoint>>> areaIslands, bool needToClose = true)
    {
        // Fewer than three points cannot enclose area, so such input and null both fall through to
        // a null result despite the non-nullable default.
        if (contour is { Count: >= 3 })
        {
            // With nothing to subtract the original contour is returned as the only piece, not a
            // copy.
            if (areaIslands == null || areaIslands.Count == 0)
            {
                return new() { contour };
            }
            var clipper = new PolygonClipper();
            // The subject and every island are passed as closed paths, and NonZero for both
            // subject and clip means overlapping islands subtract once.
            clipper.AddSubject(contour, GeometryPathRole.OuterPolygon, true);
            foreach (var area in areaIslands)
            {
                clipper.AddClip(area,GeometryPathRole.Island, true);
            }
            var areaNoIslands = new List<List<ScaledPoint>>();

            clipper.Execute(GeometryClipType.Difference, areaNoIslands, GeometryFillRule.NonZero, GeometryFillRule.NonZero);
            return areaNoIslands;
        }

        return default!;
    }
    [ExcludeFromCodeCoverage]
    public static List<List<ScaledPoint>>? DifferenceForContour(this List<Segment> contour, List<List<List<ScaledPoint>>> areaIslands)
    {
        // Converts the segment chain to points and always requests closing.
        return contour.GetPointList().DifferenceForContour(areaIslands, true);
    }
    [SuppressMessage("ReSharper.DPA", "DPA0002: Excessive memory allocations in LOH", MessageId = "type: System.Func`2[ScaledPoint,System.Boolean]")]
    public static List<List<ScaledPoint>>? IntersectForContour(this List<ScaledPoint> contour, List<List<List<ScaledPoint>>> areaIslands)
    {
        // Two points are enough here because the contour is treated as an open path of edges, not
        // a filled area.
        if (contour is { Count: >= 2 })
        {
            if (areaIslands == null || areaIslands.Count == 0)
            {
                return new() { contour };
            }

            var areaNoIslands = new List<List<ScaledPoint>>();
            List<ScaledPoint>? segments = null;
            // Only consecutive pairs are visited, so no edge joins the last point back to the
            // first.
            for (var i = 0; i < contour.Count - 1; i++)
            {
                var frow = contour[i];
                // Each edge is classified by its midpoint alone; for points (0,0) and (10,0) the
                // test point is (5,0), taking Z from the first point.
                var point = new ScaledPoint((frow.X + contour[i + 1].X) / 2, (frow.Y + contour[i + 1].Y) / 2, frow.Z);
                var isInAreas = false;
                foreach(var area in areaIslands)
                {
                    if (point.IsInside(area))
                    {
                        isInAreas = true;
                        break;
                    }
                }
                // Inside edges extend the current run, adding the start point only when the run is
                // new, so shared points are not duplicated.
                if (isInAreas)
                {
                    if (segments == null) segments = new List<ScaledPoint>();
                    if (segments.Count == 0) segments.Add(frow);

                    segments.Add(contour[i + 1]);
                }
                else
                {
                    // An outside edge closes the run; for points A,B,C,D where only AB and CD are
                    // inside, the result is [A,B] and [C,D].
                    if (segments != null && segments.Count >= 2)
                        areaNoIslands.Add(segments);

                    segments = null;
                }
            }
            // The last run is still open after the loop, so it is flushed here.
            if (segments != null && segments.Count >= 2)
            {
                areaNoIslands.Add(segments);
            }

            return areaNoIslands;
        }

        return default!;
    }

    /// <summary>
    /// Returns the first index whose cast point equals startPoint exactly; otherwise the index of
    /// the cast point nearest startPoint, or -1 for an empty list.
    /// </summary>
    public static int GetSegmentIndexByStart(this List<Segment> polygon, ScaledPoint startPoint)
    {
        int min = int.MaxValue;
        var closestIndex = -1;
        for (var index = 0; index < polygon.Count; ++index)
        {
            var p = (ScaledPoint) polygon[index];
            if (p.Equals(startPoint))
                return index;
            var segment = new Segment(startPoint, (ScaledPoint) polygon[index]);
            if (segment.Length < min)
            {
                min = segment.Length;
                closestIndex = index;
            }
        }

        return closestIndex;
    }


    [ExcludeFromCodeCoverage]
    public static void SetZ(this List<Segment> polygon, long zUM)
    {
        foreach (var p in polygon)
            p.Z = zUM;
    }

    [ExcludeFromCodeCoverage]
    public static double GetTime(this List<Segment> polygon, int speed)
    {
        // Adds each segment's length divided by speed, so the result is the total time to travel
        // every segment at that speed.
        return polygon.Sum(p => p.GetLength() / speed);
    }




    #region GetClosestPoint

    /// <summary>
    /// Возвращает 1 найболее близкий к точке
    /// </summary>
    /// <param name="polygons"></param>
    /// <param name="pointFrom"></param>
    /// <returns></returns>
    public static (ScaledPoint, long)? GetClosestPoint(List<List<List<ScaledPoint>>> polygons, ScaledPoint pointFrom)
    {
        // int.MaxValue is the "nothing found yet" sentinel; if no inner call returns a point the
        // sentinel survives and null is returned.
        if (polygons == null) return null;
        var closestPoint = default((ScaledPoint, long));
        closestPoint.Item2 = int.MaxValue;

        foreach (var polygon in polygons)
        {
            var r = GetClosestPoint(polygon, pointFrom);
            if (r == null) continue;
            if (r.Value.Item2 < closestPoint.Item2) closestPoint = (r.Value.Item1, r.Value.Item2);
        }
        if (closestPoint.Item2 == int.MaxValue) return null;
        return closestPoint;
    }


    public static (ScaledPoint, long)? GetClosestPoint(List<List<ScaledPoint>> polygons, ScaledPoint pointFrom)
    {
        if (polygons == null) return null;
        var closestPoint = default((ScaledPoint, long));
        closestPoint.Item2 = int.MaxValue;

        foreach (var polygon in polygons)
        {
            var r = GetClosestPoint(polygon, pointFrom);
            if (r == null) continue;
            if (r.Value.Item2 < closestPoint.Item2) closestPoint = (r.Value.Item1, r.Value.Item2);
        }
        if (closestPoint.Item2 == int.MaxValue) return null;
        return closestPoint;
    }


    /// <summary>
    /// Возвращает ближайшую точку среди контуров из сегментов
    /// </summary>
    /// <param name="one"></param>
    /// <param name="pointFrom"></param>
    /// <returns></returns>
    public static (ScaledPoint point, long distance, int contourNumber, int pointNumber
        )?
        GetClosestPoint(List<List<Segment>> one, ScaledPoint pointFrom)
    {
        if (one == null) return null;
        var closestPoint = default((ScaledPoint, long, int, int));
        closestPoint.Item2 = int.MaxValue;
        closestPoint.Item3 = -1;
        closestPoint.Item4 = -1;

        // The loop index becomes contourNumber and the inner pointNumber is carried through,
        // locating the winning segment inside the collection.
        for (var i = 0; i < one.Count; i++)
        {
            var r = GetClosestPoint(one[i], pointFrom);
            if (r == null) continue;
            if (r.Value.Item2 < closestPoint.Item2)
                closestPoint = (r.Value.Item1, r.Value.Item2, i, r.Value.Item3);
        }

        // Either index still at -1 means no contour produced a result, for example when the list
        // is empty.
        if (closestPoint.Item3 == -1) return null;
        if (closestPoint.Item4 == -1) return null;

        return closestPoint;
    }
    public static (ScaledPoint point, long distance, int pointNumber)
        ?
        GetClosestPoint(List<Segment> polygon, ScaledPoint pointFrom)
    {
        if (polygon == null) return null;
        var closestPoint = default((ScaledPoint, long, int));
        closestPoint.Item2 = int.MaxValue;
        closestPoint.Item3 = -1;

        // The index kept is that of the segment whose own GetClosestPoint gave the smallest
        // distance; an empty list leaves it at -1.
        for (var i = 0; i < polygon.Count; i++)
        {
            var r = polygon[i].GetClosestPoint(pointFrom);
            if (r.Item2 < closestPoint.Item2)
                closestPoint = (r.Item1, r.Item2, i);
        }

        if (closestPoint.Item3 == -1) return null;

        return closestPoint;
    }

    public static (ScaledPoint point, long distance)?
        GetClosestPoint(List<ScaledPoint> closedPolygon,
            ScaledPoint pointFrom)
    {
        if (closedPolygon == null) return null;


        var closestPoint = default((ScaledPoint, long));
        closestPoint.Item2 = int.MaxValue;
        for (var i = 0; i < closedPolygon.Count; i++)
        {
            var from = closedPolygon[i];

            // The modulo wraps the last point back to the first, closing the polygon; a single
            // point pairs with itself and measures distance to that point.
            var to = closedPolygon[(i + 1) % closedPolygon.Count];

            var (point, dist) = MathUtil.SegmentToPointDistance(pointFrom, @from, to);
            // Using >= keeps the earliest edge when two edges tie.
            if (dist >= closestPoint.Item2) continue;

            closestPoint = (point, dist);
        }

        if (closestPoint.Item2 == int.MaxValue) return null;
        return closestPoint;
    }

    #endregion


    [ExcludeFromCodeCoverage]
    public static List<List<List<ScaledPoint>>>
        GetSelfIntersection(this List<ScaledPoint> polygon)
    {
        // Null and empty input give an empty result instead of running the clipper.
        if (polygon == null || !polygon.Any())
            return new List<List<List<ScaledPoint>>>();


        var clipper = new PolygonClipper();
        clipper.AddSubject(polygon, GeometryPathRole.OuterPolygon, true);
        var polygonTree = new PolygonTree();
        // An XOR with EvenOdd on the lone subject splits it where it crosses itself; the open
        // paths from the tree are then offset by -2 against the polygon's positive-fill area.
        clipper.Execute(GeometryClipType.Xor, polygonTree, GeometryFillRule.EvenOdd);
        var contours = PolygonClipper.OpenPathsFromPolyTree(polygonTree);
        return Aura2.Geometry.Geometry.OffsetPolygons(polygon.IntersectForContour(GeometryFillRule.Positive), contours,
            -2, false, needToCloseEachOther: true);
    }
}

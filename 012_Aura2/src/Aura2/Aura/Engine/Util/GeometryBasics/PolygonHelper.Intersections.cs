/*
 * Geometry helpers for polygons and segments built from ScaledPoint, whose X and Y are integers.
 * The pairwise segment test HasIntersect works in the XY plane; the list-based HasIntersect
 * overloads and HasIntersectAsTwoIsNotClosed call it edge by edge. The IsInside overloads all come
 * down to the point test, which treats a SurveyorArea result of 1 or -1 as inside. In the
 * nested-list overloads the first ring is the outer boundary and any later rings are holes.
 * PointsToSegments turns a point list into segments and can add a closing edge.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura2.Geometry;
using g3;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

public static partial class PolygonHelper
{
    /// <summary>
    /// Treats one as a closed ring and two as an open polyline, and returns true at the first
    /// crossing. An empty one, or a two with fewer than two points, gives false.
    /// </summary>
    public static bool HasIntersectAsTwoIsNotClosed(this List<ScaledPoint> one, List<ScaledPoint> two)
    {
        const int closeTo = 1;
        for (var i = 0; i < one.Count; i++)
        {
            var i1 = i;
            // The modulo wraps the last index to 0, so for four points the edges are 0-1, 1-2, 2-3
            // and 3-0.
            var i2 = (i + closeTo) % one.Count;
            // Stops at Count-1, so two gets no closing edge.
            for (var j = 0; j < two.Count - 1; j += 1)
            {
                var j1 = j;
                var j2 = j + 1;

                if (!HasIntersect(one[i1], one[i2], two[j1], two[j2], out var res))
                    continue;
                
                return true;
            }
        }

        return false;
    }

    [ExcludeFromCodeCoverage]
    public static ScaledPoint? CrossTwoLines(ScaledPoint p1s, ScaledPoint p1e, ScaledPoint p2s, ScaledPoint p2e)
    {
        // Writes both infinite lines as a·x + b·y + c = 0, with Dx,Dy as a1,b1 and Dz,D as a2,b2.
        // It then solves them by Cramer's rule. A zero determinant means the lines are parallel or
        // the same, so null is returned. Because the coordinates are integers, the division
        // truncates.
        var Dx = p1e.Y - p1s.Y;
        var Dy = p1s.X - p1e.X;
        var D = p2s.X - p2e.X;
        var Dz = p2e.Y - p2s.Y;
        if (Dx * D - Dz * Dy == 0)
        {
            return null;
        }

        var C = -p1s.X * p1e.Y + p1s.Y * p1e.X;
        var C1 = -p2s.X * p2e.Y + p2s.Y * p2e.X;
        var result = new ScaledPoint
        {
            X = (Dy * C1 - D * C) / (Dx * D - Dz * Dy),
            Y = (Dz * C - Dx * C1) / (Dx * D - Dz * Dy),
            Z = p1s.Z
        };
        return result;
    }

    [ExcludeFromCodeCoverage]
    public static ScaledPoint Cross(ScaledPoint p1s, ScaledPoint p1e, ScaledPoint p2s, ScaledPoint p2e)
    {
        // Returns the 3D cross product of the two direction vectors as a ScaledPoint. For example,
        // (1,0,0)×(0,1,0) gives (0,0,1).
        var Dx = p1e.X - p1s.X;
        var Dy = p1e.Y - p1s.Y;
        var Dz = p1e.Z - p1s.Z;
        var D = p2e.X - p2s.X;
        var D1 = p2e.Y - p2s.Y;
        var D2 = p2e.Z - p2s.Z;
        var result = new ScaledPoint
        {
            X = Dy * D2 - Dz * D1,
            Y = Dz * D - Dx * D2,
            Z = Dx * D1 - Dy * D,
        };
        return result;
    }

    [ExcludeFromCodeCoverage]
    public static double LengthSquared(ScaledPoint one, ScaledPoint two)
    {
        // Squares in double through Math.Pow, so large differences do not overflow.
        // LengthSquaredWithoutZ instead multiplies in long and ignores Z. Either way, (0,0,0) to
        // (3,4,0) gives 25.
        double sqr(double x) => Math.Pow(x, 2);

        return sqr(one.X - two.X) + sqr(one.Y - two.Y) + sqr(one.Z - two.Z);
    }
    [ExcludeFromCodeCoverage]
    public static long LengthSquaredWithoutZ(ScaledPoint one, ScaledPoint two)
    {
        var result = (one.X - two.X) * (one.X - two.X)
                   + (one.Y - two.Y) * (one.Y - two.Y);
        return result;
    }

    public static bool IsPointOnSegment(this ScaledPoint pointCheck, ScaledPoint p00, ScaledPoint p01)
    {
        // This is a bounding-box prefilter on every axis that accepts either endpoint order. Only
        // points that pass it get the distance test.
        var xBetween = (pointCheck.X >= p00.X && pointCheck.X <= p01.X) || (pointCheck.X <= p00.X && pointCheck.X >= p01.X);
        var yBetween = (pointCheck.Y >= p00.Y && pointCheck.Y <= p01.Y) || (pointCheck.Y <= p00.Y && pointCheck.Y >= p01.Y);
        var zBetween = (pointCheck.Z >= p00.Z && pointCheck.Z <= p01.Z) || (pointCheck.Z <= p00.Z && pointCheck.Z >= p01.Z);
        if (!xBetween || !yBetween || !zBetween)
        {
            return false;
        }

        // The tolerance grows with the segment: if DistanceSquared gives 10000, the point must lie
        // within squared distance 500. A zero-length segment has threshold 0, and the check uses a
        // strict less-than, so it never matches.
        return new Segment3d(p00.ToVector3d(), p01.ToVector3d()).DistanceSquared(pointCheck.ToVector3d())
                 < p00.DistanceSquared(p01) * 0.05;
    }

    /// <summary>
    /// Uses only X and Y. Here z is the 2D cross product of the two directions, so zero means the
    /// segments are parallel or collinear.
    /// </summary>
    public static bool HasIntersect(ScaledPoint p00, ScaledPoint p01, ScaledPoint p10, ScaledPoint p11, out ScaledPoint? intersectPoint)
    {
        intersectPoint = null;
        long x1 = p00.X,  y1 = p00.Y, x2 = p01.X, y2 = p01.Y;
        long x3 = p10.X, y3 = p10.Y, x4 = p11.X, y4 = p11.Y;
        long z = (x1 - x2) * (y3 - y4) - (y1 - y2) * (x3 - x4);
        if (z == 0)
        {
            // In the parallel case it returns true if any endpoint lies on the other segment.
            // intersectPoint then stays null, and callers must handle that.
            if (!(p00.IsPointOnSegment(p10, p11) ||
                p01.IsPointOnSegment(p10, p11) ||
                p10.IsPointOnSegment(p00, p01)))
                return p11.IsPointOnSegment(p00, p01);
            return true;
        }

        // uA is the position along the first segment and uB the position along the second. For
        // (0,0)-(10,0) against (5,-5)-(5,5), z=100 and uA=uB=0.5, which gives the point (5,0).
        double uA = (double)((x1 - x3) * (y3 - y4) - (y1 - y3) * (x3 - x4)) / z;
        double uB = -(double)((x1 - x2) * (y1 - y3) - (y1 - y2) * (x1 - x3)) / z;

        // Snaps uA only when it lies within double.Epsilon of 0 or 1; uB is not snapped.
        if (uA < 0 && 0 - uA < double.Epsilon)
            uA = 0;
        
        if (uA - 1 > 0 && uA - 1 < double.Epsilon)
            uA = 1;
        
        var intersect = (uA >= 0 && uA <= 1) && (uB >= 0 && uB <= 1);
        if (intersect)
        {
            var x = x1 + uA * (x2 - x1);
            var y = y1 + uA * (y2 - y1);
            // Z is set to 0 whatever the inputs' Z values are.
            intersectPoint = new ScaledPoint(x, y, 0);
        }
        return intersect;
    }

    /// <summary>
    /// Returns the first segment of one that meets two. If the hit is collinear and has no single
    /// point, it uses the endpoint of that segment nearest two.P0. On a tie it takes P0.
    /// </summary>
    public static bool HasIntersect(this List<Segment> one, Segment two, out ScaledPoint intersectionPoint, out Segment? oneIntersectionSegment, out Segment? twoIntersectionSegment)
    {
        foreach (var itOne in one)
        {
            if (HasIntersect(itOne.P0.ToScaledPoint(), itOne.P1.ToScaledPoint(), two.P0.ToScaledPoint(), two.P1.ToScaledPoint(), out var intersection))
            { 
                if (!intersection.HasValue)
                {
                    var dis1 = LengthSquared(itOne.P0.ToScaledPoint(), two.P0.ToScaledPoint());
                    var dis2 = LengthSquared(itOne.P1.ToScaledPoint(), two.P0.ToScaledPoint());

                    intersectionPoint = dis1 <= dis2 ? itOne.P0.ToScaledPoint() : itOne.P1.ToScaledPoint();
                }
                else
                {
                    intersectionPoint = intersection.Value;
                }
                oneIntersectionSegment = itOne;
                twoIntersectionSegment = two;
                return true;
            }
        }
        oneIntersectionSegment = null;
        intersectionPoint = default;
        twoIntersectionSegment = null;
        return false;
    }

    /// <summary>
    /// Collects a hit for every segment of one that meets two, and chooses the point in the same
    /// way as the overload above.
    /// </summary>
    public static bool HasIntersect(this List<Segment> one, Segment two, out List<(ScaledPoint intersectionPoint, Segment oneIntersection)> intersections)
    {
        intersections = new List<(ScaledPoint intersectionPoint, Segment oneIntersection)>();
        foreach (var itOne in one)
        {
            if (HasIntersect(itOne.P0.ToScaledPoint(), itOne.P1.ToScaledPoint(), two.P0.ToScaledPoint(), two.P1.ToScaledPoint(), out var intersection))
            { 
                if (!intersection.HasValue)
                {
                    var dis1 = LengthSquared(itOne.P0.ToScaledPoint(), two.P0.ToScaledPoint());
                    var dis2 = LengthSquared(itOne.P1.ToScaledPoint(), two.P0.ToScaledPoint());

                    intersections.Add((dis1 <= dis2 ? itOne.P0.ToScaledPoint() : itOne.P1.ToScaledPoint(), itOne));
                }
                else
                {
                    intersections.Add((intersection.Value, itOne));
                }
            }
        }

        if (intersections.Any()) return true;
        // When nothing is found, the list is set to null rather than left empty, so callers must
        // check the return value first.
        intersections = null;
        return false;
    }

    public static bool IsInside(this ScaledPoint point, List<ScaledPoint> polygon)
    {
        // A result other than 1 or -1 counts as outside.
        var result = SurveyorArea(point, polygon);
        var isCounterClockwise = result == 1;
        var isClockwise = result == -1;

        return isCounterClockwise || isClockwise;
    }

    public static bool IsInside(this Segment segment, List<Segment> polygon)
    {
        // Turns the polygon's segments into a coordinate list. Both endpoints must be inside, and
        // the check stops early if P0 fails.
        var poly = polygon.GetCoords();
        var pointOne = segment.P0.ToScaledPoint();
        var one = IsInside(pointOne, poly);
        if (!one)
            return false;
        
        var pointTwo = segment.P1.ToScaledPoint();
        var two = IsInside(pointTwo, poly);
        return two;
    }

    /// <summary>
    /// The segment is rejected only if both of its endpoints lie in one hole. A segment with only
    /// one endpoint in a hole still counts as inside.
    /// </summary>
    public static bool IsInside(this Segment segment, List<Segment> outer, List<List<Segment>> inners)
    {
        if (segment.IsInside(outer))
        {
            foreach (var inner in inners)
            {
                if (segment.IsInside(inner))
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }

    public static bool IsInside(this List<ScaledPoint> polygon, List<ScaledPoint> outsidePolygon)
    {
        foreach (var point in polygon)
        {
            if (!point.IsInside(outsidePolygon))
            {
                return false;
            }
        }

        return true;
    }

    public static bool IsInside(this List<ScaledPoint> polygon, List<List<ScaledPoint>> island)
    {
        // First throws on an empty island. Every point must be inside the outer ring and inside
        // none of the holes.
        var first = island.First();
        foreach (var point in polygon)
        {
            if (!point.IsInside(first))
            {
                return false;
            }
        }

        var other = island.Skip(1);
        foreach (var point in polygon)
        {
            foreach (var inner in other)
            {
                if (point.IsInside(inner))
                {
                    return false;
                }
            }
        }
        return true;
    }

    public static bool IsInside(this List<Segment> polygon, List<Segment> outsidePolygon)
    {
        // Checks only P0 of each segment. When the segments form a chain, each P1 is the next
        // segment's P0, so every vertex is still covered.
        var polygonOutside = outsidePolygon.GetCoords();
        foreach (var point in polygon)
        {
            if (!point.P0.ToScaledPoint().IsInside(polygonOutside))
            {
                return false;
            }
        }

        return true;
    }

    public static bool IsInside(this ScaledPoint point, List<List<ScaledPoint>> island)
    {
        var first = island.First();
        if (!point.IsInside(first))
        {
            return false;
        }

        for (var i = 1; i < island.Count; i++)
        {
            if (point.IsInside(island[i]))
            {
                return false;
            }
        }

        return true;
    }

    public static bool IsInside(this ScaledPoint point, List<List<List<ScaledPoint>>> islands)
    {
        // Returns true as soon as the point lies in any island; an empty list gives false.
        foreach (var island in islands)
        {
            if (IsInside(point, island))
            {
                return true;
            }
        }
        return false;
    }

    [ExcludeFromCodeCoverage]
    public static List<ScaledPoint> GetConvexHull(this List<ScaledPoint> outer)
    {
        // Copies the hull that MonotoneChain returns into a new list.
        return new List<ScaledPoint>(ConvexHull2D.MonotoneChain(outer));
    }
    
    [ExcludeFromCodeCoverage]
    public static List<ScaledPoint> GetConvexHull(this List<Segment> outer)
    {
        return new List<ScaledPoint>(ConvexHull2D.MonotoneChain(outer.GetCoords()));
    }

    /// <summary>
    /// Skips pairs that IsWithoutLenPoint rejects and gives every segment the same ewCorrection.
    /// For four square corners, closed gives 4 segments and open gives 3.
    /// </summary>
    public static List<Segment> PointsToSegments(this List<ScaledPoint> polygon, bool isClosed, double ewCorrection = 1)
    {
        var result = new List<Segment>();
        for (var i = 0; i < polygon.Count - 1; i += 1)
        {
            var p0 = polygon[i];
            var p1 = polygon[i + 1];
            if (p0.IsWithoutLenPoint(p1)) continue;
            var segment = CreateSegment(p0, p1);
            segment.ExtrusionWidthCorrection = ewCorrection;
            result.Add(segment);
        }

        // The closing edge needs more than two points, so two points never produce a doubled back
        // edge.
        if (isClosed && polygon.Count > 2)
        {
            if (!polygon.Last().IsWithoutLenPoint(polygon.First()))
            {
                var segment = CreateSegment(polygon.Last(), polygon.First());
                segment.ExtrusionWidthCorrection = ewCorrection;
                result.Add(segment);
            }
        }

        return result;
    }
}

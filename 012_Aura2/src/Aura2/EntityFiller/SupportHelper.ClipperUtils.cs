using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Clipper2Lib;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    public readonly partial struct Point2D
    {
        /// <summary>Distance to another point in millimetres, the form SupportNode.DistanceTo calls.</summary>
        public double Distance(Point2D other) => DistanceToMM(other);
    }

    /// <summary>
    /// The polygon operations SupportNode uses on its areas and judgement points: point
    /// containment, union and intersection, done with Clipper2 on the micron coordinates.
    /// </summary>
    internal static class ClipperUtils
    {
        private static Path64 ToPath(List<ScaledPoint> points) =>
            new Path64(points.Select(p => new Point64(p.X, p.Y)));

        private static List<ScaledPoint> FromPath(Path64 path) =>
            path.Select(p => new ScaledPoint(p.X, p.Y, 0L)).ToList();

        private static Paths64 ToPaths(IEnumerable<List<ScaledPoint>> polygons) =>
            new Paths64(polygons.Where(p => p != null).Select(ToPath));

        private static bool Inside(Point2D point, List<ScaledPoint> polygon) =>
            polygon != null && polygon.Count >= 3 &&
            Clipper.PointInPolygon(new Point64(point.X, point.Y), ToPath(polygon)) != PointInPolygonResult.IsOutside;

        /// <summary>
        /// True when the point lies in the island: inside (or on) its first polygon, the outline,
        /// and inside none of the others, its holes.
        /// </summary>
        public static bool PointIsInPolygon(Point2D point, List<List<ScaledPoint>> island) =>
            island.Count > 0 && Inside(point, island[0]) && !island.Skip(1).Any(hole => Inside(point, hole) && !OnEdge(point, hole));

        /// <summary>True when the point lies in the polygon's contour and in none of its holes.</summary>
        public static bool PointInExPolygon(Point2D point, ExPolygon polygon) =>
            Inside(point, polygon.Contour) && !polygon.Holes.Any(hole => Inside(point, hole) && !OnEdge(point, hole));

        private static bool OnEdge(Point2D point, List<ScaledPoint> polygon) =>
            Clipper.PointInPolygon(new Point64(point.X, point.Y), ToPath(polygon)) == PointInPolygonResult.IsOn;

        /// <summary>Union of the polygons, as polygons with holes.</summary>
        public static ExPolygons Union(ExPolygons polygons, GeometryFillRule fillRule)
        {
            var subject = new Paths64();
            foreach (var polygon in polygons.Where(p => p != null))
            {
                subject.Add(ToPath(polygon.Contour));
                subject.AddRange(polygon.Holes.Where(h => h != null).Select(ToPath));
            }

            var clipper = new Clipper64();
            clipper.AddSubject(subject);
            var tree = new PolyTree64();
            clipper.Execute(ClipType.Union, ToFillRule(fillRule), tree);

            var result = new ExPolygons();
            AddOuters(tree, result);
            return result;
        }

        /// <summary>The part of the first polygons that lies inside the second.</summary>
        public static List<List<ScaledPoint>> Clip(List<List<ScaledPoint>> subject, List<List<ScaledPoint>> clip) =>
            Clipper.Intersect(ToPaths(subject), ToPaths(clip), FillRule.NonZero).Select(FromPath).ToList();

        private static void AddOuters(PolyPath64 node, ExPolygons result)
        {
            for (int i = 0; i < node.Count; i++)
            {
                var outer = node[i];
                var polygon = new ExPolygon(FromPath(outer.Polygon!));
                for (int j = 0; j < outer.Count; j++)
                {
                    var hole = outer[j];
                    polygon.Holes.Add(FromPath(hole.Polygon!));
                    // Islands inside a hole are polygons of their own.
                    AddOuters(hole, result);
                }
                result.Add(polygon);
            }
        }

        private static FillRule ToFillRule(GeometryFillRule fillRule) => fillRule switch
        {
            GeometryFillRule.EvenOdd => FillRule.EvenOdd,
            GeometryFillRule.Positive => FillRule.Positive,
            GeometryFillRule.Negative => FillRule.Negative,
            _ => FillRule.NonZero,
        };
    }
}

internal static class ExPolygonsFirst
{
    /// <summary>The first polygon of the set, or null when it is empty.</summary>
    public static ExPolygon toExPolygon(this ExPolygons polygons) => polygons.Count > 0 ? polygons[0] : null;
}

/// <summary>
/// Named numeric tolerances of the support pieces; their values are not in this repository, so
/// reading one throws through the labelled hidden-value stand-in.
/// </summary>
internal static class ConstantsNumeric
{
    public static double DOUBLE_NEAR_ZERO => throw HiddenMember.Of("ConstantsNumeric.DOUBLE_NEAR_ZERO");
}

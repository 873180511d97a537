using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Geometry;
using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

/// <summary>
/// The contour operations the fiber insets (InsetFiberHelper, the fiber contour trees) call on
/// outlines in microns: offsets, containment, boolean operations and island grouping, done with
/// Clipper2 on integer coordinates.
/// </summary>
public static partial class PolygonHelper
{
    /// <summary>
    /// The miter limit of the offsets here (the same 3.0 as DEFAULT_POLYGON_MITER_LIMIT).
    /// </summary>
    private const double InsetMiterLimit = 3.0;

    private static Path64 ToPath64(List<ScaledPoint> contour) =>
        new Path64(contour.Select(p => new Point64(p.X, p.Y)));

    private static Paths64 ToPaths64(IEnumerable<List<ScaledPoint>> contours) =>
        new Paths64(contours.Where(c => c != null && c.Count > 2).Select(ToPath64));

    private static List<ScaledPoint> ToContour(Path64 path) =>
        path.Select(p => new ScaledPoint(p.X, p.Y, 0L)).ToList();

    private static List<List<ScaledPoint>> ToContours(Paths64 paths) =>
        paths.Where(p => p.Count > 2).Select(ToContour).ToList();

    /// <summary>
    /// Each outer loop of the tree with its direct holes, outer first.
    /// </summary>
    private static List<List<List<ScaledPoint>>> ToIslands(PolyTree64 tree)
    {
        var islands = new List<List<List<ScaledPoint>>>();
        void Collect(PolyPath64 node)
        {
            for (int i = 0; i < node.Count; i++)
            {
                var outer = node[i];
                if (outer.Polygon != null && outer.Polygon.Count > 2)
                {
                    var island = new List<List<ScaledPoint>> { ToContour(outer.Polygon) };
                    for (int j = 0; j < outer.Count; j++)
                    {
                        if (outer[j].Polygon != null && outer[j].Polygon.Count > 2)
                            island.Add(ToContour(outer[j].Polygon));
                    }
                    islands.Add(island);
                }
                for (int j = 0; j < outer.Count; j++)
                    Collect(outer[j]);
            }
        }
        Collect(tree);
        return islands;
    }

    private static List<List<List<ScaledPoint>>> BooleanIslands(ClipType clipType, Paths64 subject, Paths64 clip, FillRule fillRule)
    {
        var tree = new PolyTree64();
        var clipper = new Clipper64();
        clipper.AddSubject(subject);
        if (clip != null && clip.Count > 0)
            clipper.AddClip(clip);
        clipper.Execute(clipType, fillRule, tree);
        return ToIslands(tree);
    }

    /// <summary>
    /// The winding of the loop (the orientation test under another name).
    /// </summary>
    public static ClockWise CalcClockWiseA(this List<ScaledPoint> contour) => GetOrientation(contour);

    public static bool IsClockWise(this List<ScaledPoint> contour) => GetOrientation(contour) == ClockWise.CW;

    /// <summary>
    /// Signed area of the loop in square microns (positive for CCW).
    /// </summary>
    public static double CalcArea(this List<ScaledPoint> contour) =>
        contour == null || contour.Count < 3 ? 0.0 : Clipper.Area(ToPath64(contour));

    /// <summary>
    /// Size of the loop as its area; with absolute set the winding does not change the sign.
    /// </summary>
    public static long CalcSize(this List<ScaledPoint> contour, bool absolute = false)
    {
        var area = contour.CalcArea();
        return (long)(absolute ? Math.Abs(area) : area);
    }

    /// <summary>
    /// Size of an island: the signed areas of its loops summed, so holes of the opposite winding
    /// subtract.
    /// </summary>
    public static long CalcSize(this List<List<ScaledPoint>> island) =>
        island == null ? 0L : island.Sum(c => c.CalcSize());

    /// <summary>
    /// The single loop grown (positive distance) or shrunk (negative) by the distance in microns;
    /// it may split into several loops or vanish. The loops keep the winding of the source.
    /// </summary>
    public static List<List<ScaledPoint>> CorrectOffsetDistance4OuterAmide(this List<ScaledPoint> contour, long distance)
    {
        if (contour == null || contour.Count < 3)
            return new List<List<ScaledPoint>>();
        var clockwise = contour.IsClockWise();
        var source = clockwise ? Enumerable.Reverse(contour).ToList() : contour;
        var result = ToContours(Clipper.InflatePaths(new Paths64 { ToPath64(source) }, distance, JoinType.Miter, EndType.Polygon, InsetMiterLimit));
        if (clockwise)
            result.ForEach(c => c.Reverse());
        return result;
    }

    /// <summary>
    /// The loops offset together by the distance in microns (positive grows what they enclose),
    /// with loops shorter than the clean distance dropped; round joins when asked.
    /// </summary>
    public static List<List<ScaledPoint>> CorrectOffsetDistance4Outers(this List<List<ScaledPoint>> contours, long distance, int cleanDistanceUM = 10, bool roundJoins = false)
    {
        if (contours == null || !contours.Any())
            return new List<List<ScaledPoint>>();
        var paths = Clipper.InflatePaths(ToPaths64(contours), distance, roundJoins ? JoinType.Round : JoinType.Miter, EndType.Polygon, InsetMiterLimit);
        return ToContours(Clipper.SimplifyPaths(paths, cleanDistanceUM));
    }

    /// <summary>
    /// The loops regrouped into islands (outer loop first, then its holes), nested loops read
    /// even-odd.
    /// </summary>
    public static List<List<List<ScaledPoint>>> GetIslands(this List<List<ScaledPoint>> contours)
    {
        if (contours == null || !contours.Any())
            return new List<List<List<ScaledPoint>>>();
        return BooleanIslands(ClipType.Union, ToPaths64(contours), null, FillRule.EvenOdd);
    }

    public static List<List<ScaledPoint>> FlattenIslands(this List<List<List<ScaledPoint>>> islands) =>
        islands == null ? new List<List<ScaledPoint>>() : islands.Where(i => i != null).SelectMany(i => i).ToList();

    /// <summary>
    /// The loop with the largest area.
    /// </summary>
    public static List<ScaledPoint> MaxPath(this List<List<ScaledPoint>> contours) =>
        contours?.Where(c => c.TrueAny()).OrderByDescending(c => Math.Abs(c.CalcArea())).FirstOrDefault();

    /// <summary>
    /// A single loop is its own largest loop.
    /// </summary>
    public static List<ScaledPoint> MaxPath(this List<ScaledPoint> contour) => contour;

    /// <summary>
    /// True when every point of the contour lies inside the path or on its boundary.
    /// </summary>
    public static bool InPath(this List<ScaledPoint> contour, List<ScaledPoint> path)
    {
        if (!contour.TrueAny() || path == null || path.Count < 3)
            return false;
        var native = ToPath64(path);
        return contour.All(p => Clipper.PointInPolygon(new Point64(p.X, p.Y), native) != PointInPolygonResult.IsOutside);
    }

    /// <summary>
    /// True when a point of the contour lies on the path's boundary, so the two loops touch.
    /// </summary>
    public static bool PointInPath(this List<ScaledPoint> contour, List<ScaledPoint> path)
    {
        if (!contour.TrueAny() || path == null || path.Count < 3)
            return false;
        var native = ToPath64(path);
        return contour.Any(p => Clipper.PointInPolygon(new Point64(p.X, p.Y), native) == PointInPolygonResult.IsOn);
    }

    /// <summary>
    /// The points where the boundaries of the two loops cross; with includeTouching, points of
    /// one loop lying on the other count too.
    /// </summary>
    public static List<ScaledPoint> BoundaryIntersection(this List<ScaledPoint> contour, List<ScaledPoint> other, bool includeTouching)
    {
        var result = new List<ScaledPoint>();
        if (contour == null || other == null || contour.Count < 2 || other.Count < 2)
            return result;
        for (int i = 0; i < contour.Count; i++)
        {
            var a1 = contour[i];
            var a2 = contour[(i + 1) % contour.Count];
            for (int j = 0; j < other.Count; j++)
            {
                var b1 = other[j];
                var b2 = other[(j + 1) % other.Count];
                double d = (double)(a2.X - a1.X) * (b2.Y - b1.Y) - (double)(a2.Y - a1.Y) * (b2.X - b1.X);
                if (d == 0)
                    continue;
                double t = ((double)(b1.X - a1.X) * (b2.Y - b1.Y) - (double)(b1.Y - a1.Y) * (b2.X - b1.X)) / d;
                double u = ((double)(b1.X - a1.X) * (a2.Y - a1.Y) - (double)(b1.Y - a1.Y) * (a2.X - a1.X)) / d;
                bool inside = includeTouching ? t >= 0 && t <= 1 && u >= 0 && u <= 1 : t > 0 && t < 1 && u > 0 && u < 1;
                if (inside)
                    result.Add(new ScaledPoint(a1.X + (a2.X - a1.X) * t, a1.Y + (a2.Y - a1.Y) * t, 0.0));
            }
        }
        return result;
    }

    /// <summary>
    /// The regions the contour shares with the other loops.
    /// </summary>
    public static List<List<ScaledPoint>> InnerIntersections(this List<ScaledPoint> contour, List<List<ScaledPoint>> others) =>
        contour == null ? new List<List<ScaledPoint>>() : new List<List<ScaledPoint>> { contour }.InnerIntersections(others);

    public static List<List<ScaledPoint>> InnerIntersections(this List<List<ScaledPoint>> contours, List<List<ScaledPoint>> others)
    {
        if (!contours.TrueAny() || !others.TrueAny())
            return new List<List<ScaledPoint>>();
        return ToContours(Clipper.Intersect(ToPaths64(contours), ToPaths64(others), FillRule.EvenOdd));
    }

    /// <summary>
    /// The island (or loops) with the clip loops cut away, as islands; loops shorter than the
    /// clean distance are dropped. With evenOdd the clip loops are read even-odd, otherwise
    /// non-zero; with separate the result is regrouped into islands with their holes.
    /// </summary>
    public static List<List<List<ScaledPoint>>> BoolListToTopPoint(this List<List<ScaledPoint>> subject, List<List<ScaledPoint>> clip, int cleanDistanceUM, bool nonZero, bool separate)
    {
        if (!subject.TrueAny())
            return new List<List<List<ScaledPoint>>>();
        var fillRule = nonZero ? FillRule.NonZero : FillRule.EvenOdd;
        var islands = BooleanIslands(ClipType.Difference, ToPaths64(subject), clip.TrueAny() ? ToPaths64(clip) : null, fillRule);
        islands = islands.Select(i => i.Select(c => ToContour(Clipper.SimplifyPath(ToPath64(c), cleanDistanceUM))).Where(c => c.Count > 2).ToList())
                         .Where(i => i.Any()).ToList();
        return separate ? islands : new List<List<List<ScaledPoint>>> { islands.FlattenIslands() };
    }

    /// <summary>
    /// The union of both sets of islands, regrouped into islands.
    /// </summary>
    public static List<List<List<ScaledPoint>>> ListPolygonContourUnion2D(this List<List<List<ScaledPoint>>> islands, List<List<List<ScaledPoint>>> others, bool evenOdd)
    {
        var paths = ToPaths64((islands ?? new()).FlattenIslands().Concat((others ?? new()).FlattenIslands()));
        if (paths.Count == 0)
            return new List<List<List<ScaledPoint>>>();
        return BooleanIslands(ClipType.Union, paths, null, evenOdd ? FillRule.EvenOdd : FillRule.NonZero);
    }

    /// <summary>
    /// The loop cut out of the islands as a further hole.
    /// </summary>
    public static List<List<List<ScaledPoint>>> AddInnerToIslands(this List<List<List<ScaledPoint>>> islands, List<ScaledPoint> inner, bool nonZero)
    {
        if (!islands.TrueAny() || inner == null || inner.Count < 3)
            return islands;
        return BooleanIslands(ClipType.Difference, ToPaths64(islands.FlattenIslands()), new Paths64 { ToPath64(inner) }, nonZero ? FillRule.NonZero : FillRule.EvenOdd);
    }

    /// <summary>
    /// The holes of the outline that join its outer loop once grown (the pre-outer contours).
    /// </summary>
    public static List<List<ScaledPoint>> DoPreOuter(this List<List<ScaledPoint>> areaOutlines, int ewum, CancellationToken cancellationToken = default) =>
        InsetFiberHelper.GetInnerContoursJoinedToOuter(areaOutlines, ewum, cancellationToken) ?? new List<List<ScaledPoint>>();

    /// <summary>
    /// The points joined into segments, points closer than minSegmentLength to the last kept one
    /// skipped; closed adds the segment back to the first point.
    /// </summary>
    public static List<Segment> PolygonConvertToPath(this List<ScaledPoint> contour, bool closed, double minSegmentLength)
    {
        var result = new List<Segment>();
        if (contour == null || contour.Count < 2)
            return result;
        var kept = new List<ScaledPoint> { contour[0] };
        foreach (var point in contour.Skip(1))
        {
            if (kept[^1].Distance(point) >= minSegmentLength)
                kept.Add(point);
        }
        for (int i = 0; i + 1 < kept.Count; i++)
            result.Add(new Segment(kept[i], kept[i + 1]));
        if (closed && kept.Count > 2)
            result.Add(new Segment(kept[^1], kept[0]));
        return result;
    }

    public static long GetPolygonLength(this List<Segment> polygon) =>
        polygon == null ? 0L : (long)polygon.Sum(s => s.Length);

    public static List<Segment> CopyPolygon(this List<Segment> polygon) =>
        polygon?.Select(s => s.Clone()).ToList();

    /// <summary>
    /// The path run the other way: the segments in reverse order, each flipped.
    /// </summary>
    public static List<Segment> ReversedPolygon(this List<Segment> polygon) =>
        polygon == null ? null : Enumerable.Reverse(polygon).Select(s => s.GetFlipped()).ToList();

    /// <summary>
    /// The fiber path with its short curves straightened: runs of segments no longer than
    /// minStraightSegmentLengthUM that together are shorter than minTrueCurveLengthUM become
    /// straight pieces, along the whole path.
    /// </summary>
    public static List<Segment> CalculateCenterline(this List<Segment> polygon, int ewum, int minStraightSegmentLengthUM, int minTrueCurveLengthUM)
    {
        if (!polygon.TrueAny())
            return new List<Segment>();
        var length = (int)Math.Min(int.MaxValue - 1, polygon.GetPolygonLength());
        return TreeBuilder.PolygonPath.StraightCurvesAfterCut(polygon.CopyPolygon(), length, minStraightSegmentLengthUM, minTrueCurveLengthUM);
    }

    /// <summary>
    /// Where the fiber's loop meets the contour: the path's pieces inside the contour (open
    /// lines) and the regions its closed loop shares with the contour.
    /// </summary>
    public static (List<List<ScaledPoint>> Lines, List<List<ScaledPoint>> Areas) CalcCoverage2(this List<Segment> path, List<List<ScaledPoint>> contour)
    {
        var lines = new List<List<ScaledPoint>>();
        var areas = new List<List<ScaledPoint>>();
        if (!path.TrueAny() || !contour.TrueAny())
            return (lines, areas);
        var points = path.Select(s => s.Start).Append(path[^1].End).ToList();
        var clipper = new Clipper64();
        clipper.AddOpenSubject(new Paths64 { ToPath64(points) });
        clipper.AddClip(ToPaths64(contour));
        var closed = new Paths64();
        var open = new Paths64();
        clipper.Execute(ClipType.Intersection, FillRule.EvenOdd, closed, open);
        lines.AddRange(open.Where(p => p.Count > 1).Select(ToContour));
        areas.AddRange(ToContours(Clipper.Intersect(new Paths64 { ToPath64(points) }, ToPaths64(contour), FillRule.EvenOdd)));
        return (lines, areas);
    }

    /// <summary>
    /// The area the paths cover when printed at the width: each path widened by half the width
    /// on both sides (round ends on open paths, closed loops widened as loops), all merged, as
    /// islands.
    /// </summary>
    public static List<List<List<ScaledPoint>>> CBECalcCoverageAreaToPhysic(this List<List<Segment>> paths, long extrusionWidthUM, bool closedAsLoops, bool roundJoins, string operationName, double minSegmentLength)
    {
        var covered = new Paths64();
        foreach (var path in paths.Where(p => p.TrueAny()))
        {
            var points = path.Select(s => s.Start).Append(path[^1].End).ToList();
            var isClosed = closedAsLoops && path[0].Start == path[^1].End && points.Count > 3;
            if (isClosed)
                points.RemoveAt(points.Count - 1);
            covered.AddRange(Clipper.InflatePaths(new Paths64 { ToPath64(points) }, extrusionWidthUM / 2.0,
                roundJoins ? JoinType.Round : JoinType.Miter, isClosed ? EndType.Joined : EndType.Round, InsetMiterLimit));
        }
        return covered.Count == 0 ? new List<List<List<ScaledPoint>>>() : BooleanIslands(ClipType.Union, covered, null, FillRule.NonZero);
    }

    /// <summary>
    /// The areas of the fibers that carry an accepted coverage, largest first.
    /// </summary>
    public static List<List<List<ScaledPoint>>> SortOuterPath(this List<PolygonFiber> fibers, long absoluteZUM) =>
        fibers == null
            ? new List<List<List<ScaledPoint>>>()
            : fibers.Where(f => f != null && f.Coverage.TrueAny())
                    .Select(f => f.Coverage)
                    .OrderByDescending(c => Math.Abs(c.CalcSize()))
                    .ToList();

    /// <summary>
    /// The islands merged into one outline (their union); with evenOdd, nested loops are read
    /// even-odd.
    /// </summary>
    public static List<List<ScaledPoint>> MakeAHugeMess(IEnumerable<List<List<ScaledPoint>>> parts, bool evenOdd)
    {
        var paths = ToPaths64(parts.Where(p => p != null).SelectMany(p => p));
        if (paths.Count == 0)
            return new List<List<ScaledPoint>>();
        return ToContours(Clipper.Union(paths, evenOdd ? FillRule.EvenOdd : FillRule.NonZero));
    }
}

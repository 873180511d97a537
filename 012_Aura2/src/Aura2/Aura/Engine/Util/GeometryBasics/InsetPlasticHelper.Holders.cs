using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Clipper2Lib;

// The numbered holders InsetPlasticHelper calls. Their names show what each does (copy, union,
// difference, offset, clean, chain ...), so each does that, on Clipper2 with integer micrometres.
// Where a caller passes a flag or a count whose meaning no caller shows, the flag is taken as
// given and left without effect; that is said at the member.

internal static class InsetGeometry
{
    internal static Paths64 ToPaths(IEnumerable<List<ScaledPoint>> paths) =>
        new Paths64(paths.Where(p => p != null).Select(p => new Path64(p.Select(s => new Point64(s.X, s.Y)))));

    internal static List<List<ScaledPoint>> FromPaths(Paths64 paths) =>
        paths.Select(p => p.Select(q => new ScaledPoint(q.X, q.Y)).ToList()).ToList();

    internal static Paths64 ToPaths(IEnumerable<List<List<ScaledPoint>>> islands) =>
        ToPaths(islands.Where(i => i != null).SelectMany(i => i));

    /// <summary>
    /// Islands from a boolean result: each outer loop with the holes directly inside it; loops
    /// inside a hole make islands of their own.
    /// </summary>
    internal static List<List<List<ScaledPoint>>> Islands(PolyTree64 tree)
    {
        var islands = new List<List<List<ScaledPoint>>>();
        for (int i = 0; i < tree.Count; i++)
        {
            AddIsland(tree[i], islands);
        }
        return islands;
    }

    private static void AddIsland(PolyPath64 outer, List<List<List<ScaledPoint>>> islands)
    {
        var island = new List<List<ScaledPoint>> { outer.Polygon!.Select(q => new ScaledPoint(q.X, q.Y)).ToList() };
        for (int i = 0; i < outer.Count; i++)
        {
            PolyPath64 hole = outer[i];
            island.Add(hole.Polygon!.Select(q => new ScaledPoint(q.X, q.Y)).ToList());
            for (int j = 0; j < hole.Count; j++)
            {
                AddIsland(hole[j], islands);
            }
        }
        islands.Add(island);
    }

    internal static List<List<List<ScaledPoint>>> Boolean(ClipType clipType, Paths64 subject, Paths64 clip)
    {
        var clipper = new Clipper64();
        clipper.AddSubject(subject);
        clipper.AddClip(clip);
        var tree = new PolyTree64();
        clipper.Execute(clipType, FillRule.NonZero, tree);
        return Islands(tree);
    }

    internal static List<List<ScaledPoint>> Offset(IEnumerable<List<ScaledPoint>> paths, double delta, JoinType joinType, int cleanDistance)
    {
        Paths64 result = Clipper.InflatePaths(ToPaths(paths), delta, joinType, EndType.Polygon);
        if (cleanDistance > 0)
        {
            result = Clipper.SimplifyPaths(result, cleanDistance);
        }
        return FromPaths(result);
    }
}

internal static class SingletonHolder5336
{
    public static List<List<ScaledPoint>> DeepCopy(List<List<ScaledPoint>> area) =>
        area.Select(outline => new List<ScaledPoint>(outline)).ToList();
}

internal static class Holder2042
{
    /// <summary>The wall's segments (its middle line).</summary>
    public static List<Segment> ToSegments(ref InsetP inset) => inset.MiddleSegments;
}

internal static class Holder0262
{
    /// <summary>
    /// The points as a polyline of segments, closed back to the first point when asked. The
    /// last argument is passed by the callers from the hidden constant table and has no effect.
    /// </summary>
    public static List<Segment> ToPolyline(List<ScaledPoint> points, bool closed, double tolerance)
    {
        var segments = new List<Segment>();
        for (int i = 0; i + 1 < points.Count; i++)
        {
            segments.Add(new Segment(points[i], points[i + 1]));
        }
        if (closed && points.Count > 2)
        {
            segments.Add(new Segment(points[^1], points[0]));
        }
        return segments;
    }
}

internal static class Holder2052
{
    public static void SetOutline(ref InsetP inset, List<Segment> outline) => inset.MiddleSegments = outline;
}

internal static class Holder1832
{
    /// <summary>True when each segment starts where the one before it ends.</summary>
    public static bool IsConnected(List<Segment> segments)
    {
        for (int i = 1; i < segments.Count; i++)
        {
            if (segments[i - 1].End != segments[i].Start)
            {
                return false;
            }
        }
        return true;
    }
}

internal static class SingletonHolder1465
{
    /// <summary>The chain's points: its first start, then every end.</summary>
    public static List<ScaledPoint> ChainPoints(List<Segment> segments)
    {
        var points = new List<ScaledPoint>(segments.Count + 1) { segments[0].Start };
        points.AddRange(segments.Select(s => s.End));
        return points;
    }
}

internal static partial class Holder1632
{
    /// <summary>The union of two sets of islands (the flag no caller explains has no effect).</summary>
    public static List<List<List<ScaledPoint>>> UnionAreas(List<List<List<ScaledPoint>>> first, List<List<List<ScaledPoint>>> second, bool flag) =>
        InsetGeometry.Boolean(ClipType.Union, InsetGeometry.ToPaths(first.Concat(second)), new Paths64());
}

internal static class Holder0132
{
    public static List<List<List<ScaledPoint>>> UnionAll(List<List<List<ScaledPoint>>> islands) =>
        InsetGeometry.Boolean(ClipType.Union, InsetGeometry.ToPaths(islands), new Paths64());
}

internal static class Holder1972
{
    public static List<List<List<ScaledPoint>>> IntersectArea(List<List<List<ScaledPoint>>> subject, List<List<List<ScaledPoint>>> clip) =>
        InsetGeometry.Boolean(ClipType.Intersection, InsetGeometry.ToPaths(subject), InsetGeometry.ToPaths(clip));
}

internal static partial class Holder1952
{
    /// <summary>
    /// The subject islands minus the clip islands (the inset callers take the result as what is left
    /// uncovered, passing 0, true, true); what another distance or flag does nothing shows.
    /// </summary>
    public static List<List<List<ScaledPoint>>> ApplyBooleanArea(List<List<List<ScaledPoint>>> subject, List<List<List<ScaledPoint>>> clip, int distance, bool first, bool second) =>
        distance == 0 && first && second
            ? InsetGeometry.Boolean(ClipType.Difference, InsetGeometry.ToPaths(subject), InsetGeometry.ToPaths(clip))
            : throw HiddenMember.Of("Holder1952.ApplyBooleanArea");
}

internal static class Holder1532
{
    /// <summary>
    /// The area the chains cover when drawn with the given width: each chain grown by half the
    /// width on both sides, round at the joins and ends, all merged. The flags, the label and the
    /// last number come from the hidden tables and have no effect.
    /// </summary>
    public static List<List<List<ScaledPoint>>> BuildPolygons(List<List<Segment>> chains, int widthUM, bool first, bool second, string label, double tolerance)
    {
        var paths = new Paths64(chains.Select(c => new Path64(SingletonHolder1465.ChainPoints(c).Select(p => new Point64(p.X, p.Y)))));
        Paths64 grown = Clipper.InflatePaths(paths, widthUM / 2.0, JoinType.Round, EndType.Round);
        return InsetGeometry.Boolean(ClipType.Union, grown, new Paths64());
    }
}

internal static class Holder1232
{
    /// <summary>
    /// The outlines offset by delta with round joins, then cleaned to cleanDistance (the flag no
    /// caller explains has no effect).
    /// </summary>
    public static List<List<ScaledPoint>> ClipperOffset(List<List<ScaledPoint>> outlines, double delta, int cleanDistance, bool flag) =>
        InsetGeometry.Offset(outlines, delta, JoinType.Round, cleanDistance);
}

internal static partial class Holder1982
{
    /// <summary>
    /// The outlines offset by delta with mitred joins (the sharp-cornered offset used when round
    /// offsets are off), then cleaned to cleanDistance (the flag has no effect).
    /// </summary>
    public static List<List<ScaledPoint>> ClipperMarlinOffset(List<List<ScaledPoint>> outlines, double delta, int cleanDistance, bool flag) =>
        InsetGeometry.Offset(outlines, delta, JoinType.Miter, cleanDistance);
}

internal static partial class SingletonHolder2865
{
    /// <summary>The outlines merged (nonzero) and grouped into islands.</summary>
    public static List<List<List<ScaledPoint>>> ClipperClean(List<List<ScaledPoint>> outlines) =>
        InsetGeometry.Boolean(ClipType.Union, InsetGeometry.ToPaths(outlines), new Paths64());
}

internal static class Holder1162
{
    /// <summary>subject minus clip, as islands (distance and flags have no effect).</summary>
    public static List<List<List<ScaledPoint>>> ClippingOperationDifference(List<List<ScaledPoint>> subject, List<List<ScaledPoint>> clip, int cleanDistance, bool first, bool second) =>
        InsetGeometry.Boolean(ClipType.Difference, InsetGeometry.ToPaths(subject), InsetGeometry.ToPaths(clip));
}

internal static class Holder2012
{
    /// <summary>subject minus the clip islands, as islands (distance and flag have no effect).</summary>
    public static List<List<List<ScaledPoint>>> ClippingOperationDifference(List<List<ScaledPoint>> subject, List<List<List<ScaledPoint>>> clip, int cleanDistance, bool flag) =>
        InsetGeometry.Boolean(ClipType.Difference, InsetGeometry.ToPaths(subject), InsetGeometry.ToPaths(clip));
}

internal static class Holder2002
{
    /// <summary>
    /// The closed outlines simplified to cleanDistance; the flag and the two counts come from the
    /// hidden table and have no effect.
    /// </summary>
    public static List<List<ScaledPoint>> Simplify(List<List<ScaledPoint>> outlines, int cleanDistance, bool flag, int first, int second) =>
        InsetGeometry.FromPaths(Clipper.SimplifyPaths(InsetGeometry.ToPaths(outlines), cleanDistance));
}

internal static class Holder1862
{
    /// <summary>
    /// The area merged under the nonzero rule and stripped of collinear points. True, with the
    /// result, when that is a non-empty outline set that differs from the input.
    /// </summary>
    public static bool TryCreateSimplifiedPolygon(List<List<ScaledPoint>> area, ref List<List<ScaledPoint>> simplified)
    {
        var clipper = new Clipper64();
        clipper.AddSubject(InsetGeometry.ToPaths(area));
        var merged = new Paths64();
        clipper.Execute(ClipType.Union, FillRule.NonZero, merged);
        var result = InsetGeometry.FromPaths(new Paths64(merged.Select(p => Clipper.TrimCollinear(p)).Where(p => p.Count >= 3)));
        if (result.Count == 0 || result.Sum(r => r.Count) == area.Sum(a => a.Count))
        {
            return false;
        }
        simplified = result;
        return true;
    }
}

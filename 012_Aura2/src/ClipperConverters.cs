/*
 * Extension methods that turn Aura2's scaled points and segments into Clipper2 64-bit integer
 * points, paths and path lists, and turn a Clipper2 path back into a segment list.
 */
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

internal static class ClipperConverters
{
    public static Clipper2Lib.Paths64 Paths(this List<List<ScaledPoint>> p) => new Clipper2Lib.Paths64(p.Select(x => new Clipper2Lib.Path64(x.Select(q => new Clipper2Lib.Point64(q.X, q.Y)))));
    public static Clipper2Lib.Path64 Path(this List<ScaledPoint> p) => new Clipper2Lib.Path64(p.Select(Point));
    public static Clipper2Lib.Point64 Point(this ScaledPoint p) => new Clipper2Lib.Point64(p.X, p.Y);
    /// <summary>
    /// Keeps only the segment's start coordinates; its end point is dropped.
    /// </summary>
    public static Clipper2Lib.Point64 Point(this Aura2.Aura.Engine.Util.GeometryBasics.Segment s) => new Clipper2Lib.Point64(s.Start.X, s.Start.Y);
    /// <summary>
    /// Rebuilds each Clipper point as a ScaledPoint and passes the list to the list-level
    /// toSegment, with both arguments taken from ConstantProvider.
    /// </summary>
    public static List<Aura2.Aura.Engine.Util.GeometryBasics.Segment> toSegment(this Clipper2Lib.Path64 p) => p.Select(q => new ScaledPoint(q.X, q.Y, ConstantProvider.GetConstant(3))).ToList().toSegment(ConstantProvider.GetConstant(3) != 0, ConstantProvider.NumericConstants(2));
}

// The numbered and named holders GenerateBlockList's block nodes read their first and last points
// through: segment ends, and points as Clipper Point64 in the engine's micron unit.

using System;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Clipper2Lib;

internal static class SegmentStartPoint
{
    public static ScaledPoint GetStart(Segment segment) => segment.Start;
}

/// <summary>The point a last segment ends at (BlockNode.LastPoint).</summary>
internal static class ScaledPointConverter2
{
    public static ScaledPoint CreateScaledPoint(Segment segment) => segment.End;
}

internal static class SingletonHolder0545
{
    public static ModelPathPointD GetStart(ModelPathSegmentD segment) => segment.StartPoint;
}

internal static class SingletonHolder1244
{
    public static ModelPathPointD GetEnd(ModelPathSegmentD segment) => segment.EndPoint;
}

/// <summary>
/// A model path point (millimetres) in whole microns, as the scaled points of the other branch.
/// </summary>
internal static class PointConverter3
{
    public static Point64 ToPoint64(ModelPathPointD point) =>
        new Point64((long)Math.Round(point.X * 1000.0, MidpointRounding.AwayFromZero), (long)Math.Round(point.Y * 1000.0, MidpointRounding.AwayFromZero));
}

using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

// The named helpers of SupportHelper.PolygonCleaning.cs (ClipPolytree, FindClosestPointOnPolygon), written for
// real.

/// <summary>
/// ClipPolytree's boolean operation on plain paths, returning the polygon tree of the result. The
/// safety offset, when asked for, is already applied to the clip paths by the caller
/// (PathListConverter), so the paths are clipped as given.
/// </summary>
internal static class ClipperRunner3
{
    public static PolygonTree Run(GeometryClipType clipType, IEnumerable<List<ScaledPoint>> subject, IEnumerable<List<ScaledPoint>> clip, GeometryFillRule fillRule, Aura2.EntityFiller.SupportHelper.GeometryUtils.ApplySafetyOffset safetyOffset)
    {
        var clipper = new PolygonClipper();
        foreach (var path in subject.Where(p => p != null && p.Count >= 3))
            clipper.AddPath(path, GeometryPathRole.Subject);
        foreach (var path in (clip ?? Enumerable.Empty<List<ScaledPoint>>()).Where(p => p != null && p.Count >= 3))
            clipper.AddPath(path, GeometryPathRole.Clip);
        var tree = new PolygonTree();
        clipper.Execute(clipType, tree, fillRule);
        return tree;
    }
}

/// <summary>The point of a segment nearest a given point (GeometryUtils' segment projection).</summary>
internal static class ProjectionCalculator3
{
    public static ScaledPoint Project(Aura2.EntityFiller.SupportHelper.Point2D point, ScaledPoint start, ScaledPoint end) =>
        Aura2.EntityFiller.SupportHelper.GeometryUtils.ProjectPointOntoSegmentScaledPoint(point, start, end);
}

/// <summary>Euclidean distance between a point and a path point, in microns.</summary>
internal static class DistanceCalculator3
{
    public static double Distance(Aura2.EntityFiller.SupportHelper.Point2D point, ScaledPoint other)
    {
        double dx = other.X - point.X;
        double dy = other.Y - point.Y;
        return Math.Sqrt(dx * dx + dy * dy);
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Clipper2Lib;

// The numbered holders of the GeometryUtils pieces whose names show what they do, written for
// real: polygon-with-holes accessors, path cleaning, millimetre to micron conversion, and the
// clipping that returns polygon trees.

internal static partial class Holder0722
{
    public static ExPolygon CreateExPolygon() => new ExPolygon();
}

internal static partial class Holder0752
{
    public static void SetContour(ExPolygon polygon, List<ScaledPoint> contour) => polygon.Contour = contour;
}

internal static partial class Holder0872
{
    public static void AddExPolygon(ExPolygons polygons, ExPolygon polygon) => polygons.Add(polygon);
}

internal static partial class Holder0842
{
    public static ExPolygons CreateExPolygons() => new ExPolygons();
}

internal static partial class Holder3622
{
    public static PolygonTree CreatePolygonTree() => new PolygonTree();
}

internal static partial class Holder0582
{
    public static List<ScaledPoint> GetContour(ExPolygon polygon) => polygon.Contour;
}

internal static partial class Holder0602
{
    public static Polygons GetHoles(ExPolygon polygon) => polygon.Holes;
}

internal static partial class Holder0852
{
    public static bool IsEmpty(ExPolygon polygon) => polygon.IsEmpty();
}

internal static partial class Holder0572
{
    public static void AddPath(Polygons paths, List<ScaledPoint> path) => paths.Add(path);
}

internal static partial class Holder4782
{
    /// <summary>
    /// Drops the points of a path that lie within the distance of the line through their
    /// neighbours (Clipper2's path simplification).
    /// </summary>
    public static List<ScaledPoint> CleanPath(List<ScaledPoint> path, long distance, bool isClosedPath) =>
        Clipper.SimplifyPath(new Path64(path.Select(p => new Point64(p.X, p.Y))), distance, isClosedPath)
            .Select(p => new ScaledPoint(p.X, p.Y, 0L)).ToList();
}

internal static partial class SingletonHolder2087
{
    /// <summary>Millimetres to whole micrometres, the scaled unit of the engine.</summary>
    public static long MmToScaled(double valueMM) => (long)Math.Round(valueMM * ScaledPoint.MicronsPerMillimetre);

    public static long ToMicrons(double valueMM) => MmToScaled(valueMM);

    public static long ToScaled(double valueMM) => MmToScaled(valueMM);

    public static long ToScaledLength(double valueMM) => MmToScaled(valueMM);
}

/// <summary>Cleans the paths of an island as Holder4782.CleanPath cleans one path.</summary>
internal static class IslandCleaner
{
    public static List<List<ScaledPoint>> Clean(List<List<ScaledPoint>> island, long distance) =>
        island.Select(path => path == null ? null : Holder4782.CleanPath(path, distance, true)).ToList();
}

/// <summary>Boolean operations on polygons with holes, returning the polygon tree of the result.</summary>
internal static class ClipperEngine
{
    public static PolygonTree Clip(GeometryClipType clipType, ExPolygons subject, ExPolygons clip, GeometryFillRule fillRule, Aura2.EntityFiller.SupportHelper.GeometryUtils.ApplySafetyOffset safetyOffset)
    {
        if (safetyOffset == Aura2.EntityFiller.SupportHelper.GeometryUtils.ApplySafetyOffset.Yes)
            throw HiddenMember.Of("ClipperEngine.Clip safety offset");

        var clipper = new PolygonClipper();
        foreach (var polygon in subject)
            AddPolygon(clipper, polygon, GeometryPathRole.Subject);
        foreach (var polygon in clip)
            AddPolygon(clipper, polygon, GeometryPathRole.Clip);
        var tree = new PolygonTree();
        clipper.Execute(clipType, tree, fillRule);
        return tree;
    }

    private static void AddPolygon(PolygonClipper clipper, ExPolygon polygon, GeometryPathRole role)
    {
        if (polygon == null || polygon.IsEmpty())
            return;
        clipper.AddPath(polygon.Contour, role);
        foreach (var hole in polygon.Holes.Where(h => h != null && h.Count >= 3))
            clipper.AddPath(hole, role);
    }
}

/// <summary>The polygon tree of a set of polygons with holes: their union.</summary>
internal static class PolyTreeBuilder
{
    public static PolygonTree Build(ExPolygons polygons) =>
        ClipperEngine.Clip(GeometryClipType.Union, polygons, new ExPolygons(), GeometryFillRule.Positive, Aura2.EntityFiller.SupportHelper.GeometryUtils.ApplySafetyOffset.No);
}

/// <summary>
/// The safety offset ClipPolytree applies to clip paths; its amount is not in this repository, so
/// it throws through the labelled hidden-value stand-in.
/// </summary>
internal static class PathListConverter
{
    public static IEnumerable<List<ScaledPoint>> Convert(IEnumerable<List<ScaledPoint>> paths) => throw HiddenMember.Of("PathListConverter.Convert");
}

/// <summary>Copies of Clipper paths, so simplification can work on its own points.</summary>
internal static class PathBuilder
{
    public static Path64 Copy(Path64 path) => new Path64(path);
}

using Aura2.Geometry;
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;

// Numbered and scrambled holders that the geometry helpers call. Where the callers show what a
// holder gives, it does that; where they show nothing, it is a labelled stand-in that throws
// (see HiddenMember in src/HiddenValues.cs).

/// <summary>The empty surface (MicroLayerContours and the micro layers start from it).</summary>
internal static class Holder2342
{
    public static SurfaceGeometryD Empty() => SurfaceGeometryD.Empty;

    public static SurfaceGeometryD cafc() => Empty();
}

/// <summary>A surface's paths, holes included (ModelPathBoundsD takes its bounds from them).</summary>
internal static class Holder3502
{
    public static Clipper2Lib.PathsD caoa(SurfaceGeometryD surface) => surface.GetPathsD();
}

// The island expansion's holders (ModelIslandExpansionD): where its calls show what a holder
// computes (an argument list that matches a SurfaceGeometryD or Clipper member, a value kept as a
// surface's emptiness), it does that; the rest are labelled stand-ins that throw.

internal static class Holder0682
{
    /// <summary>Its caller passes the miter limit 2.0, a tolerance and 0.0 and keeps the result as an offset: PolygonOffset's constructor takes those three.</summary>
    public static PolygonOffset bzsi(double miterLimit, double arcTolerance, double shortestEdgeLength) => new PolygonOffset(miterLimit, arcTolerance, shortestEdgeLength);
}

internal static class Holder3522
{
    /// <summary>Its callers turn an island's outer path, its hole paths and the merged solution into a surface: the surface of those paths.</summary>
    public static SurfaceGeometryD caoe(Clipper2Lib.PathsD paths) => SurfaceGeometryD.FromRings(paths);
}

internal static class Holder3742
{
    /// <summary>Its callers pass the result as the miter limit of a miter-joined offset (Holder3752.capy): the offset's MiterLimit.</summary>
    public static double capw(PolygonOffset offset) => offset.MiterLimit;
}

internal static class Holder3752
{
    /// <summary>Its callers grow a surface by a distance with a join type, miter limit, cleanup tolerance, flag and arc tolerance: SurfaceGeometryD.OffsetCleaned takes exactly those.</summary>
    public static SurfaceGeometryD capy(SurfaceGeometryD surface, double distanceMM, Clipper2Lib.JoinType joinType, double miterLimit, double tolerance, bool flag, double arcTolerance) =>
        surface.OffsetCleaned(distanceMM, joinType, miterLimit, tolerance, flag, arcTolerance);
}

internal static class Holder2392
{
    /// <summary>Its callers drop an island "whose outer boundary vanishes" when it is true and only cut holes that are there: the surface is empty.</summary>
    public static bool cafm(SurfaceGeometryD surface) => surface.IsEmpty;
}

internal static class Holder3762
{
    /// <summary>Its caller passes the result (scaled) as the arc tolerance of an offset: the offset's ArcTolerance.</summary>
    public static double caqa(PolygonOffset offset) => offset.ArcTolerance;
}

internal static class Holder3772
{
    public static SurfaceGeometryD caqc(SurfaceGeometryD surface, SurfaceGeometryD other, Clipper2Lib.FillRule fillRule) => throw HiddenMember.Of("Holder3772.caqc");
}

internal static class Holder3782
{
    /// <summary>Its caller passes a surface, the cleanup tolerance it gives capy and a flag: SurfaceGeometryD.CleanGeometry takes exactly those.</summary>
    public static SurfaceGeometryD caqe(SurfaceGeometryD surface, double tolerance, bool flag) => surface.CleanGeometry(tolerance, flag);
}

internal static class Holder3792
{
    /// <summary>Its callers make the clipper they then fill and run from a precision: a new ClipperD of that precision.</summary>
    public static Clipper2Lib.ClipperD caqg(int precision) => new Clipper2Lib.ClipperD(precision);
}

internal static class Holder3802
{
    /// <summary>Its callers hand it the paths to merge and the "subject" paths of a clip: they are added as the subject.</summary>
    public static void caqi(Clipper2Lib.ClipperD clipper, Clipper2Lib.PathsD paths) => clipper.AddSubject(paths);
}

internal static class Holder3812
{
    /// <summary>Its caller runs the clipper with a clip type, fill rule and solution and throws when it fails: ClipperD.Execute.</summary>
    public static bool caqk(Clipper2Lib.ClipperD clipper, Clipper2Lib.ClipType clipType, Clipper2Lib.FillRule fillRule, Clipper2Lib.PathsD solution) => clipper.Execute(clipType, fillRule, solution);
}

internal static class Holder3822
{
    /// <summary>Its callers take a surface apart into the regions they loop over and return as islands: SurfaceGeometryD.SplitComponents.</summary>
    public static IReadOnlyList<SurfaceGeometryD> caqm(SurfaceGeometryD surface) => surface.SplitComponents();
}

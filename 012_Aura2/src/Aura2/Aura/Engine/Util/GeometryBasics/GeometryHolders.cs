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

// The island expansion's holders (ModelIslandExpansionD): their member names are scrambled and
// the callers do not show what each computes, so each is a labelled stand-in that throws.

internal static class Holder0682
{
    public static PolygonOffset bzsi(double miterLimit, double arcTolerance, double shortestEdgeLength) => throw HiddenMember.Of("Holder0682.bzsi");
}

internal static class Holder3522
{
    public static SurfaceGeometryD caoe(Clipper2Lib.PathsD paths) => throw HiddenMember.Of("Holder3522.caoe");
}

internal static class Holder3742
{
    public static double capw(PolygonOffset offset) => throw HiddenMember.Of("Holder3742.capw");
}

internal static class Holder3752
{
    public static SurfaceGeometryD capy(SurfaceGeometryD surface, double distanceMM, Clipper2Lib.JoinType joinType, double miterLimit, double tolerance, bool flag, double arcTolerance) => throw HiddenMember.Of("Holder3752.capy");
}

internal static class Holder2392
{
    public static bool cafm(SurfaceGeometryD surface) => throw HiddenMember.Of("Holder2392.cafm");
}

internal static class Holder3762
{
    public static double caqa(PolygonOffset offset) => throw HiddenMember.Of("Holder3762.caqa");
}

internal static class Holder3772
{
    public static SurfaceGeometryD caqc(SurfaceGeometryD surface, SurfaceGeometryD other, Clipper2Lib.FillRule fillRule) => throw HiddenMember.Of("Holder3772.caqc");
}

internal static class Holder3782
{
    public static SurfaceGeometryD caqe(SurfaceGeometryD surface, double tolerance, bool flag) => throw HiddenMember.Of("Holder3782.caqe");
}

internal static class Holder3792
{
    public static Clipper2Lib.ClipperD caqg(int precision) => throw HiddenMember.Of("Holder3792.caqg");
}

internal static class Holder3802
{
    public static void caqi(Clipper2Lib.ClipperD clipper, Clipper2Lib.PathsD paths) => throw HiddenMember.Of("Holder3802.caqi");
}

internal static class Holder3812
{
    public static bool caqk(Clipper2Lib.ClipperD clipper, Clipper2Lib.ClipType clipType, Clipper2Lib.FillRule fillRule, Clipper2Lib.PathsD solution) => throw HiddenMember.Of("Holder3812.caqk");
}

internal static class Holder3822
{
    public static IReadOnlyList<SurfaceGeometryD> caqm(SurfaceGeometryD surface) => throw HiddenMember.Of("Holder3822.caqm");
}

using System;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Clipper2Lib;

/// <summary>
/// A layer outline as Clipper paths: in millimetres as the surface holds them, and flattened to
/// whole microns (the engine's ScaledPoint unit).
/// </summary>
internal static class GeometryUtilsPostProcessor
{
    public static PathsD GetModelClipperPolygons(SurfaceGeometryD surface) => surface.GetPathsD();

    /// <summary>
    /// Each path in whole microns, rounded away from zero as SurfaceGeometryD.ToMicronIslands does.
    /// </summary>
    public static Paths64 MakeFlatClipperPath64(PathsD paths) =>
        new Paths64(paths.Select(path => new Path64(path.Select(p =>
            new Point64((long)Math.Round(p.x * 1000.0, MidpointRounding.AwayFromZero), (long)Math.Round(p.y * 1000.0, MidpointRounding.AwayFromZero))))));
}

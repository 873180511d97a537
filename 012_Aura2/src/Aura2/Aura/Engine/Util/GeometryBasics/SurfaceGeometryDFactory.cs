using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// The surface operations the surface-generation domain combines its inputs with.
    /// </summary>
    public static class SurfaceGeometryDFactory
    {
        public static SurfaceGeometryD Union(SurfaceGeometryD first, SurfaceGeometryD second) => first.Union(second);

        public static SurfaceGeometryD Intersection(SurfaceGeometryD first, SurfaceGeometryD second) => first.Intersect(second);

        /// <summary>
        /// The difference with the clip grown by the safety offset first, so no sliver of the
        /// clip's boundary is left on the result.
        /// </summary>
        public static SurfaceGeometryD Difference_ProperlyBounded(SurfaceGeometryD surface, SurfaceGeometryD clip) =>
            surface.DifferenceWithSafetyOffset(clip, SurfaceGeometryDDefaults.MiterLimit);

        /// <summary>
        /// The surface grown or shrunk with round joins.
        /// </summary>
        public static SurfaceGeometryD Offset_Round(SurfaceGeometryD surface, double distanceMM, double arcToleranceMM) =>
            surface.Offset(distanceMM, JoinType.Round, SurfaceGeometryDDefaults.MiterLimit, arcToleranceMM);

        /// <summary>
        /// The surface grown or shrunk with round joins, then cleaned by the cleanup distance.
        /// </summary>
        public static SurfaceGeometryD Offset_Round(SurfaceGeometryD surface, double distanceMM, double arcToleranceMM, double cleanupDistanceMM) =>
            surface.OffsetCleaned(distanceMM, JoinType.Round, SurfaceGeometryDDefaults.MiterLimit, cleanupDistanceMM, false, arcToleranceMM);
    }

    internal static class SurfaceGeometryDDefaults
    {
        /// <summary>Clipper's default miter limit.</summary>
        public const double MiterLimit = 2.0;
    }

    /// <summary>
    /// Whether a surface is plainly empty (null or without paths).
    /// </summary>
    public static class SurfaceChecks
    {
        public static bool IsNullOrEmpty(SurfaceGeometryD surface) => surface is null || surface.IsEmpty;

        public static bool HasPaths(SurfaceGeometryD surface) => !IsNullOrEmpty(surface);
    }
}

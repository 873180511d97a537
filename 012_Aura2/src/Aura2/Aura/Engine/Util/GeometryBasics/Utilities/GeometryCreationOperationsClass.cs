using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics.Utilities
{
    public static class GeometryCreationOperationsClass
    {
        /// <summary>
        /// A surface from paths in millimetres (copied).
        /// </summary>
        public static SurfaceGeometryD SurfaceGeometryFromMyGeometryPathsD(PathsD paths) =>
            SurfaceGeometryD.FromMillimetres(paths);
    }
}

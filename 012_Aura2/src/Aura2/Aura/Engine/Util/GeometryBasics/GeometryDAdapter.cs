namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    using Geometry = Clipper2Lib;

    /// <summary>
    /// Clipper2 double-precision path helpers for the wall-planning geometry.
    /// </summary>
    public static class GeometryDAdapter
    {
        /// <summary>A new path with no points.</summary>
        public static Geometry.PathD Empty() => new Geometry.PathD();
    }
}

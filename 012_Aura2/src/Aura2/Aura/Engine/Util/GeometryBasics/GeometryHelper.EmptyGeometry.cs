namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// Geometry shortcuts the micro layers call by this name.
    /// </summary>
    public static partial class GeometryHelper
    {
        /// <summary>The shared empty surface (SurfaceGeometryD.Empty).</summary>
        public static SurfaceGeometryD CreateEmptyGeometry() => SurfaceGeometryD.Empty;
    }
}

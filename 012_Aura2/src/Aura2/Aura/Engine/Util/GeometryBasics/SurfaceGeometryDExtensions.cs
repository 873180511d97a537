namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public static class SurfaceGeometryDExtensions
    {
        public static bool IsNullOrEmpty(this SurfaceGeometryD? surface) => surface is null || surface.IsEmpty;
    }
}

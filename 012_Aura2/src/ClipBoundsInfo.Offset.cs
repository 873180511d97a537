using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

// The offset steps ClipBoundsInfo names: a box's origin is its minimum corner, and a point moves
// by (dx, dy) in X and Y, Z unchanged.
internal static class OffsetCalculator
{
    internal static ScaledPoint GetOrigin(BoundingBox bounds) => new ScaledPoint(bounds.Min.X, bounds.Min.Y, bounds.Min.Z);

    internal static ScaledPoint Translate(ScaledPoint point, long dx, long dy) => new ScaledPoint(point.X + dx, point.Y + dy, point.Z);
}

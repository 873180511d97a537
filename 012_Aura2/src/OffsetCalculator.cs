using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

/// <summary>
/// Offsets ClipBoundsInfo applies to a support layer's bounds: the origin they are moved from
/// (the minimum corner) and the translation of a point.
/// </summary>
internal static class OffsetCalculator
{
    internal static ScaledPoint GetOrigin(BoundingBox bounds) => bounds.Min;

    internal static ScaledPoint Translate(ScaledPoint point, long dx, long dy) => new ScaledPoint(point.X + dx, point.Y + dy, point.Z);
}

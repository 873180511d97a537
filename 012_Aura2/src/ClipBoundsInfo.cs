/*
 * Pairs a clip index with an origin derived from the given bounds and a copy of those bounds
 * shifted by minus that origin.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

internal sealed class ClipBoundsInfo
{
    internal int Index { get; }

    internal ScaledPoint Origin { get; }

    internal BoundingBox Bounds { get; }

    internal ClipBoundsInfo(int index, BoundingBox bounds)
    {
        ArgumentNullException.ThrowIfNull(bounds, StringTable.GetFormatString(41251));

        Index = index;
        // The origin must be computed first, because both translated corners below depend on it.
        Origin = OffsetCalculator.GetOrigin(bounds);
        Bounds = new BoundingBox(
            OffsetCalculator.Translate(bounds.Min, -Origin.X, -Origin.Y),
            OffsetCalculator.Translate(bounds.Max, -Origin.X, -Origin.Y));
    }
}

using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// The support grid the grid pieces walk: the build area it covers, the spacing of its cells
    /// and the width of the cell outlines (both in the units TryComputeBounds and BuildCellOutline
    /// scale by 1000), the pattern angle, and the offset applied to contours before the grid
    /// bounds are taken.
    /// </summary>
    internal sealed class GridSettings
    {
        public GridSettings(BoundingBox buildBounds, long gridSpacing, long outlineWidth, double patternAngle)
        {
            BuildBounds = buildBounds;
            GridSpacing = gridSpacing;
            OutlineWidth = outlineWidth;
            PatternAngle = patternAngle;
        }

        public BoundingBox BuildBounds { get; }

        public long GridSpacing { get; }

        public long OutlineWidth { get; }

        public double PatternAngle { get; }

        public long ContourOffset { get; init; }
    }
}

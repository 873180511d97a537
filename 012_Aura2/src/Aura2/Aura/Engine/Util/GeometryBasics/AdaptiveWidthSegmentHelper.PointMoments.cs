using System;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics {
    public static partial class AdaptiveWidthSegmentHelper {
        /// <summary>
        /// Coordinates in the island's principal frame: along and across are the distances from the
        /// centre along the two unit axes ComputeMoments gives.
        /// </summary>
        internal sealed partial class PointMoments {
            public double ProjectAlong(ScaledPoint point) => (point.X - centerX) * alongX + (point.Y - centerY) * alongY;

            public double ProjectAcross(ScaledPoint point) => (point.X - centerX) * acrossX + (point.Y - centerY) * acrossY;

            /// <summary>The point at the given frame coordinates, back on the integer grid, at height z.</summary>
            public ScaledPoint Unproject(double along, double across, long z) => new ScaledPoint(
                (long)Math.Round(centerX + along * alongX + across * acrossX),
                (long)Math.Round(centerY + along * alongY + across * acrossY),
                z);
        }
    }
}

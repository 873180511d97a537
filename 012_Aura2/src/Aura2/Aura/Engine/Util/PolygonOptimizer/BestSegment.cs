/*
 * Groups a Segment, an integer index and a ScaledPoint as three settable properties, with no logic
 * of its own.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.PolygonOptimizer
{
    public sealed class BestSegment
    {
        public Segment Segment { get; set; }

        public int SegmentIndex { get; set; }

        public ScaledPoint BestPoint { get; set; }
    }
}

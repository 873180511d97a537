using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    public readonly partial struct Point2D
    {
        /// <summary>Distance to another point in microns, unrounded (GeometryUtils.DistanceToSegment's unit).</summary>
        public double DistanceTo(Point2D other) => System.Math.Sqrt(DistanceSquaredMicrons(other));
    }

    public static partial class GeometryUtils
    {
        /// <summary>
        /// True when the point lies within the tolerance of any of the rings (an ExPolygon's
        /// contour and holes).
        /// </summary>
        public static bool ContainsPointOnBoundary(Point2D point, List<List<ScaledPoint>> boundary, long toleranceMicrons)
        {
            return boundary != null && boundary.Any(ring => IsPointOnPolygonBoundary(point, ring, toleranceMicrons));
        }

        /// <summary>
        /// True when the circle lies wholly in the ExPolygon: its centre inside the contour and
        /// outside every hole, and no contour or hole edge nearer than the radius.
        /// </summary>
        public static bool IsCircleCompletelyInsidePolygon(Point2D center, double radiusMM, ExPolygon expolygon)
        {
            if (expolygon == null || expolygon.IsEmpty() || !IsPointInExPolygon(center, expolygon))
                return false;

            double radiusMicrons = radiusMM * Coordinates.MicronsPerMM;
            foreach (var ring in expolygon.ToPolygons())
            {
                if (ring == null || ring.Count < 2)
                    continue;
                for (int i = 0; i < ring.Count; i++)
                {
                    var start = new Point2D(ring[i]);
                    var end = new Point2D(ring[(i + 1) % ring.Count]);
                    if (DistanceToSegment(center, start, end) < radiusMicrons)
                        return false;
                }
            }
            return true;
        }
    }
}

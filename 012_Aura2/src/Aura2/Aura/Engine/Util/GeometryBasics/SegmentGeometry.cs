using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public static class SegmentGeometry
    {
        /// <summary>
        /// Length of the open polyline through the points, in the points' units.
        /// </summary>
        public static double CalculateLength(List<ScaledPoint> points)
        {
            double length = 0;
            for (int i = 1; i < points.Count; i++)
            {
                length += points[i - 1].Distance(points[i]);
            }
            return length;
        }
    }
}

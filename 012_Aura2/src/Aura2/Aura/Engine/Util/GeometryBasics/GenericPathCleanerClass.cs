using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// Loop cleaning in two steps: bottlenecks (points crowded closer than the tolerance) are
    /// merged, then spikes and near-straight points (points lying within the tolerance of the
    /// line through their neighbours) are removed, until nothing changes.
    /// </summary>
    public static class GenericPathCleanerClass
    {
        public static List<ScaledPoint> CleanLoop_TwoStep_BottleneckAndSpikeV5(List<ScaledPoint> points, double tolerance, bool closed)
        {
            if (points == null || points.Count < 3 || !(tolerance > 0))
            {
                return points?.ToList();
            }

            // Step one: points closer than the tolerance to the last kept point are dropped.
            var kept = new List<ScaledPoint> { points[0] };
            for (int i = 1; i < points.Count; i++)
            {
                if (Distance(kept[^1], points[i]) >= tolerance)
                {
                    kept.Add(points[i]);
                }
            }
            if (closed && kept.Count > 1 && Distance(kept[^1], kept[0]) < tolerance)
            {
                kept.RemoveAt(kept.Count - 1);
            }

            // Step two: a point whose distance to the chord between its neighbours is within the
            // tolerance adds nothing to the loop (a straight run or a spike folding back on itself).
            bool changed = true;
            while (changed && kept.Count > (closed ? 3 : 2))
            {
                changed = false;
                int first = closed ? 0 : 1;
                int last = closed ? kept.Count : kept.Count - 1;
                for (int i = first; i < last && kept.Count > (closed ? 3 : 2); i++)
                {
                    var previous = kept[(i - 1 + kept.Count) % kept.Count];
                    var current = kept[i % kept.Count];
                    var next = kept[(i + 1) % kept.Count];
                    if (DistanceToChord(current, previous, next) <= tolerance)
                    {
                        kept.RemoveAt(i % kept.Count);
                        changed = true;
                        i--;
                        last = closed ? kept.Count : kept.Count - 1;
                    }
                }
            }
            return kept;
        }

        private static double Distance(ScaledPoint a, ScaledPoint b)
        {
            double dx = (double)a.X - b.X;
            double dy = (double)a.Y - b.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Distance from the point to the segment between a and b (to a when they coincide).
        /// </summary>
        private static double DistanceToChord(ScaledPoint point, ScaledPoint a, ScaledPoint b)
        {
            double dx = (double)b.X - a.X;
            double dy = (double)b.Y - a.Y;
            double lengthSquared = dx * dx + dy * dy;
            if (lengthSquared == 0)
            {
                return Distance(point, a);
            }
            double t = Math.Clamp((((double)point.X - a.X) * dx + ((double)point.Y - a.Y) * dy) / lengthSquared, 0.0, 1.0);
            double px = a.X + t * dx - point.X;
            double py = a.Y + t * dy - point.Y;
            return Math.Sqrt(px * px + py * py);
        }
    }
}

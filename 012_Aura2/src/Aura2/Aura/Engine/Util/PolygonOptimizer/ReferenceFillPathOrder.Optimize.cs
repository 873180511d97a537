using Clipper2Lib;
using System.Collections.Generic;

namespace Aura2.Aura.Engine.Util.PolygonOptimizer
{
    public static partial class ReferenceFillPathOrder
    {
        /// <summary>
        /// The paths in travel order: from the start point, each next path is the unvisited one
        /// whose start (or, where it may be reversed, whose end) is nearest to where the previous
        /// one ended; the flag tells which paths to run from their end.
        /// </summary>
        private static List<(int Index, bool ShouldReverse)> Optimize(List<Point64> starts, List<Point64> ends, List<bool> canReverse, Point64 startPoint)
        {
            var order = new List<(int Index, bool ShouldReverse)>(starts.Count);
            var visited = new bool[starts.Count];
            var current = startPoint;
            for (int step = 0; step < starts.Count; step++)
            {
                int best = -1;
                bool bestReversed = false;
                double bestDistance = double.MaxValue;
                for (int i = 0; i < starts.Count; i++)
                {
                    if (visited[i])
                        continue;
                    double toStart = DistanceSquared(current, starts[i]);
                    if (toStart < bestDistance)
                    {
                        best = i;
                        bestReversed = false;
                        bestDistance = toStart;
                    }
                    double toEnd = DistanceSquared(current, ends[i]);
                    if (canReverse[i] && toEnd < bestDistance)
                    {
                        best = i;
                        bestReversed = true;
                        bestDistance = toEnd;
                    }
                }
                visited[best] = true;
                order.Add((best, bestReversed));
                current = bestReversed ? starts[best] : ends[best];
            }
            return order;
        }

        private static double DistanceSquared(Point64 a, Point64 b)
        {
            double dx = a.X - b.X;
            double dy = a.Y - b.Y;
            return dx * dx + dy * dy;
        }
    }

    /// <summary>
    /// Scaled points as Clipper integer points (the same micron grid).
    /// </summary>
    public static class EuclideanToClipperConverter
    {
        public static Point64 Convert(Aura2.Geometry.ScaledPoint point) => new Point64(point.X, point.Y);
    }
}

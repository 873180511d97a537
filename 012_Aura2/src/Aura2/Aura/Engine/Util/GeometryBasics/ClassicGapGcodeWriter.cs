using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public static class ClassicGapGcodeWriter
    {
        /// <summary>
        /// The gap paths in print order: from the start point, each next path is the one whose
        /// nearer end is closest to where the previous one ended, run from that end (reversed,
        /// each segment flipped, when its last point is the nearer). Empty paths are left out.
        /// </summary>
        public static List<List<ModelPathSegmentD>> OrderPaths(List<List<ModelPathSegmentD>> paths, ModelPathPointD startNear)
        {
            var remaining = (paths ?? new List<List<ModelPathSegmentD>>()).Where(p => p != null && p.Count > 0).ToList();
            var ordered = new List<List<ModelPathSegmentD>>(remaining.Count);
            var current = startNear;
            while (remaining.Count > 0)
            {
                int bestIndex = 0;
                bool bestReversed = false;
                double bestDistance = double.MaxValue;
                for (int i = 0; i < remaining.Count; i++)
                {
                    double toStart = current.SquaredDistanceTo(remaining[i][0].StartPoint);
                    double toEnd = current.SquaredDistanceTo(remaining[i][^1].EndPoint);
                    if (toStart < bestDistance)
                    {
                        bestDistance = toStart;
                        bestIndex = i;
                        bestReversed = false;
                    }
                    if (toEnd < bestDistance)
                    {
                        bestDistance = toEnd;
                        bestIndex = i;
                        bestReversed = true;
                    }
                }
                var path = remaining[bestIndex];
                remaining.RemoveAt(bestIndex);
                if (bestReversed)
                {
                    path = Enumerable.Reverse(path).Select(s => s.Flip()).ToList();
                }
                ordered.Add(path);
                current = path[^1].EndPoint;
            }
            return ordered;
        }
    }
}

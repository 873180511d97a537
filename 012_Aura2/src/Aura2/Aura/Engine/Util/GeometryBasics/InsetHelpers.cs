using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.TreeBuilder;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public static class InsetHelpers
    {
        /// <summary>
        /// True when the joined path is left out of the fibers: it has no loops, or none of its
        /// loops lies inside the boundary island's outer loop. With evaluateMinimumOnJoinedPath
        /// the test is on the path's loops together, otherwise every loop must lie inside.
        /// </summary>
        public static bool CheckSelectedPath(PolygonPath path, List<List<ScaledPoint>> boundaryIsland, bool evaluateMinimumOnJoinedPath)
        {
            if (path == null || path.Nodes.Count == 0)
            {
                return true;
            }
            var boundary = boundaryIsland?.FirstOrDefault();
            if (boundary == null || boundary.Count < 3)
            {
                return false;
            }
            var loops = path.Nodes.Select(n => n.InnerArea.Polygon)
                                  .Where(p => p != null && p.Count > 0)
                                  .Select(p => p.Select(s => s.Start).ToList())
                                  .ToList();
            if (!loops.Any())
            {
                return true;
            }
            return evaluateMinimumOnJoinedPath
                ? !loops.Any(l => l.InPath(boundary))
                : !loops.All(l => l.InPath(boundary));
        }
    }
}

using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.Aura.Engine.Util.TreeBuilder;

public static class PolygonTreesHelper
{
    /// <summary>
    /// True when every point of the loop lies inside the area's loop or on it.
    /// </summary>
    public static bool IsPolygonInArea(List<Segment> polygon, List<Segment> area)
    {
        if (polygon == null || polygon.Count == 0 || area == null || area.Count < 3)
        {
            return false;
        }
        return polygon.Select(s => s.Start).ToList().InPath(area.Select(s => s.Start).ToList());
    }
}

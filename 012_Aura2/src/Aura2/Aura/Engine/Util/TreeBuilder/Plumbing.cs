using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.TreeBuilder;

public static class Plumbing
{
    /// <summary>
    /// The joined path as one fiber (its loops bridged one to the next, reversed when asked), laid
    /// at the layer's height.
    /// </summary>
    public static PolygonFiber ConvertPolygonPath(PolygonPath path, long absoluteZUM, bool needReverse, PolygonOptimizer.PolygonOptimizer polygonOptimizer)
    {
        var fiber = path.JoinToPolygon(0, needReverse, polygonOptimizer);
        foreach (var segment in fiber.Polygon.Concat(fiber.Tail ?? Enumerable.Empty<Segment>()))
        {
            segment.Start = new ScaledPoint(segment.Start.X, segment.Start.Y, absoluteZUM);
            segment.End = new ScaledPoint(segment.End.X, segment.End.Y, absoluteZUM);
        }
        return fiber;
    }
}

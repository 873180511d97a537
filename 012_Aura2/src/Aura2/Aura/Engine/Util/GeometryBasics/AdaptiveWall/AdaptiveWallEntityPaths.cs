/*
 * Holds the engine's outer and inner path collections and reports whether either holds any
 * content. Each collection is a list of lanes, and each lane is a list of segment lists.
 */
using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

/// <summary>
/// Engine 统一填充路径集合：Outer / Inner 两大类。
/// </summary>
public sealed class AdaptiveWallEntityPaths
{
    private readonly List<List<List<Segment>>> outers = new List<List<List<Segment>>>();
    public List<List<List<Segment>>> Outers
    {
        get => outers;
        // The init accessor replaces the default empty list, and a null value here would make
        // HasPaths throw when it enumerates.
        init => outers = value;
    }

    private readonly List<List<List<Segment>>> inners = new List<List<List<Segment>>>();
    public List<List<List<Segment>>> Inners
    {
        get => inners;
        init => inners = value;
    }

    public bool HasPaths => HasAnyLane(Outers) || HasAnyLane(Inners);

    /// <summary>
    /// A lane counts as soon as it holds any inner list, even an empty one, so the check looks at
    /// lane entries and not at segments.
    /// </summary>
    private static bool HasAnyLane(List<List<List<Segment>>> lanes)
    {
        foreach (List<List<Segment>> lane in lanes)
        {
            if (lane.Count > 0)
            {
                return true;
            }
        }

        return false;
    }
}

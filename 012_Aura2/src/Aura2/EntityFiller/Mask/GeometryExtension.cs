using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.EntityFiller.Mask;

/// <summary>
/// Region operations the masks call by these names: each forwards to the island clipping of
/// PolygonHelper.
/// </summary>
public static class GeometryExtension
{
    public static List<List<List<ScaledPoint>>> IntersectLayerRegions(this List<List<List<ScaledPoint>>> regions,
        List<List<List<ScaledPoint>>> layerRegions)
    {
        return regions.IntersectPolyToSeparateIslandsSinglePass(layerRegions);
    }

    public static List<List<List<ScaledPoint>>> SubtractLayerRegions(List<List<List<ScaledPoint>>> regions,
        List<List<List<ScaledPoint>>> otherRegions)
    {
        return regions.DifferencePolyToSeparateIslandsSinglePass(otherRegions);
    }
}

/// <summary>
/// Deep copy of a region set, so the copy shares no list with its source.
/// </summary>
public static class Deep
{
    public static List<List<List<ScaledPoint>>> Clone(List<List<List<ScaledPoint>>> regions)
    {
        return regions.Clone();
    }
}

using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.EntityFiller.Mask;

/// <summary>
/// Region operations the masks call by these names: each forwards to the island clipping of
/// WallClipperD.
/// </summary>
public static class GeometryExtension
{
    public static List<List<List<ScaledPoint>>> IntersectLayerRegions(this List<List<List<ScaledPoint>>> regions,
        List<List<List<ScaledPoint>>> layerRegions)
    {
        return WallClipperD.IntersectLegacy(regions, layerRegions);
    }

    public static List<List<List<ScaledPoint>>> SubtractLayerRegions(List<List<List<ScaledPoint>>> regions,
        List<List<List<ScaledPoint>>> otherRegions)
    {
        return WallClipperD.DifferenceLegacy(regions, otherRegions);
    }
}

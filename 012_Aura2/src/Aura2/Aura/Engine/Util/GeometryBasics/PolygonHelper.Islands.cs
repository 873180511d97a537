using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

public static partial class PolygonHelper
{
    /// <summary>
    /// The part of the islands that the other islands also cover, as islands (non-zero fill).
    /// </summary>
    public static List<List<List<ScaledPoint>>> Intersection(this IReadOnlyList<List<List<ScaledPoint>>> islands, IReadOnlyList<List<List<ScaledPoint>>> others)
    {
        if (islands == null || others == null || islands.Count == 0 || others.Count == 0)
            return new List<List<List<ScaledPoint>>>();
        return BooleanIslands(ClipType.Intersection, ToPaths64(islands.SelectMany(i => i)), ToPaths64(others.SelectMany(i => i)), FillRule.NonZero);
    }

    /// <summary>
    /// The islands with the other islands cut away, as islands (non-zero fill).
    /// </summary>
    public static List<List<List<ScaledPoint>>> Subtracted(this IReadOnlyList<List<List<ScaledPoint>>> islands, IReadOnlyList<List<List<ScaledPoint>>> others)
    {
        if (islands == null || islands.Count == 0)
            return new List<List<List<ScaledPoint>>>();
        if (others == null || others.Count == 0)
            return BooleanIslands(ClipType.Union, ToPaths64(islands.SelectMany(i => i)), null, FillRule.NonZero);
        return BooleanIslands(ClipType.Difference, ToPaths64(islands.SelectMany(i => i)), ToPaths64(others.SelectMany(i => i)), FillRule.NonZero);
    }

    /// <summary>
    /// The loops grouped into islands, each outer loop with its holes (GetIslands under the name
    /// the surface code uses).
    /// </summary>
    public static List<List<List<ScaledPoint>>> ToPolygons(this List<List<ScaledPoint>> contours) => contours.GetIslands();
}

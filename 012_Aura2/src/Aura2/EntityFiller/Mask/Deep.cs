using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.EntityFiller.Mask;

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

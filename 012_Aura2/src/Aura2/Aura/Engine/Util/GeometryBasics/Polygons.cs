/*
 * A list of point lists with an emptiness test.
 */
using Aura2.Geometry;
using System.Collections.Generic;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

public class Polygons : List<List<ScaledPoint>>
{
    public Polygons()
    { }

    public Polygons(IEnumerable<List<ScaledPoint>> polygons) : base(polygons)
    { }

    public bool IsEmpty() => Count == 0;

    /// <summary>
    /// Hides List.Add, so calls through a base-typed reference skip it.
    /// </summary>
    public new void Add(List<ScaledPoint> polygon)
    {
        base.Add(polygon);
    }
}

/*
 * Exposes a wipe tower's print polygons, brim, clear polygon and change point for extruder
 * changes.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.Geometry;
using System.Collections.Generic;

namespace Aura2.LayersStruct.PrintLayer
{
    public interface IWipeTower
    {
        List<List<Segment>> PrintPolygons { get; }
        List<List<Segment>> Brim { get; }
        List<Segment> ClearPolygon { get; }
        ScaledPoint PointForChange { get; }
    }
}

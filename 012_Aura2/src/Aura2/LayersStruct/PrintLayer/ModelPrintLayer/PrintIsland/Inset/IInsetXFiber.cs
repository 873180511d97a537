/*
 * View of fiber inner walls as PolygonFiber items, with their occupied areas and Z and layer
 * position.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset
{
    public interface IInsetXFiber : IGenerateBlocks
    {
        List<PolygonFiber> Polygons { get; }
        /// <summary>
        /// AreaOccupied is settable, so callers can replace it after construction.
        /// </summary>
        List<List<List<ScaledPoint>>> AreaOccupied { get; set; }
        
        long AbsoluteZUM { get; }
        int LayerIndex { get; }
        /// <summary>
        /// Both methods return an IInsetXFiber.
        /// </summary>
        IInsetXFiber CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex);
        IInsetXFiber TakeInsetXFByArea(List<List<ScaledPoint>> area);
    }
}

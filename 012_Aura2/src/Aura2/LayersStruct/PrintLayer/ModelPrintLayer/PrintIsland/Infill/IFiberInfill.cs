/*
 * View of one fiber infill entity, held as PolygonFiber items rather than segment paths, with no
 * slot or speed members.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public interface IFiberInfill : IGenerateBlocks
    {
        List<PolygonFiber> Polygons { get; }
        long AbsoluteZUM { get; }
        int LayerIndex { get; }
        /// <summary>
        /// Both methods return the same interface type, so clones and area cuts stay fiber infill.
        /// </summary>
        IFiberInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex);
        IFiberInfill TakeFiberInfillByArea(List<List<ScaledPoint>> area);
    }
}

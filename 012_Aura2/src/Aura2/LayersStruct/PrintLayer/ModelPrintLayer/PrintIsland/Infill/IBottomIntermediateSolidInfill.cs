/*
 * Read-only view of one bottom-intermediate solid infill entity: its print speed, its
 * FilamentPerMM value, its segment paths, the ISEMPPPlastic slot it uses, and its Z and layer
 * position.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.SettingsDB.Settings.PrintSettings;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public interface IBottomIntermediateSolidInfill : IGenerateBlocks
    {
        int PrintSpeed { get; }
        double FilamentPerMM { get; }
        List<List<Segment>> SegmentPaths { get; }
        /// <summary>
        /// Returns an entity of the same interface type that carries the given AbsoluteZUM and
        /// layer index.
        /// </summary>
        IBottomIntermediateSolidInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex);
        ISEMPPPlastic SlotP { get; }
        /// <summary>
        /// Takes this entity by an area given as nested ScaledPoint lists and returns the result as
        /// the same interface type.
        /// </summary>
        IBottomIntermediateSolidInfill TakeBottomIntermediateSolidInfillByArea(List<List<ScaledPoint>> area);
        
        long AbsoluteZUM { get; }
        int LayerIndex { get; }
    }
}

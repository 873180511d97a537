/*
 * Read-only view of one top-intermediate solid infill entity: its print speed, its FilamentPerMM
 * value, its segment paths, its ISEMPPPlastic slot, and its Z and layer position.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.SettingsDB.Settings.PrintSettings;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public interface ITopIntermediateSolidInfill : IGenerateBlocks
    {
        int PrintSpeed { get; }
        double FilamentPerMM { get; }
        List<List<Segment>> SegmentPaths { get; }
        /// <summary>
        /// Returns an entity of the same interface type that carries the given AbsoluteZUM and
        /// layer index.
        /// </summary>
        ITopIntermediateSolidInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex);
        ISEMPPPlastic SlotP { get; }
        ITopIntermediateSolidInfill TakeTopIntermediateSolidInfillByArea(List<List<ScaledPoint>> area);
      
        long AbsoluteZUM { get; }
        int LayerIndex { get; }
    }
}

/*
 * Read-only view of one overhang infill entity: its speed, its FilamentPerMM value, its segment
 * paths, its ISEMPPPlastic slot, and its Z and layer position.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public interface IOverhangInfill : IGenerateBlocks
    {
        int PrintSpeed { get; }
        double FilamentPerMM { get; }
        List<List<Segment>> SegmentPaths { get; }
        /// <summary>
        /// The clone carries the given AbsoluteZUM and layer index. The area method returns the
        /// same interface type.
        /// </summary>
        IOverhangInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex);
        ISEMPPPlastic SlotP { get; }
        IOverhangInfill TakeOverhangInfillByArea(List<List<ScaledPoint>> area);
      
        long AbsoluteZUM { get; }
        int LayerIndex { get; }
    }
}

/*
 * Read-only view of one micro infill entity: its speed, its FilamentPerMM value, its segment
 * paths, its ISEMPPPlastic slot, and its Z and layer position.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public interface IMicroInfill : IGenerateBlocks
    {
        int PrintSpeed { get; }
        double FilamentPerMM { get; }
        List<List<Segment>> SegmentPaths { get; }
        /// <summary>
        /// AreaOccupied is a list of areas, each in the nested ScaledPoint form that the Take
        /// method accepts.
        /// </summary>
        List<List<List<ScaledPoint>>> AreaOccupied { get; }

        IMicroInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex);
        ISEMPPPlastic SlotP { get; }
        /// <summary>
        /// Takes this entity by an area and returns an IMicroInfill.
        /// </summary>
        IMicroInfill TakeMicroInfillByArea(List<List<ScaledPoint>> area);
      
        long AbsoluteZUM { get; }
        int LayerIndex { get; }
    }
}

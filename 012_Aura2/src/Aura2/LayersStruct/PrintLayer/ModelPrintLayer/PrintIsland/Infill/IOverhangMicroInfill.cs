/*
 * Read-only view of one overhang micro infill entity: its paths, occupied areas, slot, and Z and
 * layer position. It has no speed or FilamentPerMM members.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public interface IOverhangMicroInfill : IGenerateBlocks
    {
        List<List<Segment>> SegmentPaths { get; }
        List<List<List<ScaledPoint>>> AreaOccupied { get; }
        /// <summary>
        /// This interface offers area-based taking but, unlike IMicroInfill, no
        /// CloneWithAbsoluteZUM.
        /// </summary>
        IOverhangMicroInfill TakeOverhangMicroInfillByArea(List<List<ScaledPoint>> area);
        ISEMPPPlastic SlotP { get; }
      
        long AbsoluteZUM { get; }
        int LayerIndex { get; }
    }
}

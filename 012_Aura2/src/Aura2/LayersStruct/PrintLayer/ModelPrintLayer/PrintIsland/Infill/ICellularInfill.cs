/*
 * View of one cellular infill entity: its segment paths, its slot, and its Z and layer position.
 * It has no PrintSpeed or FilamentPerMM members.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public interface ICellularInfill : IGenerateBlocks
    {
    
        List<List<Segment>> SegmentPaths { get; }
        ICellularInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex);
        /// <summary>
        /// Named Slot here, where the other infill interfaces use SlotP.
        /// </summary>
        ISEMPPPlastic Slot { get; }
        ICellularInfill TakeCellularInfillByArea(List<List<ScaledPoint>> area);
      
        long AbsoluteZUM { get; }
        int LayerIndex { get; }
      /// <summary>
      /// LayerHeightUM is the only settable member, so it can change after the entity is built.
      /// </summary>
      long LayerHeightUM { get; set; }
    }
}

/*
 * Read-only view of one overhang solid infill entity: its segment paths, its ISEMPPPlastic slot,
 * and its Z and layer position.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public interface IOverhangSolidInfill : IGenerateBlocks
    {
       
        List<List<Segment>> SegmentPaths { get; }
        /// <summary>
        /// There is no CloneWithAbsoluteZUM here. A copy at another height can only come from an
        /// implementation.
        /// </summary>
        IOverhangSolidInfill TakeOverhangSolidInfillByArea(List<List<ScaledPoint>> area);
        ISEMPPPlastic SlotP { get; }
        
        long AbsoluteZUM { get; }
        int LayerIndex { get; }
    }
}

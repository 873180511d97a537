/*
 * Describes one island of a model layer as a holder of print entities: a settable layer index, the
 * island outline, and one settable list for each inset and infill kind from the Inset and Infill
 * namespaces. Callers fill or replace these lists through the setters. They then query the whole
 * island through IsEmpty and the two reinforcement checks.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland
{
    public interface IPrintIsland
    {
        int LayerIndex { get; set; }
        /// <summary>
        /// Both outline getters return nested ScaledPoint lists, one inner list per contour. This
        /// is the same shape that every Take...ByArea method on the entity interfaces accepts as
        /// its area.
        /// </summary>
        List<List<ScaledPoint>> GetOuter();
        List<List<ScaledPoint>> GetFullIsland();
        SurfaceGeometryD ModelFullIsland { get; }
        List<IInset0Plastic> Insets0Plastic { get; set; }
        List<IMicroInfill> MicroInfill { get; set; }
        List<IGapInfill> GapInfills { get; set; }
        List<IOverhangMicroInfill> OverhangMicroInfill { get; set; }
        List<IOverhangSolidInfill> OverhangSolidInfill { get; set; }
        List<IInsetXPlastic> InsetsXPlastic { get; set; }
        List<IInsetXFiber> InsetsXFiber { get; set; }
        List<ISolidInfill> SolidInfills { get; set; }
        List<ITopSolidInfill> TopSolidInfills { get; set; }
        List<ITopMostSolidInfill> TopMostSolidInfills { get; set; }
        List<ITopIntermediateSolidInfill> TopIntermediateSolidInfills { get; set; }
        List<IBottomSolidInfill> BottomSolidInfills { get; set; }
        List<IBottomMostSolidInfill> BottomMostSolidInfills { get; set; }
        List<IBottomIntermediateSolidInfill> BottomIntermediateSolidInfills { get; set; }
        List<IBridgeSolidInfill> BridgeSolidInfills { get; set; }
        List<IOverhangInfill> OverhangInfills { get; set; }
        List<ICellularInfill> CellularInfills { get; set; }
        /// <summary>
        /// Unlike its neighbours, this list holds the concrete ModelFillEntityD type rather than an
        /// interface.
        /// </summary>
        List<ModelFillEntityD> ModelFillEntities { get; set; }
        List<IFiberInfill> FiberInfill { get; set; }
        /// <summary>
        /// These three checks are the only queries this interface offers over the entity lists
        /// above.
        /// </summary>
        bool IsEmpty();
        bool HasReinforcedInsets();
        bool HasReinforcedInfills();
    }
}

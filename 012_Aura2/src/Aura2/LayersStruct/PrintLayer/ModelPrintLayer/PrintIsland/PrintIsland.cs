/*
 * Holds the geometry and toolpath categories for one island on one print layer. It keeps the raw
 * outline polygons, the full island polygons and a required model surface geometry, all fixed at
 * construction. Separately settable lists hold each kind of inset and infill. Every list starts
 * null until a caller assigns it, and no order of assignment is enforced. IsEmpty,
 * HasReinforcedInsets and HasReinforcedInfills read those lists to tell callers whether the island
 * carries any work, and whether it carries fiber work.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland
{
    [ExcludeFromCodeCoverage]
    public class PrintIsland : IPrintIsland
    {
        #region Fields

        /// <summary>
        /// Defaults to 0 until a caller assigns LayerIndex, because the constructor does not set
        /// it.
        /// </summary>
        private int _layerIndex;

        /// <summary>
        /// Original slice on that layer with no offsets
        /// </summary>
        private readonly List<List<ScaledPoint>> _outer;
        /// <summary>
        /// Stored exactly as passed in, like _outer, and returned as-is by GetFullIsland.
        /// </summary>
        private readonly List<List<ScaledPoint>> _fullIsland;

        /// <summary>
        /// None of the inset and infill lists below has an initializer, so each stays null until
        /// its setter runs. Code that reads them must allow for null.
        /// </summary>
        private List<IInset0Plastic> _insets0Plastic;
        private List<IInsetXPlastic> _insetsXPlastic;
        private List<IInsetXFiber> _insetsXFiber;
        private List<ISolidInfill> _solidInfills;
        private List<ITopSolidInfill> _topSolidInfills;
        private List<ITopMostSolidInfill> _topMostSolidInfills;
        private List<ITopIntermediateSolidInfill> _topIntermediateSolidInfills;
        private List<IBottomSolidInfill> _bottomSolidInfills;
        private List<IBottomMostSolidInfill> _bottomMostSolidInfills;
        private List<IBottomIntermediateSolidInfill> _bottomIntermediateSolidInfills;
        private List<IBridgeSolidInfill> _bridgeSolidInfills;
        private List<IOverhangInfill> _overhangInfills;
        private List<IFiberInfill> _fiberInfill;
        private List<IMicroInfill> _microInfill;
        private List<IGapInfill> _gapInfills;
        private List<IOverhangMicroInfill> _overhangMicroInfill;
        private List<IOverhangSolidInfill> _overhangSolidInfill;
        private List<ICellularInfill> _cellularInfills;
        private List<ModelFillEntityD> _modelFillEntities;

        /// <summary>
        /// The only constructor argument with a null check, so it is the one member callers can
        /// count on being present.
        /// </summary>
        private readonly SurfaceGeometryD _modelFullIsland;

        #endregion

        #region Getter/Setter

        public int LayerIndex { get => _layerIndex; set => _layerIndex = value; }
        public List<IInset0Plastic> Insets0Plastic { get => _insets0Plastic; set => _insets0Plastic = value; }
        public List<IInsetXPlastic> InsetsXPlastic { get => _insetsXPlastic; set => _insetsXPlastic = value; }
        public List<IInsetXFiber> InsetsXFiber { get => _insetsXFiber; set => _insetsXFiber = value; }
        public List<ISolidInfill> SolidInfills { get => _solidInfills; set => _solidInfills = value; }
        public List<ITopSolidInfill> TopSolidInfills { get => _topSolidInfills; set => _topSolidInfills = value; }
        public List<ITopMostSolidInfill> TopMostSolidInfills { get => _topMostSolidInfills; set => _topMostSolidInfills = value; }
        public List<ITopIntermediateSolidInfill> TopIntermediateSolidInfills { get => _topIntermediateSolidInfills; set => _topIntermediateSolidInfills = value; }
        public List<IBottomSolidInfill> BottomSolidInfills { get => _bottomSolidInfills; set => _bottomSolidInfills = value; }
        public List<IBottomMostSolidInfill> BottomMostSolidInfills { get => _bottomMostSolidInfills; set => _bottomMostSolidInfills = value; }
        public List<IBottomIntermediateSolidInfill> BottomIntermediateSolidInfills { get => _bottomIntermediateSolidInfills; set => _bottomIntermediateSolidInfills = value; }
        public List<IBridgeSolidInfill> BridgeSolidInfills { get => _bridgeSolidInfills; set => _bridgeSolidInfills = value; }
        public List<IOverhangInfill> OverhangInfills { get => _overhangInfills; set => _overhangInfills = value; }
        public List<IFiberInfill> FiberInfill { get => _fiberInfill; set => _fiberInfill = value; }
        public List<IMicroInfill> MicroInfill { get => _microInfill; set => _microInfill = value; }
        public List<IGapInfill> GapInfills { get => _gapInfills; set => _gapInfills = value; }
        public List<IOverhangMicroInfill> OverhangMicroInfill { get => _overhangMicroInfill; set => _overhangMicroInfill = value; }
        public List<IOverhangSolidInfill> OverhangSolidInfill { get => _overhangSolidInfill; set => _overhangSolidInfill = value; }
        public List<ICellularInfill> CellularInfills { get => _cellularInfills; set => _cellularInfills = value; }
        public List<ModelFillEntityD> ModelFillEntities { get => _modelFillEntities; set => _modelFillEntities = value; }
        public SurfaceGeometryD ModelFullIsland => _modelFullIsland;

        #endregion

        public PrintIsland(List<List<ScaledPoint>> outers, List<List<ScaledPoint>> fullIsland, SurfaceGeometryD modelFullIsland)
        {
            // Only the model surface is guarded here; a null outers or fullIsland is accepted and
            // stored as given.
            ArgumentNullException.ThrowIfNull(modelFullIsland);
            //Since print island is a mutable object, decided to not make this copy expisit
            _outer = outers;
            _fullIsland = fullIsland;
            _modelFullIsland = modelFullIsland;
        }

        #region Polygon Getters

        /// <summary>
        /// Returns the stored reference, so edits made through it change this island's own outline
        /// data.
        /// </summary>
        public List<List<ScaledPoint>> GetOuter() => _outer;
        public List<List<ScaledPoint>> GetFullIsland() => _fullIsland;

        #endregion

        /// <summary>
        /// Emptiness is judged by two different tests. Insets0Plastic counts only when it is null;
        /// a non-null but empty list still makes the island non-empty. Every other list listed here
        /// goes through TrueAny. OverhangInfills, OverhangMicroInfill and OverhangSolidInfill are
        /// not consulted, so entries in them alone leave the island reported as empty. Example: all
        /// lists null except OverhangInfills holding one item gives true.
        /// </summary>
        public bool IsEmpty()
        {
            return
                Insets0Plastic is null &&
                !InsetsXPlastic.TrueAny() &&
                !InsetsXFiber.TrueAny() &&
                !SolidInfills.TrueAny() &&
                !TopSolidInfills.TrueAny() &&
                !TopMostSolidInfills.TrueAny() &&
                !TopIntermediateSolidInfills.TrueAny() &&
                !BottomSolidInfills.TrueAny() &&
                !BottomMostSolidInfills.TrueAny() &&
                !BottomIntermediateSolidInfills.TrueAny() &&
                !BridgeSolidInfills.TrueAny() &&
                !MicroInfill.TrueAny() &&
                !GapInfills.TrueAny() &&
                !CellularInfills.TrueAny() &&
                !ModelFillEntities.TrueAny() &&
                !FiberInfill.TrueAny();
        }

        /// <summary>
        /// Reinforced insets are defined only by InsetsXFiber; plastic inset lists do not affect
        /// the answer.
        /// </summary>
        public bool HasReinforcedInsets()
        {
            return InsetsXFiber.TrueAny();
        }

        /// <summary>
        /// Reinforced infill is defined only by FiberInfill. CellularInfills, MicroInfill and the
        /// other infill lists play no part here, even though IsEmpty counts them.
        /// </summary>
        public bool HasReinforcedInfills()
        {
            return FiberInfill.TrueAny();
        }
    }
}

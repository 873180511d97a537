/*
 * Holds the state of one micro layer: cached areas, each a three-level nested list of scaled
 * points, per-kind lists of inset and infill entities, and flags for finished stages. Most areas
 * are exposed through properties with private setters, so only this class can replace them, while
 * readers get the live list references. FindExtrusionPath hands out the first stored path once a
 * bottom-layer counter reaches a given threshold. The two reserved-area setters follow a fixed
 * order: copy the input, store it, update a flag from whether the stored area has content, then
 * run a shell recalculation.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller;
using Aura2.EntityFiller.Mask;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.EntityFiller.MicroLayer
{
    public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
    {
        protected List<FullMask> _fullMasks;
        protected List<List<List<ScaledPoint>>> _areaMacroLayer;
        protected readonly List<List<List<ScaledPoint>>> _insetP0Gaps;
        protected readonly ILayerStructFactory _layerStructFactory;
        protected readonly UtilHelpers _helpers;
        protected readonly IEntityFillerHelperWrapper _entityFillerHelper;
        protected readonly IEntityFillerFactory _entityFillerFactory;
        protected const double CLASSIC_INSET_OVERLAP_TOLERANCE = 0.4;
        protected const double MIN_GAP_WIDTH_TO_SPACING = 0.12;
        protected const double MAX_GAP_WIDTH_TO_SPACING = 2.0;
        /// <summary>
        /// Nullable so that "no value stored yet" can be told apart from a stored zero.
        /// </summary>
        private int? inset0LayerHeightCache;
        private int? insetXLayerHeightUm;
        private int? fillLayerHeightCache;
        private bool isPassComplete;
        protected double _solidInfillAngle;
        protected double _microInfillAngle;
        protected double _cellularInfillAngle;
        private List<MarkerPartData> markerPartDataList;
        public List<ExtrusionPath> _extrusionPaths;
        private BoundingBox partBoundingBox;
        private string partNameValue;
        private readonly LayerEntity SourceLayerEntity;
        private List<List<List<ScaledPoint>>> areaAfterInsetP0Store;
        private bool insetP0Applied;
        private List<List<List<ScaledPoint>>> inset0ReferenceArea;
        private bool internalFillReady;
        private bool concreteFillReady;
        private TopBottomSurfaceWaveExpansion.Result waveExpansionResult;
        private bool isWaveComplete;
        private readonly ICellularInfillProducer cellularInfillProducer;
        private readonly IFiberInfillProducer fiberInfillProducer;
        private List<List<List<ScaledPoint>>> allAreaValue;
        private List<List<List<ScaledPoint>>> borderInset0;
        private List<List<List<ScaledPoint>>> inset0PlasticCoverage;
        private List<List<List<ScaledPoint>>> insetXPlasticCoverage;
        private List<List<List<ScaledPoint>>> jointInset0Area;
        private List<List<List<ScaledPoint>>> areaAfterJointInsetX;
        private List<List<List<ScaledPoint>>> jointFirstPhaseInsetXHandledArea;
        private bool hasJointFirstPhaseInsetXPlan;
        private List<List<List<ScaledPoint>>> areaBufferE;
        private List<List<List<ScaledPoint>>> areaBufferF;
        private List<List<List<ScaledPoint>>> areaBufferG;
        private SessionSet sessionSet;
        private List<InternalMask> internalMasks;
        private List<BlockSupportMask> blockSupportMasks;
        private List<EnforceSupportMask> enforceSupportMasks;
        private List<List<List<ScaledPoint>>> areaRes;
        private bool isRecalculationNeeded;
        private readonly int layerIndex;
        private readonly int macroLayerIndex;
        private readonly int absoluteZLevel;
        private int bottomSkinSourceMacroLayerIndex;
        private int bottomIntermediateSkinSourceMacroLayerIndex;
        private int currentIslandIndex;
        protected internal List<IInset0Plastic> _insets0Plastic;
        protected internal List<IInsetXPlastic> _insetsXPlastic;
        protected internal List<IInsetXFiber> _insetsXFiber;
        protected internal List<ISolidInfill> _solidInfills;
        protected internal List<ModelFillEntityD> _modelFillEntities;
        protected internal List<ITopSolidInfill> _topSolidInfills;
        protected internal List<ITopMostSolidInfill> _topMostSolidInfills;
        protected internal List<ITopIntermediateSolidInfill> _topIntermediateSolidInfills;
        protected internal List<IBottomSolidInfill> _bottomSolidInfills;
        protected internal List<IBottomMostSolidInfill> _bottomMostSolidInfills;
        protected internal List<IBottomIntermediateSolidInfill> _bottomIntermediateSolidInfills;
        protected internal List<IBridgeSolidInfill> _bridgeSolidInfills;
        protected internal List<IOverhangInfill> _overhangInfills;
        protected internal List<IFiberInfill> _fiberInfill;
        protected List<IMicroInfill> _microInfill;
        protected List<IGapInfill> _gapInfills;
        protected List<IOverhangMicroInfill> _overhangMicroInfill;
        protected List<IOverhangSolidInfill> _overhangSolidInfill;
        protected internal List<ICellularInfill> _cellularInfills;
        protected internal List<ICellularInfill> _cellularInfillsInFiber;
        private bool isInsetStageDone;
        private bool isFillStageDone;
        private SurfacePartitionD.Result surfacePartitionResult;
        private bool isTopSkinFilled;
        private bool isBottomSkinFilled;
        private bool hasCustomOuter;
        private bool hasCustomInner;
        private bool hasPendingFill;
        private bool hasTopSolidSkinReservedArea;
        private bool hasBridgeUnderTopIntermediateSkinReservedArea;
        private bool isBottomLocked;
        private bool isTopLocked;
        private bool isBottomMacroLayer;
        private bool isBottomMostMacroLayer;
        private RegionGroups extrusionContext;
        private bool isExtrusionReady;
        private bool isDisposed;
        internal const long MaxWaveIterations = 3000L;

        /// <summary>
        /// Read-only view of the angle field; callers outside the class cannot change it through
        /// this property.
        /// </summary>
        internal double CellularInfillAngle => _cellularInfillAngle;

        /// <summary>
        /// These pass-through properties assign references, so callers share the same list or
        /// dictionary instance instead of getting a copy.
        /// </summary>
        public List<MarkerPartData> MarkerPartDatas { get => markerPartDataList; set => markerPartDataList = value; }
        public Dictionary<int, BoundingBox> IslandToBoundingBoxMap { get => boundingBoxByIndex; set => boundingBoxByIndex = value; }
        public Dictionary<int, int> IslandToPartIndexMap { get => indexRemap; set => indexRemap = value; }

        public BoundingBox PartBoundingBox { get => partBoundingBox; set => partBoundingBox = value; }
        public int PartIndex { get => currentIndex; set => currentIndex = value; }

        public string PartName { get => partNameValue; set => partNameValue = value; }

        /// <summary>
        /// Returns null in two cases: the counter gate fails, or no paths are stored. Otherwise it
        /// returns only the first path and ignores any later ones.
        /// </summary>
        public ExtrusionPath FindExtrusionPath(int infillSBottomLayerCount)
        {
            // The comparison is strict. With a threshold of 3, a counter of 2 returns null and a
            // counter of 3 passes on to the path lookup.
            if (BottomLayerCounter.dgzo(this) < infillSBottomLayerCount)
                return null;

            // The null check comes before Any(), so an unset list yields null instead of throwing.
            if (_extrusionPaths != null &&
                _extrusionPaths.Any())
            {
                return _extrusionPaths
                    .FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Maps whether the macro-layer area has content to 1 or 0 and compares that with a
        /// provided constant. The property is true only when the constant equals the mapped value.
        /// </summary>
        private bool HasAreaMacroLayer => (_areaMacroLayer.TrueAny() ? 1 : 0) == ConstantProvider.GetConstant(3);

        public LayerEntity LayerEntity => SourceLayerEntity;
        /// <summary>
        /// The private setter lets only this class replace the area, but the getter returns the
        /// stored list itself, so in-place edits by a reader change the stored area.
        /// </summary>
        public List<List<List<ScaledPoint>>> AreaAfterInsetP0 { get => areaAfterInsetP0Store; private set => areaAfterInsetP0Store = value; }
        internal bool InsetP0Applied { get => insetP0Applied; private set => insetP0Applied = value; }
        public List<List<List<ScaledPoint>>> Inset0InteriorReferenceArea { get => inset0ReferenceArea; private set => inset0ReferenceArea = value; }
        /// <summary>
        /// These claim areas have no setter here, so the backing fields can be changed only from
        /// inside the class.
        /// </summary>
        internal List<List<List<ScaledPoint>>> ClaimAreaAlpha => cachedBoundaries;
        internal List<List<List<ScaledPoint>>> ClaimAreaBeta => cachedOutlines;
        private List<List<List<ScaledPoint>>> bfry;
        internal List<List<List<ScaledPoint>>> ClaimAreaGamma => bfry;
        internal List<List<List<ScaledPoint>>> ClaimAreaDelta => claimAreaDelta;
        protected List<List<List<ScaledPoint>>> AcceptedFiberPerimeterClaimArea => acceptedFiberClaim;
        public List<List<List<ScaledPoint>>> TopSolidSkinReservedArea { get => innerRegions; private set => innerRegions = value; }
        private List<List<List<ScaledPoint>>> bfse;
        public List<List<List<ScaledPoint>>> BridgeUnderTopIntermediateSkinReservedArea { get => bfse; private set => bfse = value; }
        public List<List<List<ScaledPoint>>> BottomSolidSkinReservedArea { get => bottomSolidSkinArea; private set => bottomSolidSkinArea = value; }
        public List<List<List<ScaledPoint>>> SolidSkinReservedArea { get => outerRegions; private set => outerRegions = value; }
        public List<List<List<ScaledPoint>>> RegularizedSolidShellArea { get => outerOutlines; private set => outerOutlines = value; }
        public List<List<List<ScaledPoint>>> FiberPerimeterExclusionArea { get => fiberExclusionArea; private set => fiberExclusionArea = value; }
        public List<List<List<ScaledPoint>>> PrePerimeterFillSurfaceDomainArea { get => prePerimeterDomainArea; private set => prePerimeterDomainArea = value; }
        internal bool InternalFillReady { get => internalFillReady; private set => internalFillReady = value; }
        public List<List<List<ScaledPoint>>> InternalFillSurfaceArea { get => internalFillArea; private set => internalFillArea = value; }
        internal bool ConcreteFillReady { get => concreteFillReady; private set => concreteFillReady = value; }
        public List<List<List<ScaledPoint>>> ConcreteFillSurfaceDomainArea { get => concreteFillDomainArea; private set => concreteFillDomainArea = value; }
        internal List<List<List<ScaledPoint>>> ConcreteDomainBuffer { get => bridgeOutlines; private set => bridgeOutlines = value; }
        internal TopBottomSurfaceWaveExpansion.Result WaveExpansionResult { get => waveExpansionResult; private set => waveExpansionResult = value; }
        /// <summary>
        /// Evaluated again on every read and never cached, so it reflects the layer's state at the
        /// moment of the call.
        /// </summary>
        internal bool HasUnresolvedSurface => ShellPredicate.dgzs(ShellQueryHelper.dgzq(this), null);
        public List<List<List<ScaledPoint>>> ConcreteSolidShellArea { get => concreteShellArea; private set => concreteShellArea = value; }
        public List<List<List<ScaledPoint>>> ConcreteInternalFillSurfaceArea { get => concreteInternalFillArea; private set => concreteInternalFillArea = value; }
        internal bool IsWaveComplete { get => isWaveComplete; private set => isWaveComplete = value; }

        /// <summary>
        /// Fill generation calls this as a precondition gate. It changes no state and throws
        /// InvalidOperationException when the validator rejects the layer.
        /// </summary>
        internal void EnsureLayerIsValid()
        {
            if (!LayerValidator.dgzu(this))
            {
                throw new InvalidOperationException(
                    "MicroLayerBase: PrePerimeterFillSurfaceDomainArea not prepared - SurfacePartitionD must run before fill generation.");
            }
        }

        /// <summary>
        /// The refresh call runs before the perimeter is read, so the value handed back reflects
        /// the refreshed state and not the state left by earlier calls.
        /// </summary>
        internal List<List<List<ScaledPoint>>> CopyPerimeterArea()
        {
            LayerRefresher.dgzw(this);
            return SingletonHolder5622.bznc(PerimeterReader.dgzy(this));
        }

        public void SetTopSolidSkinReservedArea(IEnumerable<List<List<ScaledPoint>>> area)
        {
            // A null input becomes an empty list. ToList on each outer entry builds new
            // middle-level lists, but the innermost point lists are still shared with the caller,
            // so editing a caller's point list later changes the stored area too.
            var reservedArea = area?.Select(x => x.ToList())?.ToList() ?? new List<List<List<ScaledPoint>>>();
            // Stores the copied area before the flag is derived, because the next line reads the
            // area back through the provider.
            TopSkinAssigner.dhaa(this, reservedArea);
            // The flag comes from what the provider returns after the assignment, run through
            // TrueAny. Passing null therefore stores an empty area, and the flag is set from that.
            TopSkinUpdater.dhae(this, TopSkinProvider.dhac(this).TrueAny());
            // Recalculation runs last, after both the area and its flag are updated, so it sees
            // the new reservation.
            ShellRecalculator.dhag(this);
        }

        public void SetBridgeUnderTopIntermediateSkinReservedArea(IEnumerable<List<List<ScaledPoint>>> area)
        {
            // Uses the same copying rules as the top-skin setter: null becomes an empty list,
            // middle-level lists are new, and innermost point lists are shared with the caller.
            var reservedArea = area
                ?.Select(x => x.ToList())
                ?.ToList()
                ?? new List<List<List<ScaledPoint>>>();
            BridgeSkinAssigner.dhai(this, reservedArea);
            // The flag is read back after the assignment on the line above, so it follows the
            // stored bridge area and not the raw input.
            BridgeSkinUpdater.dham(this, BridgeSkinProvider.dhak(this).TrueAny());
            // Runs the same shell recalculation as the top-skin setter, so either reservation
            // update leads to one recalculation.
            ShellRecalculator.dhag(this);
        }
    }
}

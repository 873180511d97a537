/*
 * Builds the ordered list of post-processing blocks for a print and keeps the machine state those
 * blocks depend on: per-extruder last extrusion amounts, fan percentages, the last point, the
 * current layer and Z. The constructor sets up the shared helpers (the curl segment grid, the
 * preheat contour set that shares it, and the path smoother). It also precomputes polygon
 * overhangs from the micro-layer contours and collects the active plastic and composite slots,
 * seeding the per-extruder dictionaries for each one. Callers then append blocks through AddBlock
 * or the extrusion methods, which update the state before emitting. Later they can commit a block
 * prefix or apply cooling slowdown over a block range, with most work delegated to static helpers
 * that take this builder or its state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Geometry;
using Aura2.LayersStruct.BlockFactory;
using Aura2.LayersStruct.PrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.PostProcessors;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.LayersStruct.PPBlocksCollection
{
    public sealed partial class PPBlocksCollectionBuilder : IPPBlocksCollectionBuilder, IModelPathBlockEmitterD, IModelPathPolygonEmitterD
    {
        private readonly IGetAllYouNeedFromBuilder _bldrToGetAll;

        private readonly PolygonOptimizer _polygonOptimizer;

        public PolygonOptimizer PolygonOptimizer { get { return _polygonOptimizer; } }
        /// <summary>
        /// Stays null until SetExtrusionPathProvider is called, because the constructor never
        /// assigns it.
        /// </summary>
        private IExtrusionPathProvider? extrusionPathProvider;

        public void SetExtrusionPathProvider(IExtrusionPathProvider provider) 
            => extrusionPathProvider = provider;

        /// <summary>
        /// Selects the object on the curl tracker, which is the same grid instance the preheat
        /// contour set was built with, so the selection also affects emission through pathEmitter.
        /// </summary>
        public void SetCurrentCurlObject(int objectId)
            => CurlObjectSelection.SetCurrentObject(curlTracker, objectId);

        /// <summary>
        /// Runs over the given layers against the shared curl tracker, passing the token and the
        /// optional per-layer callback through unchanged; the callback may be null.
        /// </summary>
        public void PrecomputeCurledPerimeters(IReadOnlyList<IPrintLayer> layers, CancellationToken cancellationToken = default, Action onLayerCompleted = null)
            => CurledPerimeterPrecomputation.Run(curlTracker, layers, cancellationToken, onLayerCompleted);

        /// <summary>
        /// Assigned in the constructor; SetPPHelper can replace it afterwards.
        /// </summary>
        private IPPBlocksBuilderHelperWrapper? helperWrapper;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public void SetPPHelper(IPPBlocksBuilderHelperWrapper helper) => helperWrapper = helper;

        /// <summary>
        /// The builder's output; GetBlocks returns this same list instance, so changes a caller
        /// makes to it are seen by the builder.
        /// </summary>
        private readonly List<PPBlock> blocks;

        private readonly bool hasReinforcedInfills;

        public bool HasReinforcedInfills => hasReinforcedInfills;
        private readonly bool hasReinforcedInsets;
        public bool HasReinforcedInsets => hasReinforcedInsets;
        
        private List<MarkerPartData> markerPartDatas;
        public List<MarkerPartData> MarkerPartDatas
        { 
            get => markerPartDatas;
            set => markerPartDatas = value;
        }

        private int currentMacroLayerIndex;
        public int CurrentMacroLayerIndex
        { 
            get => currentMacroLayerIndex;
            set => currentMacroLayerIndex = value;
        }
         
        private int currentLayer;
        public int CurrentLayer
        { 
            get => currentLayer; 
            set => currentLayer = value;
        }

        private long currentZum;
        public long CurrentZUM 
        {
            get => currentZum; 
            set => currentZum = value;
        }

        /// <summary>
        /// Last plastic extrusion delta per extruder type, seeded in the constructor;
        /// SetLastExtrudePlastic swaps in the caller's dictionary by reference rather than merging
        /// into it.
        /// </summary>
        private Dictionary<int, double>? extruderValues;

        public void SetLastExtrudePlastic(Dictionary<int, double> lastExtrudePlastic)
            => extruderValues = lastExtrudePlastic;

        /// <summary>
        /// Last fiber delta per extruder type; the constructor seeds entries only for composite
        /// extruders.
        /// </summary>
        private Dictionary<int, double>? lastExtrudeFiber;

        public void SetLastExtruderFiber(Dictionary<int, double> lastExtrudeFiber)
            => this.lastExtrudeFiber = lastExtrudeFiber;
        
        private Dictionary<int, int>? fanPercentByExtruder;
        
        public void SetLastFanSpeed(Dictionary<int, int> lastFanSpeed)
            => fanPercentByExtruder = lastFanSpeed;

        private ScaledPoint lastPoint;
        public ScaledPoint LastPoint
        {
            get => lastPoint; 
            // Private so that every change goes through the notification below; it fires on each
            // assignment, even when the value is unchanged.
            private set
            {
                lastPoint = value;
                LastPointNotification.Notify(this, value);
            }
        }

        /// <summary>
        /// Read from the builder state on every access, not cached here; the same holds for
        /// CurrentJerk.
        /// </summary>
        public int CurrentAcceleration => AccelerationAccess.GetCurrentAcceleration(BuilderStateAccess.GetState(this));

        public int CurrentJerk => JerkAccess.GetCurrentJerk(BuilderStateAccess.GetState(this));

        /// <summary>
        /// Slot used by the most recent AddExtrusionP or AddExtrusionPF call, whether plastic or
        /// composite.
        /// </summary>
        private ISEMPP? lastSlot;

        private readonly IBlockFactory blockFactory;

        private PrinterState printerState;
        public PrinterState PrinterState
        {
            get => printerState;
            set => printerState = value;
        }

        private readonly SessionSet sessionSet;

        private List<ISEMPPPlastic> plasticSlots;
        private List<ISEMPPComposite> compositeSlots;

        /// <summary>
        /// Replaces the slot list only; extruderValues and lastExtrudeFiber keep the entries seeded
        /// from the constructor's lists.
        /// </summary>
        public void SetAllSlotsP(List<ISEMPPPlastic> allSlotsP)
            => plasticSlots = allSlotsP;

        public void SetAllSlotsC(List<ISEMPPComposite> allSlotsC)
            => compositeSlots = allSlotsC;

        private readonly List<MicroLayerContours> _microLayerContours; 
        private readonly SegmentGridIndex curlTracker;
        private readonly PreheatContourSet pathEmitter;
        private readonly PathSmoother emitter;
        /// <summary>
        /// Length of the committed prefix of blocks; CommitBlockPrefix lets it only grow and never
        /// past blocks.Count.
        /// </summary>
        private int committedBlockCount;

        private ModelPathPointD currentPositionMm;
        private bool isAbsolute;
        private readonly Dictionary<int, ClipInputs> layerCaches;
        private bool _isHasCurledAnyPath;

        /// <summary>
        /// Offset geometry cached per pair of polygon index and Z height.
        /// </summary>
        private readonly Dictionary<(int polyIdx, double z), SurfaceGeometryD> offsetCache;
        /// <summary>
        /// Uses reference equality, so two generators are separate keys even if they compare equal
        /// by value.
        /// </summary>
        private readonly Dictionary<IGenerateBlocks, int> _macroLayerIndexByGenerator;
        private readonly Dictionary<int, SurfaceGeometryD> _perLayerPolyOverhang;  
           
        private PathSegmentIndex _pathSegmentIndex;
        private int? _currentEffectIndex;
        private int? _currentInstanceIndex;
        private bool _isFirstSegmentInEffect;
        private bool _isSetPrintColor;

        private List<ModelPathPointD> modelPathPoints;
        private ExtrusionSourceIdentity _currentExtrusionSourceIdentity;
        private int? _currentEntityId;
        private double accumulatedExtrusion;
        private bool _perimeterCurlOptimizeFromModelStartEnabled;

        /// <summary>
        /// Tolerance used when snapping perimeter curl mask geometry.
        /// </summary>
        private const double _perimeterCurlMaskSnapTolerance = 1e-6;

        public PPBlocksCollectionBuilder(
            IBlockFactory factory,
            IPPBlocksBuilderHelperWrapper helper,
            SessionSet sessionSet,
            List<MicroLayerContours> microLayerContours,
            bool hasReinforcedInsets,
            bool hasReinforcedInfills)
        {
            // The caches are created before this is handed to BuilderAccessFactory and
            // PolygonOverhangPrecomputation, so those calls find them initialised; curlTracker and
            // pathEmitter are still unset when the overhang precomputation runs.
            layerCaches = new Dictionary<int, ClipInputs>();
            offsetCache = new Dictionary<(int, double), SurfaceGeometryD>();
            _macroLayerIndexByGenerator = new Dictionary<IGenerateBlocks, int>(ReferenceEqualityComparer.Instance);
            _perLayerPolyOverhang = new Dictionary<int, SurfaceGeometryD>();
            _pathSegmentIndex = PathSegmentIndexFactory.Create(Holder3732.Get());
            modelPathPoints = new List<ModelPathPointD>();

            _bldrToGetAll = BuilderAccessFactory.Create(this);

            blockFactory = factory;
            helperWrapper = helper;
            this.sessionSet = sessionSet;
            _microLayerContours = microLayerContours;
            PolygonOverhangPrecomputation.PrecomputeAll(this, microLayerContours);
            curlTracker = SegmentGridIndexFactory.Create(sessionSet);
            // The preheat contour set receives the same curl tracker instance, so curl data
            // recorded through one is visible to the other.
            pathEmitter = PreheatContourSetFactory.Create(sessionSet, microLayerContours, curlTracker);
            emitter = PathSmootherFactory.Create();
            PrinterStateAssignment.Assign(this, PrinterStateFactory.Create(this.sessionSet));
            _polygonOptimizer = PolygonOptimizerProvider.GetInstance();
            this.hasReinforcedInfills = hasReinforcedInfills;
            this.hasReinforcedInsets = hasReinforcedInsets;

            if (this.sessionSet == null) throw new Exception("sessionSet is null");

            blocks = new List<PPBlock>();

            extruderValues = new Dictionary<int, double>();
            lastExtrudeFiber = new Dictionary<int, double>();
            fanPercentByExtruder = new Dictionary<int, int>();

            // Candidates are gathered in a fixed order; each selector is called once for the null
            // test and again for the value added.
            List<ISEMPPPlastic> plastics = new List<ISEMPPPlastic>();
            if (PrimaryPlasticOption.IsEnabled(SingletonHolder2975.GetSettings(this.sessionSet)))
            {
                if (CompositeSelectorC.CreatePlastic(this.sessionSet) != null) plastics.Add(CompositeSelectorC.CreatePlastic(this.sessionSet));
            }
            if (SecondaryPlasticOption.IsEnabled(SingletonHolder2975.GetSettings(this.sessionSet)))
            {
                if (CompositeSelectorD.SelectPlastic(this.sessionSet) != null) plastics.Add(CompositeSelectorD.SelectPlastic(this.sessionSet));
            }
            if (PlasticMaterialSelector.Select(this.sessionSet) != null)     plastics.Add(PlasticMaterialSelector.Select(this.sessionSet));
            if (SecondaryPlasticSelector.Select(this.sessionSet) != null)    plastics.Add(SecondaryPlasticSelector.Select(this.sessionSet));
            if (Holder2763.Get(this.sessionSet) != null)                     plastics.Add(Holder2763.Get(this.sessionSet));
            if (QuaternaryPlasticSelector.Select(this.sessionSet) != null)   plastics.Add(QuaternaryPlasticSelector.Select(this.sessionSet));
            if (SingletonHolder4417.IsEnabled(SingletonHolder2975.GetSettings(this.sessionSet))) plastics.Add(CompositeSelectorA.Select(this.sessionSet));
            // LINQ Distinct keeps the first item of each equal group, so when two selectors yield
            // slots the comparer treats as equal, the earlier selector in the list above wins.
            plasticSlots = plastics.Distinct(SEMPPPlastic.ExtruderComparer).ToList();

            // Composite slots are considered only when the composites option is on, and each one
            // is added only if its check reports active.
            List<ISEMPPComposite> composites = new List<ISEMPPComposite>();
            if (CompositesOption.IsEnabled(SingletonHolder2975.GetSettings(this.sessionSet)))        
            {
                if (PrimaryCompositeCheck.IsActive(this)) composites.Add(CompositeSelectorF.Select(this.sessionSet));
                if (SecondaryCompositeCheck.IsActive(this)) composites.Add(CompositeFactory.CreateComposite(this.sessionSet));
            }
            compositeSlots = composites.Distinct(CompositeComparerProvider.Get()).ToList();

            // Dictionary.Add throws on a repeated key, so this seeding relies on the deduplicated
            // plasticSlots having distinct extruder types.
            foreach (ISEMPPPlastic sempp in this.plasticSlots)
                extruderValues.Add(MaterialIdResolver.GetExtruderType(sempp), ConstantProvider.NumericConstants(7));

            // Composite extruders already seeded by a plastic slot keep that value. The others get
            // a negated volume: the composite volume total plus the session total when the
            // composite total exceeds the threshold constant, otherwise the constant itself.
            if (CompositesOption.IsEnabled(SingletonHolder2975.GetSettings(this.sessionSet))
                && (PrimaryCompositeCheck.IsActive(this) || SecondaryCompositeCheck.IsActive(this)))
            {
                foreach (ISEMPPComposite comp in this.compositeSlots)
                {
                    if (!extruderValues.ContainsKey(MaterialIdResolver.GetExtruderType(comp)))
                    {
                        double volume = CompositeVolumeAccess.GetVolume(CompositeMaterialResolver.Resolve(comp)).Total > ConstantProvider.NumericConstants(7)
                            ? CompositeVolumeAccess.GetVolume(CompositeMaterialResolver.Resolve(comp)).Total + SingletonHolder4548.Get(SessionMapper.Map(this.sessionSet)).Total
                            : ConstantProvider.NumericConstants(7);
                        extruderValues.Add(MaterialIdResolver.GetExtruderType(comp), -volume);
                    }
                    // Unlike the plastic dictionary, the fiber dictionary is filled for each
                    // composite without a key check, so this relies on compositeSlots having
                    // distinct extruder types.
                    lastExtrudeFiber.Add(MaterialIdResolver.GetExtruderType(comp), ConstantProvider.NumericConstants(54));
                }
            }
            // Runs last, once the state, slots and extruder dictionaries are in place.
            LastPointZEditor.Edit(this, ConstantProvider.GetConstant(3));
        }

        public List<PPBlock> GetBlocks()
        {
            return blocks;
        }

        /// <summary>
        /// Accepts any count from the current committed length up to blocks.Count, including the
        /// current value. For example, with 5 committed and 12 blocks, 5 to 12 are accepted, while
        /// 4 or 13 throw.
        /// </summary>
        public void CommitBlockPrefix(int count)
        {
            if (count < committedBlockCount || count > blocks.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(count));
            }

            committedBlockCount = count;
        }

        public void AddBlock(PPBlock block)
        {
            // An intercepted block skips all the steps below: no torch stop, no colour flag update
            // and no append.
            if (BlockInterception.Intercept(this, block)) return;

            // Travel moves and the other block types each take their torch decision from a
            // different constant.
            bool stopTorch = block is Travel || block is ModelTravelD
                ? ConstantProvider.GetConstant(0) != 0
                : ConstantProvider.GetConstant(3) != 0;
            if (stopTorch)
                TorchControl.StopTorch(this);

            if (PrintColorCheck.IsPrintColor(block))       _isSetPrintColor = ConstantProvider.GetConstant(3) != 0;

            // A null block still goes through the torch and colour checks above but is not
            // appended.
            if (block != null) blocks.Add(block);
        }

        /// <summary>
        /// List.Insert shifts later blocks, including committed ones when index is below
        /// committedBlockCount; the committed count itself is not adjusted. An index above
        /// blocks.Count throws.
        /// </summary>
        public void InsertComment(string text, int index)
        {
            Comment comment = CommentCreation.Create(blockFactory, text);
            blocks.Insert(index, comment);
        }

        /// <summary>
        /// Deltas at or below the threshold constant leave the state, the block emission and
        /// lastSlot untouched.
        /// </summary>
        public void AddExtrusionP(ISEMPPPlastic slotP, int speed, double extrusionDeltaPlastic)
        {
            if (extrusionDeltaPlastic <= ConstantProvider.NumericConstants(7))
                return;

            // Adds the delta to the plastic counter held in the per-extruder state, then builds
            // the extrusion block with the threshold constant as its fiber amount.
            PlasticExtrusionUpdater.Add(
                SingletonHolder0934.Get(SingletonHolder0854.Get(BuilderStateAccess.GetState(this), MaterialIdResolver.GetExtruderType(slotP))),
                extrusionDeltaPlastic);

            Extrude extr = ExtrusionCreation.Create(blockFactory, MaterialIdResolver.GetExtruderType(slotP), speed, extrusionDeltaPlastic, ConstantProvider.NumericConstants(7));
            PreExtrusionNotification.Notify(this, extr);
            // Stores the latest delta rather than a running total, and the indexer adds the key if
            // it is missing.
            extruderValues![MaterialIdResolver.GetExtruderType(slotP)] = extrusionDeltaPlastic;
            lastSlot = slotP;
        }

        /// <summary>
        /// Has no early return; both counters are updated and a block is built even for deltas at
        /// the threshold.
        /// </summary>
        public void AddExtrusionPF(ISEMPPComposite slotC, double extrusionDeltaPlastic, double extrusionDeltaFiber, int speed)
        {
            PlasticExtrusionUpdater.Add(
                SingletonHolder0934.Get(SingletonHolder0854.Get(BuilderStateAccess.GetState(this), MaterialIdResolver.GetExtruderType(slotC))),
                extrusionDeltaPlastic);
            FiberExtrusionUpdater.Add(
                SingletonHolder0934.Get(SingletonHolder0854.Get(BuilderStateAccess.GetState(this), MaterialIdResolver.GetExtruderType(slotC))),
                extrusionDeltaFiber);

            Extrude extr = ExtrusionCreation.Create(blockFactory, MaterialIdResolver.GetExtruderType(slotC), speed, extrusionDeltaPlastic, extrusionDeltaFiber);
            PreExtrusionNotification.Notify(this, extr);

            // A delta equal to the constant leaves the previously stored value in place, and the
            // same rule applies to fiber below.
            if (extrusionDeltaPlastic != ConstantProvider.NumericConstants(7))
                extruderValues![MaterialIdResolver.GetExtruderType(slotC)] = extrusionDeltaPlastic;

            if (extrusionDeltaFiber != ConstantProvider.NumericConstants(7))
                lastExtrudeFiber![MaterialIdResolver.GetExtruderType(slotC)] = extrusionDeltaFiber;

            lastSlot = slotC;
        }

        /// <summary>
        /// These internal static members pass their arguments unchanged to the helper classes and
        /// return their results.
        /// </summary>
        internal static List<Segment> OffsetSegments(
            IReadOnlyList<Segment> segments,
            double offset,
            double minimum = 0d)
            => SegmentOffsetting.OffsetSegments(segments, offset, minimum);

        internal static double ComputeSlowdownFactor(double current, double target, double minimum, double speed, double limit)
            => SlowdownFactorCalculation.Compute(current, target, minimum, speed, limit);

        internal static List<double> ComputePointDistances(IReadOnlyList<ScaledPoint> points)
            => PointDistanceCalculation.Compute(points);

        /// <summary>
        /// The enabled flag is passed through rather than checked here, so the helper decides what
        /// a disabled call does to blocks from layerStartBlockIndex onwards.
        /// </summary>
        public void ApplyLayerCoolingSlowdown(
            int layerStartBlockIndex,
            bool enabled,
            double targetLayerTimeSeconds,
            double minimumPrintSpeed)
        {
            LayerCoolingSlowdown.Apply(
                blocks,
                layerStartBlockIndex,
                enabled,
                targetLayerTimeSeconds,
                minimumPrintSpeed);
        }

        /// <summary>
        /// The settings object is filled before the gates run. The limit then applies only when the
        /// settings list check passes, the flow limit toggle is on, the island flag is clear, and
        /// the current entity type matches one of two constant ids.
        /// </summary>
        private void ApplyPlasticFlowLimit(List<ModelPathSegmentD> segments, int index, ISEMPPPlastic plastic, double amount)
        {
            PlasticExtrusionSettings settings = PlasticExtrusionSettingsCreation.Create();
            settings.Plastic = plastic;
            settings.Amount = amount;
            settings.Index = index;

            if (!ListEmptinessChecker.Check(SingletonHolder2975.GetSettings(sessionSet)))
                return;
            if (!PlasticFlowLimitToggle.IsEnabled(SingletonHolder2975.GetSettings(sessionSet)))
                return;
            if (IslandFlags.IsSet(SingletonHolder2975.GetSettings(sessionSet)))
                return;

            // The entity type is read from the builder state at call time, so it reflects whatever
            // entity is current when the segments are processed.
            EntityType entityType = (EntityType)SingletonHolder1134.GetEntityType(BuilderStateAccess.GetState(this));
            if ((int)entityType != ConstantProvider.GetConstant(0) && (int)entityType != ConstantProvider.GetConstant(12))
                return;

            // Only Index and the GetDistance method are passed on; Plastic and Amount reach the
            // limiter solely through that settings object.
            PlasticFlowLimiter.Apply(
                segments,
                settings.Index,
                PlasticFlowLimitToggle.IsEnabled(SingletonHolder2975.GetSettings(sessionSet)),
                FlowLimitValue.Get(SingletonHolder2975.GetSettings(sessionSet)),
                settings.GetDistance);
        }

        /// <summary>
        /// Emits through the shared preheat contour set, using the entity type current at call time
        /// and the builder context.
        /// </summary>
        private void AddPolygonSegments(List<Segment> segments, int index, ExtrusionPath extrusionPath, PolygonRoleType? roleType)
        {
            PolygonSegmentEmission.AddPolygonSegments(pathEmitter, segments, index, extrusionPath, roleType,
                (EntityType)SingletonHolder1134.GetEntityType(BuilderStateAccess.GetState(this)), BuilderContextAccess.Get(this));
        }

        internal static List<Segment> TrimSegmentsToContours(List<Segment> segments, int index, double distance, List<List<List<ScaledPoint>>> contours)
            => ContourTrimming.TrimSegmentsToContours(segments, index, distance, contours);

        internal static double ComputeContourDistance(ScaledPoint point, double distance, List<List<List<ScaledPoint>>> contours)
            => ContourDistanceCalculation.Compute(point, distance, contours);

        internal static double ComputeSpeedFactor(int speed, double factor)
            => SpeedFactorCalculation.Compute(speed, factor);

        internal static double ComputeRatio(double numerator, double denominator)
            => RatioCalculation.Compute(numerator, denominator);

        internal static SegmentOverhangLevel ClassifyOverhang(double value)
            => OverhangClassification.Classify(value);

        internal static int ComputeAdjustedSpeed(int speed, int baseSpeed, double factor, int minimumSpeed, int maximumSpeed,
            int first, int second, int third, int fourth, bool isBridge = false)
            => AdjustedSpeedCalculation.Compute(speed, baseSpeed, factor, minimumSpeed, maximumSpeed, first, second, third, fourth, isBridge);

        internal static List<int> FilterIndices(IReadOnlyList<int> indices, int limit)
            => IndexFiltering.Filter(indices, limit);

        /// <summary>
        /// Same emission path as AddPolygonSegments but for model path segments, with the entity
        /// type likewise read at call time.
        /// </summary>
        private void AddPathSegments(List<ModelPathSegmentD> segments, int index, ExtrusionPath extrusionPath, PolygonRoleType? roleType)
        {
            PathSegmentEmission.AddPathSegments(pathEmitter, segments, index, extrusionPath, roleType,
                (EntityType)SingletonHolder1134.GetEntityType(BuilderStateAccess.GetState(this)), BuilderContextAccess.Get(this));
        }
    }
}

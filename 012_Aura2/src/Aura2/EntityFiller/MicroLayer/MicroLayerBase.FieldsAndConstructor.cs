/*
 * Holds the working state of a partial abstract layer class, and its constructor, which wires that
 * state to the factories and helpers it is given. The fields are caches keyed by object identity,
 * session set or number, plus many nested ScaledPoint lists and surface values that start empty
 * and are filled or replaced elsewhere. The constructor stores the z level, the layer indices and
 * the source entity, then hands a fresh empty collection to each writer. Last, it builds a
 * cellular infill producer from per-layer settings and, only when a settings condition holds, a
 * fiber infill producer.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller.Mask;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.Slicer;
using Aura2.SettingsDB.Models;
using System;
using System.Collections.Generic;

namespace Aura2.EntityFiller.MicroLayer
{
    public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
    {
        /// <summary>
        /// Keys are matched by reference identity, not by overridden Equals or GetHashCode, so two
        /// distinct key objects that compare equal by value still get separate SessionSet entries.
        /// </summary>
        readonly Dictionary<object, SessionSet> sessionSetByObject = new( ReferenceEqualityComparer.Instance );

        /// <summary>
        /// Also keyed by reference, so two SessionSet instances with equal contents are cached
        /// apart and each holds its own CachedEntry.
        /// </summary>
        private readonly Dictionary<SessionSet, CachedEntry> ringMasksBySessionSet = new( ReferenceEqualityComparer.Instance );
        /// <summary>
        /// Uses the default long comparison, unlike the identity-keyed maps around it, so equal
        /// numeric keys share one entry of nested point lists.
        /// </summary>
        private readonly Dictionary<long, List<List<List<ScaledPoint>>>> gapSubMasksByRing = new();
        /// <summary>
        /// Identity-keyed as well, so a segment list stored under one key object is found again
        /// only by that same instance.
        /// </summary>
        private readonly Dictionary<object, List<List<Segment>>> segmentsByKey = new( ReferenceEqualityComparer.Instance );
        /// <summary>
        /// Not readonly, so this map and the one below can be swapped for new instances after
        /// construction, not only cleared or edited in place.
        /// </summary>
        private Dictionary<int, BoundingBox> boundingBoxByIndex = new();
        private Dictionary<int, int> indexRemap = new();

        /// <summary>
        /// Starts at -1 rather than 0.
        /// </summary>
        private int currentIndex = -1;
        /// <summary>
        /// Readonly list fields like this one keep the same instance for the object's lifetime and
        /// can only be changed in place; the non-readonly ones nearby can be replaced outright.
        /// </summary>
        private readonly List<List<List<ScaledPoint>>> cachedBoundaries = new();
        private readonly List<List<List<ScaledPoint>>> cachedOutlines = new();
        private List<List<List<ScaledPoint>>> fillResidue = new();

        private readonly List<List<List<ScaledPoint>>> _insetFillShells = new();
        private readonly List<List<List<ScaledPoint>>> claimAreaDelta = new();
        private List<List<List<ScaledPoint>>> boundaryPaths = new();
        private readonly List<List<List<ScaledPoint>>> acceptedFiberClaim = new();
        private List<List<List<ScaledPoint>>> infillPaths = new();
        private List<List<List<ScaledPoint>>> innerRegions = new();
        private List<List<List<ScaledPoint>>> innerOutlines = new();
        private List<List<List<ScaledPoint>>> bottomSolidSkinArea = new();
        private List<List<List<ScaledPoint>>> outerRegions = new();
        private List<List<List<ScaledPoint>>> outerOutlines = new();
        private List<List<List<ScaledPoint>>> fiberExclusionArea = new();
        private List<List<List<ScaledPoint>>> prePerimeterDomainArea = new();
        private List<List<List<ScaledPoint>>> internalFillArea = new();
        private List<List<List<ScaledPoint>>> concreteFillDomainArea = new();
        private List<List<List<ScaledPoint>>> bridgeOutlines = new();
        private List<List<List<ScaledPoint>>> concreteShellArea = new();
        private List<List<List<ScaledPoint>>> concreteInternalFillArea = new();

        /// <summary>
        /// Each surface field starts from the value Holder2342.Empty returns, so it is never null
        /// before its first assignment.
        /// </summary>
        private SurfaceGeometryD baseSurface = Holder2342.Empty();
        private readonly List<List<List<ScaledPoint>>> auxiliaryArea = new();
        private GeometryTriple fillState = Holder1553.Create();
        private SurfaceGeometryD _innerSurface = Holder2342.Empty();
        private SurfaceGeometryD _outerSurface = Holder2342.Empty();
        private SurfaceGeometryD _bridgeSurface = Holder2342.Empty();
        private SurfaceGeometryD _bottomSurface = Holder2342.Empty();
        private SurfaceGeometryD _topSurface = Holder2342.Empty();
        /// <summary>
        /// Both fields are set from factory calls at field initialization, so they hold values
        /// before the constructor body runs.
        /// </summary>
        private SurfaceGroup.SurfaceFrame surfaceFrame = InfillPatternKindFactory.Create();
        private SurfaceGroup surfaceGroup = InfillPatternSetFactory.Create();
        /// <summary>
        /// Set to empty arrays, so the loop lists can be enumerated before any assignment without a
        /// null check.
        /// </summary>
        private IReadOnlyList<SurfaceKey> _perimeterLoops = Array.Empty<SurfaceKey>();
        private IReadOnlyList<SurfaceKey> _insetLoops = Array.Empty<SurfaceKey>();
        private IReadOnlyList<SurfaceKey> _boundaryLoops = Array.Empty<SurfaceKey>();
        private SurfaceGeometryD solidInfillArea = Holder2342.Empty();
        private SurfaceGeometryD overhangSurface = Holder2342.Empty();
        private SurfaceGeometryD bridgeArea = Holder2342.Empty();
        private SurfaceGeometryD supportArea = Holder2342.Empty();
        private SurfaceGeometryD skinArea = Holder2342.Empty();
        private SurfaceGeometryD shellArea = Holder2342.Empty();
        private SurfaceGeometryD gapArea = Holder2342.Empty();
        private SurfaceGeometryD gapFillArea = Holder2342.Empty();
        private SurfaceGeometryD floorSurface = Holder2342.Empty();
        private SurfaceGeometryD wallSurface = Holder2342.Empty();
        private SurfaceGeometryD roofSurface = Holder2342.Empty();
        private SurfaceGeometryD bridgingArea = Holder2342.Empty();
        private SurfaceGeometryD topSurfaceArea = Holder2342.Empty();
        private SurfaceGeometryD ceilingSurface = Holder2342.Empty();
        private SurfaceGeometryD residualSurface = Holder2342.Empty();

        private List<List<List<ScaledPoint>>> fillPolygons = new();
        private List<List<List<ScaledPoint>>> supportPolygons = new();
        private List<List<List<ScaledPoint>>> bridgePolygons = new();
        private List<List<List<ScaledPoint>>> bridgeUnderTopIntermediateSkinInfillArea = new();
        /// <summary>
        /// Readonly, so the list of ScaledPathSet values is built up in place and never swapped for
        /// another instance.
        /// </summary>
        private readonly List<ScaledPathSet> extrusionSegments = new();
        private List<List<List<ScaledPoint>>> bottomSkinInfillArea = new();
        private List<List<List<ScaledPoint>>> bottomMostSkinInfillArea = new();
        private List<List<List<ScaledPoint>>> bottomIntermediateSkinInfillArea = new();
        private List<List<List<ScaledPoint>>> innerPolygons = new();
        private List<List<List<ScaledPoint>>> outerPolygons = new();
        private List<List<List<ScaledPoint>>> perimeterPolygons = new();
        private List<List<List<ScaledPoint>>> fiberSolidAreaOwnedByMicroMacro = new();
        private List<List<List<ScaledPoint>>> floorPolygons = new();
        private List<List<List<ScaledPoint>>> totalSolidArea = new();
        private List<List<List<ScaledPoint>>> belowFiberSolidArea = new();
        private List<List<List<ScaledPoint>>> bottomSurfaceAreas = new();
        private List<List<List<ScaledPoint>>> cachedArea = new();
        private List<List<List<ScaledPoint>>> bridgeRegions = new();
        private List<List<List<ScaledPoint>>> accumulatedArea = new();
        private List<List<List<ScaledPoint>>> supportPaths = new();
        /// <summary>
        /// The three SkinEntry lists start empty and, not being readonly, may later be replaced
        /// with other list instances.
        /// </summary>
        private List<SkinEntry> bottomSkinList = new();
        private List<SkinEntry> topMostSkinList = new();
        private List<SkinEntry> bottomSkinEntries = new();

        /// <summary>
        /// Runs after the field initializers above, so every cache and surface field already holds
        /// its starting value when this body begins.
        /// </summary>
        protected MicroLayerBase( int absoluteZUM, int layerIndex, int macroLayerIndex, LayerEntity layerEntity,
         ILayerStructFactory geometryFact, SessionSet sessionSet, UtilHelpers helpers,
         IEntityFillerHelperWrapper entityFillerHelper, IEntityFillerFactory eff )
        {
            absoluteZLevel = absoluteZUM;
            this.layerIndex = layerIndex;
            SourceLayerEntity = layerEntity;
            this.macroLayerIndex = macroLayerIndex;
            // Each writer gets its own newly made empty list, so no two writers share a list
            // instance and a change through one writer's list does not show up in another's.
            LayerBoundaryWriter.Set( this, new List<List<List<ScaledPoint>>>() );
            InnerOutlineWriter.Set( this, new List<List<List<ScaledPoint>>>() );
            // Assigned directly, without a writer, and given its own empty list.
            _insetP0Gaps = new List<List<List<ScaledPoint>>>();
            _layerStructFactory = geometryFact;
            LayerSessionWriter.Set( this, sessionSet );
            _helpers = helpers;
            _entityFillerHelper = entityFillerHelper;
            _entityFillerFactory = eff;
            InternalMaskWriter.Set( this, new List<InternalMask>() );
            BlockSupportMaskWriter.Set( this, new List<BlockSupportMask>() );
            EnforceSupportWriter.Set( this, new List<EnforceSupportMask>() );
            // The list in _fullMasks and the list passed to FullMaskWriter below are separate
            // instances.
            _fullMasks = new List<FullMask>();
            FullMaskWriter.Set( this, new List<List<List<ScaledPoint>>>() );
            InsetWriter.Set( this, new List<List<List<ScaledPoint>>>() );
            InsetOutlineWriter.Set( this, new List<List<List<ScaledPoint>>>() );
            SupportWriter.Set( this, new List<List<List<ScaledPoint>>>() );
            SupportOutlineWriter.Set( this, new List<List<List<ScaledPoint>>>() );
            InfillBoundaryWriter.Set( this, new List<List<List<ScaledPoint>>>() );
            InfillOutlineWriter.Set( this, new List<List<List<ScaledPoint>>>() );
            BridgeWriter.Set( this, new List<List<List<ScaledPoint>>>() );
            GapWriter.Set( this, new List<List<List<ScaledPoint>>>() );
            OuterBoundaryWriter.Set( this, new List<List<List<ScaledPoint>>>() );

            // Placed after _entityFillerFactory and _helpers are assigned, since both are read in
            // the arguments here. Each settings-based argument fetches the layer context and its
            // settings again through LayerContextProvider and SingletonHolder2975, then passes
            // them to its own Holder or SurfaceBuilder call.
            cellularInfillProducer = CellularInfillFactory.Create( _entityFillerFactory,
                GeometryHelpers.Get( _helpers ),
                Holder0353.Get( SingletonHolder2975.GetSettings( LayerContextProvider.GetContext( this ) ) ),
                SurfaceBuilderA.Build( SingletonHolder2975.GetSettings( LayerContextProvider.GetContext( this ) ) ),
                SurfaceBuilderB.Build( SingletonHolder2975.GetSettings( LayerContextProvider.GetContext( this ) ) ),
                SurfaceBuilderC.Build( SingletonHolder2975.GetSettings( LayerContextProvider.GetContext( this ) ) ),
                SurfaceBuilderD.Build( SingletonHolder2975.GetSettings( LayerContextProvider.GetContext( this ) ) ),
                SurfaceBuilderE.Build( SingletonHolder2975.GetSettings( LayerContextProvider.GetContext( this ) ) ),
                SurfaceBuilderF.Build( SingletonHolder2975.GetSettings( LayerContextProvider.GetContext( this ) ) ),
                SurfaceBuilderG.Build( SingletonHolder2975.GetSettings( LayerContextProvider.GetContext( this ) ) ),
                Holder0703.Get( SingletonHolder2975.GetSettings( LayerContextProvider.GetContext( this ) ) ),
                Holder0713.Get( SingletonHolder2975.GetSettings( LayerContextProvider.GetContext( this ) ) ),
                Holder0723.Get( SingletonHolder2975.GetSettings( LayerContextProvider.GetContext( this ) ) ) );

            // When ConditionProvider.IsEnabled returns false for these settings, this constructor
            // never assigns fiberInfillProducer, and it keeps the value it had before the body
            // ran.
            if( ConditionProvider.IsEnabled( SingletonHolder2975.GetSettings( LayerContextProvider.GetContext( this ) ) ) )
            {
                fiberInfillProducer = FiberInfillFactory.Create( _entityFillerFactory, LayerContextProvider.GetContext( this ),
                    _entityFillerFactory, _layerStructFactory, helpers, FiberContextProvider.Get( this ), Holder2493.Get( this ) );
            }
        }
    }
}

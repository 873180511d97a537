/*
 * Generates infill and the supporting fill geometry for one micro layer. FillInfill walks the
 * combined generation regions and then each internal mask, passing each area to a fiber, cellular
 * or instance infill builder when the support-internal setting and the entity flags match.
 * BuildInfillDomain and BuildInsetInfill both start from the layer's skin, solid, sparse, support,
 * bridge and role areas, which CreateGenerationInputs gathers, and from a context that
 * CreateGenerationContext builds. The Apply methods store bridge, anchor and top surfaces and set
 * flags. BuildAndApplyPaths fills a surface frame from the layer's stored regions, builds the path
 * collection for the surface group and then writes the surfaces and loops it finds back to this
 * layer.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller.Mask;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.Slicer;
using Clipper2Lib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Aura2.EntityFiller.MicroLayer;

public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
{
    /// <summary>
    /// Runs in two passes: first over the combined layer-and-mask regions, then over each mask on
    /// its own. Cancellation is checked once per region or mask, so a cancel takes effect between
    /// builder calls.
    /// </summary>
    private void FillInfill(int threadId, int layerBottomZ, BoundingBox sliceLayerBoundingBox, CancellationToken ct)
    {
        // Support-role geometry and the brim geometry of this layer's surface group are the two
        // candidate regions. The support-internal setting picks between them, from the layer's
        // config in the first pass and from each mask's config in the second.
        var filteredSupportGeometry = SurfaceRoleSelector.SelectByRole(LayerRoleSource.GetGeometryGroups(LayerRegionSource.GetSurfaceGroup(this)), FillSurfaceRole.Support_Material);
        var filteredBrimGeometry = RegionGeometrySource.GetGeometry(LayerRegionSource.GetSurfaceGroup(this));
        var internalMasks = EntityEnumerable.GetInternalMasks(this);
        // Each mask's Area is read once and cached beside its mask, so the union below and the
        // per-mask loop work from the same geometry.
        List<(InternalMask mask, SurfaceGeometryD geometry)> descendantAreaCache = internalMasks.Select(mask2 => (mask2, mask2.Area)).ToList();
        SurfaceGeometryD filteredInternalMaskGeometry = Holder4262.UnionGeometry(descendantAreaCache.Select(r => r.geometry));

        // For the layer, support geometry is used when its settings limit by support internal, and
        // brim geometry is used otherwise.
        SurfaceGeometryD filteredSupportInternalReservedGeometry = ConditionProvider.LimitBySupportInternal(SingletonHolder2975.GetSettings(LayerContextProvider.GetConfig(this)))
            ? filteredSupportGeometry
            : filteredBrimGeometry;

        // The chosen region is combined with the union of all mask areas, and EnumerateRegions
        // then splits the result into regions.
        SurfaceGeometryD generationRegionGeometry = Holder3132.Combine(filteredSupportInternalReservedGeometry, filteredInternalMaskGeometry);

        foreach (var (boundingBox, geometry) in EnumerateRegions(generationRegionGeometry))
        {
            ct.ThrowIfCancellationRequested();
            // The bounding box falls back in order: first the region's own box, then this layer's
            // box, then the slice layer box passed in.
            var pathBoundingBox = boundingBox ?? BoundingBoxSource.GetBoundingBox(this) ?? sliceLayerBoundingBox;
            // Fiber infill needs support-internal on and the Instance_Infill flag. Cellular infill
            // below needs support-internal off and Cellular_Infill. The two cases exclude each
            // other, and a region that meets neither produces nothing.
            if (ConditionProvider.LimitBySupportInternal(SingletonHolder2975.GetSettings(LayerContextProvider.GetConfig(this)))
                && LayerEntityAccessor.GetLayerEntity(this).HasFlag(LayerEntity.Instance_Infill))
            {
                FiberInfillBuilder.Build(this, GeometryKeyBuilder.ToPaths(geometry), pathBoundingBox, threadId,
                    LayerContextProvider.GetConfig(this), ExtruderSource.GetExtruder(this), true, ct, geometry);
                continue;
            }

            if (!ConditionProvider.LimitBySupportInternal(SingletonHolder2975.GetSettings(LayerContextProvider.GetConfig(this)))
                && LayerEntityAccessor.GetLayerEntity(this).HasFlag(LayerEntity.Cellular_Infill))
            {
                CellularInfillBuilder.Build(this, GeometryKeyBuilder.ToPaths(geometry), pathBoundingBox, LayerContextProvider.GetConfig(this),
                    LayerEntityAccessor.GetLayerEntity(this), PatternDomainSource.GetPatternDomain(this), _cellularInfillAngle, layerBottomZ, true, geometry, default);
            }
        }

        // Each mask is filled again inside its own area, and its region choice comes from the
        // mask's own config rather than the layer's.
        foreach (var (mask, geometry) in descendantAreaCache)
        {
            ct.ThrowIfCancellationRequested();
            var useSupportRegion = ConditionProvider.LimitBySupportInternal(SingletonHolder2975.GetSettings(Holder4833.GetConfig(mask)));
            var geometrySelected = useSupportRegion
                ? filteredSupportGeometry
                : filteredBrimGeometry;
            // If the mask area does not overlap the selected region, the intersection is empty and
            // the mask is skipped before any builder is called.
            var generatorInput = geometrySelected.Intersection(geometry);
            if (generatorInput.IsEmpty)
            {
                continue;
            }

            var generatorInputPaths = GeometryKeyBuilder.ToPaths(generatorInput);
            // This layer's bounding box is preferred, and a box is computed from the clipped paths
            // only when that box is null.
            var generatorInputBoundingBox = BoundingBoxSource.GetBoundingBox(this) ?? BoundsCalculator2.BoundingBoxForPolyPath(generatorInputPaths);

            // Instance infill receives the mask itself and the clipped geometry, not the paths.
            if (useSupportRegion && EntityPropertyReader.GetLayerEntity(mask).HasFlag(LayerEntity.Instance_Infill))
            {
                InstanceInfillBuilder.Build(this, mask, generatorInputBoundingBox, threadId, layerBottomZ, ct, generatorInput);
                continue;
            }

            if (!useSupportRegion && EntityPropertyReader.GetLayerEntity(mask).HasFlag(LayerEntity.Cellular_Infill))
            {
                CellularInfillBuilder.Build(this, generatorInputPaths, generatorInputBoundingBox, Holder4833.GetConfig(mask),
                    EntityPropertyReader.GetLayerEntity(mask), Holder4823.GetPatternDomain(mask), MaskAngleReader.GetInfillAngle(mask), layerBottomZ, true, generatorInput, default);
            }
        }
    }

    internal SurfaceGeometryD? InnerSurface
    {
        get => _innerSurface;
        set => _innerSurface = value;
    }

    internal SurfaceGeometryD? OuterSurface
    {
        get => _outerSurface;
        set => _outerSurface = value;
    }

    /// <summary>
    /// Returns empty geometry for empty input or a non-positive width. Otherwise the zero-wall
    /// calculator gets the generation inputs, the context, the density divided by a constant, and a
    /// second value. That value is a fixed constant when unrestrictedFill is set and otherwise
    /// scales with the extrusion width.
    /// </summary>
    internal SurfaceGeometryD BuildInfillDomain(SurfaceGeometryD geometry,
    long extrusionWidthScaled, long fillDensityAsWholeNumber, FillSurfaceRole? surfaceRole, bool unrestrictedFill)
    {
        if (geometry.IsEmpty || extrusionWidthScaled <= 0) { return Aura2.Aura.Engine.Util.GeometryBasics.GeometryHelper.CreateEmptyGeometry(); }
        var inputs = CreateGenerationInputs(geometry, surfaceRole);
        var generationContext = CreateGenerationContext(surfaceRole);
        return ZeroWallInfillCalculator.GetAdjustedGeometryFillPolyTree(inputs, generationContext,
            fillDensityAsWholeNumber / ConstantProvider.NumericConstants(9),
            unrestrictedFill ? ConstantProvider.NumericConstants(7) : extrusionWidthScaled / ConstantProvider.NumericConstants(56),
            ClipSettingsSource.GetDefault(), ConstantProvider.NumericConstants(81));
    }

    /// <summary>
    /// Any empty input or a non-positive width yields empty geometry. Otherwise the geometry is
    /// inset by a spacing taken from the width and this layer's offset, then clipped to a domain
    /// built from unprojectedSupports.
    /// </summary>
    internal SurfaceGeometryD BuildInsetInfill(SurfaceGeometryD geometry, SurfaceGeometryD unprojectedSupports, long unprojectedUnsupportedExtWidthScaled, FillSurfaceRole? surfaceRole)
    {
        if (geometry.IsEmpty || unprojectedSupports.IsEmpty || unprojectedUnsupportedExtWidthScaled <= 0)
        {
            return Aura2.Aura.Engine.Util.GeometryBasics.GeometryHelper.CreateEmptyGeometry();
        }

        double insetSpacing = SpacingCalculator.Calculate(unprojectedUnsupportedExtWidthScaled, OffsetHelper.GetOffset(this, LayerContextProvider.GetConfig(this)));
        var insetGeometry = InsetOffsetter.Inset(geometry, insetSpacing);
        var supportDomain = SelfInstanceHolder245.BuildDomain(CreateGenerationInputs(unprojectedSupports, surfaceRole), CreateGenerationContext(surfaceRole));
        // On macro layers the support domain is first offset by a negative distance proportional
        // to the width, with round joins.
        if (MacroLayerCheck.IsMacroLayer(LayerRegionSource.GetSurfaceGroup(this)))
        {
            supportDomain = Holder3142.Offset(supportDomain, -unprojectedUnsupportedExtWidthScaled / ConstantProvider.NumericConstants(56),
                JoinType.Round, ConstantProvider.NumericConstants(17), ClipSettingsSource.GetDefault());
        }

        var clippedInset = insetGeometry.Intersection(supportDomain);
        // The clipped inset passes through one more union before it is returned.
        return Holder4262.UnionGeometry(new[] { clippedInset });
    }

    /// <summary>
    /// The context carries three flags: whether the surface group has geometry groups, whether it
    /// is a macro layer, and whether a fill role was given.
    /// </summary>
    private SurfaceGenerationDomainD.GenerationContext CreateGenerationContext(FillSurfaceRole? currentFillMode)
    {
        return GenerationContextFactory.Create(
            LayerRoleSource.GetGeometryGroups(LayerRegionSource.GetSurfaceGroup(this)) != null,
            MacroLayerCheck.IsMacroLayer(LayerRegionSource.GetSurfaceGroup(this)),
            currentFillMode.HasValue);
    }

    /// <summary>
    /// Collects every area the generation domain needs into one Inputs value. The passed geometry
    /// becomes the fill geometry and is also used for the role overlap.
    /// </summary>
    private SurfaceGenerationDomainD.Inputs CreateGenerationInputs(SurfaceGeometryD geometry, FillSurfaceRole? surfaceRole)
    {
        var geometryGroups = LayerRoleSource.GetGeometryGroups(LayerRegionSource.GetSurfaceGroup(this));
        var fillGeometry = geometry;
        var layerArea = LayerAreaGetter.GetLayerArea(this);
        // The skin input is the union of the overhang, top skin and bottom skin areas.
        var skinGeometry = Holder4262.UnionGeometry(new[]
        {
            OverhangAreaReader.GetOverhangArea(this),
            TopSkinAreaReader.GetTopSkinArea(this),
            BottomSkinAreaReader.GetBottomSkinArea(this)
        });
        // The solid area has its exclusion subtracted, and the bridge area below is treated the
        // same way.
        var solidGeometry = SolidAreaReader.GetSolidArea(this).Difference(SolidExclusionReader.GetSolidExclusion(this));
        var sparseGeometry = SparseAreaReader.GetSparseArea(this);
        var supportGeometry = SupportAreaReader.GetSupportArea(this);
        var bridgeGeometry = BridgeAreaReader.GetBridgeArea(this).Difference(BridgeExclusionReader.GetBridgeExclusion(this));
        var boundaryGeometry = GroupBoundaryReader.GetBoundary(LayerRegionSource.GetSurfaceGroup(this));

        SurfaceGeometryD roleGeometry;
        // Without geometry groups or without a role, both role inputs are set to empty geometry
        // instead of being selected.
        if (geometryGroups == null || !surfaceRole.HasValue)
        {
            roleGeometry = Aura2.Aura.Engine.Util.GeometryBasics.GeometryHelper.CreateEmptyGeometry();
        }
        else
        {
            roleGeometry = RoleAreaSelector.SelectArea(geometryGroups, surfaceRole.Value);
        }

        SurfaceGeometryD roleOverlapGeometry;
        if (geometryGroups == null || !surfaceRole.HasValue)
        {
            roleOverlapGeometry = Aura2.Aura.Engine.Util.GeometryBasics.GeometryHelper.CreateEmptyGeometry();
        }
        else
        {
            // The role overlap combines the groups selected for the role with the input geometry.
            roleOverlapGeometry = Holder3132.Combine(SurfaceRoleSelector.SelectByRole(geometryGroups, surfaceRole.Value), geometry);
        }

        return new SurfaceGenerationDomainD.Inputs(fillGeometry, layerArea, skinGeometry, solidGeometry, sparseGeometry,
            supportGeometry, bridgeGeometry, boundaryGeometry, roleGeometry, roleOverlapGeometry);
    }

    /// <summary>
    /// Recomputed on every access from constants only, so each call gives the same value.
    /// </summary>
    private static double BaseInfillAngle => DiagonalCalculator.Calculate(Holder0682.Create(
        ConstantProvider.NumericConstants(3), ConstantProvider.NumericConstants(41), ConstantProvider.NumericConstants(7))) / ConstantProvider.NumericConstants(9);

    internal SurfaceGeometryD? BridgeSurface
    {
        get => _bridgeSurface;
        private set => _bridgeSurface = value;
    }

    private SurfaceGeometryD? bfty;
    internal SurfaceGeometryD? AnchorSurface
    {
        get => bfty;
        private set => bfty = value;
    }

    internal SurfaceGeometryD? TopSurface
    {
        get => _topSurface;
        private set => _topSurface = value;
    }

    private bool bfua;
    internal bool IsExtendedFill
    {
        get => bfua;
        private set => bfua = value;
    }

    private bool bfub;
    internal bool IsSkinOnly
    {
        get => bfub;
        private set => bfub = value;
    }

    /// <summary>
    /// Rejects null, and throws when the fill state is locked or the layer is a macro layer.
    /// Otherwise it stores the bridge surface and marks the fill as extended.
    /// </summary>
    internal void ApplyBridgeSurface(SurfaceGeometryD geometry)
    {
        ArgumentNullException.ThrowIfNull(geometry);
        if (FillStateReader.IsLocked(this) || MacroLayerCheck.IsMacroLayer(LayerRegionSource.GetSurfaceGroup(this)))
        {
            throw new InvalidOperationException("Set Minimal surface fill null - cant run");
        }

        BridgeSurface = geometry;
        IsExtendedFill = true;

    }

    /// <summary>
    /// Unlike the bridge case, only the macro-layer check applies here, and no flag changes.
    /// </summary>
    internal void ApplyAnchorSurface(SurfaceGeometryD geometry)
    {
        ArgumentNullException.ThrowIfNull(geometry);

        if (MacroLayerCheck.IsMacroLayer(LayerRegionSource.GetSurfaceGroup(this)))
        {
            throw new InvalidOperationException("Set Minimal surface fill role is not Bridge Infill - cant run");
        }

        AnchorSurface = geometry;

    }

    /// <summary>
    /// No state checks are made; storing the top surface also marks the layer as skin-only.
    /// </summary>
    internal void ApplyTopSurface(SurfaceGeometryD geometry)
    {
        ArgumentNullException.ThrowIfNull(geometry);

        TopSurface = geometry;
        IsSkinOnly = true;
    }

    internal SurfaceGroup.SurfaceFrame? PathBuilder
    {
        get => surfaceFrame;
        set => surfaceFrame = value;
    }

    internal SurfaceGroup? PathCollection
    {
        get => surfaceGroup;
        private set => surfaceGroup = value;
    }

    internal SurfacePartitionD.Result? PartitionResult
    {
        get => surfacePartitionResult;
        private set => surfacePartitionResult = value;
    }

    /// <summary>
    /// Derived on each read by comparing PartitionResult with null through PartitionComparer.
    /// </summary>
    internal bool IsExtendedPartition => PartitionComparer.Compare(PartitionResult, null);

    internal IReadOnlyList<SurfaceKey> PerimeterLoops
    {
        get => _perimeterLoops;
        set => _perimeterLoops = value;
    }

    private IReadOnlyList<SurfaceKey> bfug;
    internal IReadOnlyList<SurfaceKey> GapLoops
    {
        get => bfug;
        set => bfug = value;
    }

    internal IReadOnlyList<SurfaceKey> BoundaryLoops
    {
        get => _boundaryLoops;
        set => _boundaryLoops = value;
    }

    /// <summary>
    /// The reserved geometry is removed from the supports, and the rest is kept only inside the
    /// constraints. A support lying entirely within the reserved geometry therefore yields empty
    /// geometry.
    /// </summary>
    internal static SurfaceGeometryD CombineRegions(SurfaceGeometryD unprojectedSupports, SurfaceGeometryD reservedGeometry, SurfaceGeometryD generationContraints)
    {
        return unprojectedSupports.Difference(reservedGeometry).Intersection(generationContraints);
    }

    /// <summary>
    /// Returns the first usable region in this order. The combined reserved geometry is returned
    /// when it is non-empty or when keeping it is required. Next comes the fallback region when it
    /// is non-empty. The whole layer area is the last resort.
    /// </summary>
    internal SurfaceGeometryD GetInfillRegion()
    {
        var reservedGeometry = RegionCombiner.Combine(FillRegionSource.GetFillRegion(this), SurfaceConverter.ToGeometry(_insetP0Gaps), LayerAreaGetter.GetLayerArea(this));
        if (KeepRegionCheck.IsRequired(this) || !reservedGeometry.IsEmpty)
        {
            return reservedGeometry;
        }

        if (FallbackRegionSource.GetFallbackRegion(this).IsEmpty)
        {
            return LayerAreaGetter.GetLayerArea(this);
        }

        return FallbackRegionSource.GetFallbackRegion(this);
    }

    /// <summary>
    /// The region is clipped with even-odd rule and the exclusion is removed; an empty result
    /// returns early before the fills are unioned. What remains is clipped by the union of all
    /// fills and limited to the bounds.
    /// </summary>
    internal static SurfaceGeometryD ClipRegionsWithFill(SurfaceGeometryD region, SurfaceGeometryD clip, SurfaceGeometryD exclusion, SurfaceGeometryD bounds, params SurfaceGeometryD[] fills)
    {
        var clippedRegion = Holder3772.Clip(region, clip, FillRule.EvenOdd).Difference(exclusion);
        if (clippedRegion.IsEmpty)
        {
            return Aura2.Aura.Engine.Util.GeometryBasics.GeometryHelper.CreateEmptyGeometry();
        }

        var fillGeometry = Holder4262.UnionGeometry(fills);
        return Holder3772.Clip(clippedRegion, fillGeometry, FillRule.EvenOdd).Intersection(bounds);
    }

    /// <summary>
    /// Throws unless PathBuildCheck reports this layer ready, so it cannot be run again once its
    /// state has moved on.
    /// </summary>
    internal void BuildAndApplyPaths(SurfaceGeometryD fillGeometry, SurfaceGeometryD pathGeometry, SurfaceGeometryD insetGeometry)
    {
        if (!PathBuildCheck.IsReady(this))
        {
            throw new InvalidOperationException("Internal Pattern already processed");
        }

        var layerArea = LayerAreaGetter.GetLayerArea(this);
        // The fill is unioned and limited to the layer area before the inset infill is built from
        // it.
        var clippedFill = Holder4262.UnionGeometry(new[] { fillGeometry }).Intersection(layerArea);
        var insetInfill = InsetInfillSource.BuildInsetInfill(this, clippedFill, insetGeometry);
        var pathSets = ScaledPathSetSource.GetPathSets(this);
        // Only path sets that contain contour groups add to the contours.
        var contours = SurfaceConverter.ToGeometry(pathSets
            .Where(set => set.ContourGroups.Any())
            .SelectMany(set => set.ContourGroups));

        SurfaceGroup.SurfaceFrame frame = Holder0563.Clone(LayerModelProvider.GetFrame(this));
        // When FrameReuseCheck allows reuse, top and bottom skin come from the layer's existing
        // model frame. Otherwise they come from the top intermediate skin and bottom skin sources.
        Holder0633.SetTopSkin(frame, FrameReuseCheck.ReuseExisting(this)
            ? Holder0623.GetTopSkin(LayerModelProvider.GetFrame(this))
            : SurfaceConverter.ToGeometry(TopIntermediateSkinSource.GetTopIntermediateSkin(this)));
        FrameBridgeWriter.SetBridgeUnderSkin(frame, SurfaceConverter.ToGeometry(BridgeUnderSkinSource.GetBridgeUnderSkin(this)));
        FrameContourWriter.SetContours(frame, Holder4262.UnionGeometry(new[] { contours }));
        Holder0583.SetBottomSkin(frame, FrameReuseCheck.ReuseExisting(this)
            ? Holder0573.GetBottomSkin(LayerModelProvider.GetFrame(this))
            : SurfaceConverter.ToGeometry(BottomSkinSource.GetBottomSkin(this)));
        FrameSparseWriter.SetSparse(frame, SurfaceConverter.ToGeometry(SparseSource.GetSparse(this)));
        FrameSolidWriter.SetSolid(frame, SurfaceConverter.ToGeometry(SolidStore.GetSolid(this)));
        FrameSkinWriter.SetSkin(frame, SurfaceConverter.ToGeometry(SkinStore.GetSkin(this)));
        FrameInsetWriter.SetInsetInfill(frame, insetInfill);
        LayerHandleWriter.SetHandles(frame, SurfaceConverter.ToGeometry(LayerSourceProvider.GetSources(this)));

        // The two computed arguments are the smallest gap-loop SurfaceIndex and the smallest
        // boundary-loop RecordIndex. Each falls back to the bottom layer count when its list is
        // empty. For example, gap indices 4 and 2 give 2, and no gap loops give the count.
        PathCollectionBuilder.Build(
            LayerRegionSource.GetSurfaceGroup(this),
            fillGeometry,
            layerArea,
            PathRegionSource.GetPathRegion(this),
            PartitionResult,
            frame,
            PerimeterLoopSource.GetLoops(this),
            GapLoopSource.GetLoops(this),
            BoundaryLoopSource.GetLoops(this),
            BottomLayerCounter.Count(this),
            GapLoopSource.GetLoops(this).Select(key => key.SurfaceIndex).DefaultIfEmpty(BottomLayerCounter.Count(this)).Min(),
            BoundaryLoopSource.GetLoops(this).Select(key => key.RecordIndex).DefaultIfEmpty(BottomLayerCounter.Count(this)).Min(),
            pathGeometry,
            Holder2563.GetPathSettings(SingletonHolder2975.GetSettings(LayerContextProvider.GetConfig(this))),
            LayerEntityAccessor.GetLayerEntity(this));

        // After the build, the surfaces and the perimeter, gap and boundary loops are found in the
        // surface group and applied back to this layer. This must follow the build so that those
        // lookups see what the build produced.
        LayerOutputApplier.Apply(this, SurfaceFinder.Find(LayerRegionSource.GetSurfaceGroup(this)));
        PerimeterLoopApplier.Apply(this, PerimeterLoopFinder.Find(LayerRegionSource.GetSurfaceGroup(this)));
        GapLoopApplier.Apply(this, GapLoopFinder.Find(LayerRegionSource.GetSurfaceGroup(this)));
        BoundaryLoopApplier.Apply(this, BoundaryLoopFinder.Find(LayerRegionSource.GetSurfaceGroup(this)));
    }
}

/*
 * Builds infill work and fill entries for one micro layer and its masks. GenerateInfill hands
 * macro-layer regions to a basic generator. Otherwise it refreshes insets, prepares the layer
 * outlines and passes them to InfillAreaGenerator, either as one area or split by bounding box. It
 * then ends with a shell-infill completion step. CollectMaskEntities and BuildSurfaceEntities
 * gather SliceCacheKey entries for the layer and for each mask through AppendFillEntity, which
 * adds at most one entry per call. LoadSegmentMap replaces the stored segment map and resets the
 * pass flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Models.Enums;
using Aura2.EntityFiller.Mask;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;

namespace Aura2.EntityFiller.MicroLayer;

public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
{
    /// <summary>
    /// Flattens every non-empty collection into one list of polygons and passes that list to
    /// Holder0132.UnionList. For example, collections holding 2 and 0 polygons give a list of 2 for
    /// the union.
    /// </summary>
    internal static List<List<List<ScaledPoint>>> MergeScaledPolylines(
        params List<List<List<ScaledPoint>>>[] outlineCollections)
    {
        var outlines = outlineCollections
            .Where(outlines => outlines.Count != 0)
            .SelectMany(outlines => outlines)
            .ToList();

        // When no polygon remains, a fresh empty list is returned and the union call is skipped.
        if (!outlines.TrueAny())
        {
            return [];
        }

        return Holder0132.UnionList(outlines);
    }

    /// <summary>
    /// Compares the enum's integer value with constant 0 rather than with a named member.
    /// </summary>
    internal static bool MatchesPrintMode(PrintModes printMode) => (int)printMode == ConstantProvider.GetConstant(0);

    /// <summary>
    /// The two indices and the cancellation token are passed unchanged to every generator called
    /// here. globalBoundingBox is only used as the last fallback when no narrower bounding box
    /// exists.
    /// </summary>
    public void GenerateInfill(
    int macroLayerIndex,
    int microLayerIndex,
    BoundingBox globalBoundingBox, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();

        // Macro-layer regions return early. They skip the inset refresh, the outline preparation
        // and the shell completion step at the end.
        if (MacroLayerCheck.IsMacroLayer(LayerRegionSource.GetRegion(this)))
        {
            BasicInfillGenerator.GenerateInfill(this, macroLayerIndex, microLayerIndex, globalBoundingBox, cancellationToken);
            return;
        }

        // The refresh runs before the outlines are read, the same order CollectMaskEntities uses.
        InsetLayerRefresher.Refresh(this);

        var microOutlines = LayerMaskCounter.GetOutlines(this);
        // Same preparation arguments as in CollectMaskEntities, so infill generation and entry
        // collection start from identically prepared outlines.
        microOutlines = SingletonHolder1107.PrepareOutlines(microOutlines, ConstantProvider.GetConstant(11), ConstantProvider.GetConstant(3) != 0, ConstantProvider.GetConstant(194), ConstantProvider.GetConstant(195));

        // When print mode, wall splitting, the entity flag and the unsatisfied condition all hold,
        // the whole outline goes to a single call. These are the first checks of AppendFillEntity,
        // without its wall-count test. Otherwise the outlines are processed group by group.
        if ((int)Holder0353.GetPrintMode(SingletonHolder2975.GetSettings(LayerContextProvider.GetSessionSet(this))) == ConstantProvider.GetConstant(20)
            && Holder2603.IsWallSplitting(LayerContextProvider.GetSessionSet(this))
            && LayerEntityAccessor.GetLayerEntity(this).HasFlag((LayerEntity)ConstantProvider.GetConstant(18))
            && !ConditionProvider.IsSatisfied(SingletonHolder2975.GetSettings(LayerContextProvider.GetSessionSet(this))))
        {
            InfillAreaGenerator.GenerateInfillAreas(this, microOutlines, BoundingBoxSource.GetBounding(this) ?? globalBoundingBox, macroLayerIndex, microLayerIndex, LayerContextProvider.GetSessionSet(this), LayerEntityAccessor.GetLayerEntity(this), FiberInfillProducerSource.GetProducer(this), CellularInfillProducerSource.GetProducer(this), _cellularInfillAngle, cancellationToken);
        }
        else
        {
            foreach (var (bounding, outlines) in BoundingBoxGrouper.GroupByBounding(this, microOutlines))
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Fallback chain: the group's own bounding, then the layer's bounding, then the
                // global one.
                var wrappedBounding = bounding ?? BoundingBoxSource.GetBounding(this) ?? globalBoundingBox;

                // The list holds one tuple built from this layer's session, entity, producers and
                // angle. The inner loop therefore runs once per bounding group.
                List<(List<List<List<ScaledPoint>>> Outlines, SessionSet Session, LayerEntity Entity, IFiberInfillProducer Producer, ICellularInfillProducer CellularProducer, double CellularAngle)> partTuples = [
                    (outlines, LayerContextProvider.GetSessionSet(this), LayerEntityAccessor.GetLayerEntity(this), FiberInfillProducerSource.GetProducer(this), CellularInfillProducerSource.GetProducer(this), _cellularInfillAngle),
                ];

                foreach (var (infillOutlines, session, layerEntity, infillProducer, cellularMethodProducer, cellularAngle) in partTuples)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    InfillAreaGenerator.GenerateInfillAreas(this, infillOutlines, wrappedBounding, macroLayerIndex, microLayerIndex, session, layerEntity, infillProducer, cellularMethodProducer, cellularAngle, cancellationToken);
                }
            }
        }

        // Reached after either branch, but never after the macro-layer return above.
        ShellInfillCompleter.FillEmptyInfillForShells(this, macroLayerIndex, microLayerIndex, globalBoundingBox, cancellationToken);
    }

    /// <summary>
    /// Returns one candidate for the layer's prepared outlines, then one per mask from the mask's
    /// area. Each candidate adds zero or one entry, so the result holds between 0 and the mask
    /// count plus one entries. Macro layers are delegated instead.
    /// </summary>
    internal List<SliceCacheKey> CollectMaskEntities()
    {
        if (MacroLayerCheck.IsMacroLayer(LayerRegionSource.GetRegion(this)))
        {
            return BasicMaskEntityCollector.CollectMaskEntities(this);
        }

        InsetLayerRefresher.Refresh(this);

        List<SliceCacheKey> destination = [];
        var microOutlines = SingletonHolder1107.PrepareOutlines(LayerMaskCounter.GetOutlines(this), ConstantProvider.GetConstant(11), ConstantProvider.GetConstant(3) != 0, ConstantProvider.GetConstant(194), ConstantProvider.GetConstant(195));
        AppendFillEntity(destination, LayerContextProvider.GetSessionSet(this), LayerEntityAccessor.GetLayerEntity(this), microOutlines, null);

        foreach (var mask in EntityEnumerable.GetMasks(this))
        {
            // Masks are passed by area only, so no shell geometry reaches the region factory here.
            AppendFillEntity(destination, Holder4833.GetSessionSet(mask), EntityPropertyReader.GetLayerEntity(mask), EntityAreaProvider.GetArea(mask), null);
        }

        return destination;
    }

    /// <summary>
    /// Geometry-based counterpart of CollectMaskEntities. The layer gets its region geometry minus
    /// the union of all masks' internal geometry. Each mask gets the region geometry intersected
    /// with its own internal geometry. Both the outlines and the geometry are forwarded as
    /// shellGeometry.
    /// </summary>
    private List<SliceCacheKey> BuildSurfaceEntities()
    {
        List<SliceCacheKey> destination = [];

        SurfaceGeometryD microGeometry = RegionGeometryReader.GetGeometry(LayerRegionSource.GetRegion(this));
        var masks = EntityEnumerable.GetMasks(this);

        // Materialised once so that the union and the per-mask loop use the same geometry objects.
        var shellUnion = masks.Select(mask => (mask, Geometry: mask.InternalGeometry)).ToList();
        var union = Holder4262.Union(shellUnion.Select(x => x.Geometry));
        var difference = Holder3132.Difference(microGeometry, union);

        AppendFillEntity(destination, LayerContextProvider.GetSessionSet(this), LayerEntityAccessor.GetLayerEntity(this), GeometryKeyBuilder.ToOutlines(difference), difference);

        foreach (var (mask, shell) in shellUnion)
        {
            var spacing = SelfInstanceHolder238.Intersect(microGeometry, shell);
            AppendFillEntity(destination, Holder4833.GetSessionSet(mask), EntityPropertyReader.GetLayerEntity(mask), GeometryKeyBuilder.ToOutlines(spacing), spacing);
        }

        return destination;
    }

    /// <summary>
    /// Adds nothing unless the print mode equals constant 20. It also requires wall splitting, the
    /// entity flag, the unsatisfied condition, a wall count above constant 3, a non-empty shell
    /// outline, a non-empty boundary and a positive clamped density.
    /// </summary>
    private void AppendFillEntity(
    List<SliceCacheKey> destination,
    SessionSet sessionSet,
    LayerEntity layerEntity,
    List<List<List<ScaledPoint>>> shellOutline,
    SurfaceGeometryD? shellGeometry = null)
    {
        var profile = SingletonHolder2975.GetSettings(sessionSet);
        if ((int)Holder0353.GetPrintMode(profile) != ConstantProvider.GetConstant(20))
        {
            return;
        }

        if (Holder2603.IsWallSplitting(sessionSet)
            && layerEntity.HasFlag((LayerEntity)ConstantProvider.GetConstant(18))
            && !ConditionProvider.IsSatisfied(profile)
            && SessionSettingsCounter.GetWallCount(profile) > ConstantProvider.GetConstant(3))
        {
            if (shellOutline.TrueAny())
            {
                long extrusionWidth = ExtruderNumberReader.Read(profile);
                // filterSize scales the extrusion width by the profile's filter ratio, rounded
                // with a MidpointRounding mode taken from a constant. For example, a width of 400
                // with a ratio of 0.25 gives 100.
                long filterSize = (long)Math.Round(extrusionWidth * Holder0663.GetFilterRatio(profile), (MidpointRounding)ConstantProvider.GetConstant(0));
                
                // The prepared shell outline is wrapped in a micro region built from the width and
                // filter size, and its boundary becomes the polygon set of the entry.
                List<List<List<ScaledPoint>>> thinWallOutline = BoundaryProvider.GetBoundary(MicroRegionFactory.Create(
                    this,
                    SingletonHolder5622.Prepare(shellOutline),
                    extrusionWidth,
                    filterSize,
                    (FillSurfaceRole)ConstantProvider.GetConstant(18),
                    shellGeometry: shellGeometry,
                    shellFill: ConstantProvider.GetConstant(3) != 0,
                    suppressPartitioning: ConstantProvider.GetConstant(3) != 0
                ));

                // An empty boundary ends the call before density is read.
                if (!thinWallOutline.TrueAny())
                {
                    return;
                }

                // Density is clamped before it becomes the divisor of the spacing ratio, and a
                // density that clamps to zero adds no entry, which keeps the ratio bounded when the
                // setting is out of range.
                var density = Math.Clamp(Holder0703.GetDensity(profile), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(2));
                if (density <= 0)
                {
                    return;
                }
                // gridSpacing is the width divided by a constant, minus filterSize, and Math.Max
                // keeps it from falling below another constant. gridSpacingRatio divides the wall
                // count by the clamped density. For example, 6 walls with a density of 2 give 3.0.
                destination.Add(FillEntryFactory.Create(
                    sessionSet: sessionSet,
                    polygons: thinWallOutline,
                    extrusionWidth: extrusionWidth,
                    gridSpacing: Math.Max((long)ConstantProvider.GetConstant(3), extrusionWidth / ConstantProvider.GetConstant(5) - filterSize),
                    gridSpacingRatio: (double)SessionSettingsCounter.GetWallCount(profile) / density,
                    printingPhysicsStatus: OffsetHelper.GetPhysicsStatus(this, sessionSet),
                    fillType: FillTypeReader.GetFillType(profile),
                    masterLayerTypes: FillRoleReader.GetFillRole(profile),
                    infillLineDir: InfillDirectionReader.GetInfillDirection(profile)
                ));
            }
        }
    }

    /// <summary>
    /// Clears the map before copying, so keys that are not in the input are dropped rather than
    /// kept from the previous round.
    /// </summary>
    internal void LoadSegmentMap(IReadOnlyDictionary<object, List<List<Segment>>> nextRoundInfillPolygons)
    {
        segmentsByKey.Clear();
        foreach (var (key, infillPolygon) in nextRoundInfillPolygons)
        {
            segmentsByKey[key] = infillPolygon;
        }
        // The pass flag is reset from a constant comparison on every load.
        isPassComplete = ConstantProvider.GetConstant(0) != 0;
    }

    /// <summary>
    /// For each mask with a non-empty area, derives a point bounding box and then takes one of two
    /// paths. Shell filling needs the condition met and flag 12. Cellular infill needs flag 18 and
    /// the condition unmet. A mask matching neither produces nothing.
    /// </summary>
    private void ProcessMasks(
        int masterLayerIndex,
        int masterMicroLayerIndex,
        BoundingBox globalBoundingBox,
        CancellationToken cancellationToken)
    {
        foreach (var mask in EntityEnumerable.GetMasks(this))
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (EntityAreaProvider.GetArea(mask).TrueAny())
            {
                var outline = EntityAreaProvider.GetArea(mask);
                // points is a deferred query, re-enumerated by Any and each of the four Min/Max
                // calls below.
                var points = outline.SelectMany(polygon => polygon.SelectMany(contour => contour));
                // Guards the Min/Max calls, which throw on an empty sequence in LINQ.
                if (points.Any())
                {
                    var minPoint = new ScaledPoint(
                        points.Min(point => point.X),
                        points.Min(point => point.Y),
                        (long)ConstantProvider.GetConstant(3));
                    var maxPoint = new ScaledPoint(
                        points.Max(point => point.X),
                        points.Max(point => point.Y),
                        (long)ConstantProvider.GetConstant(3));
                    var bounding = SingletonHolder4305.CreateBoundingBox(minPoint, maxPoint);
                    // The layer's own bounding box, when present, replaces the one computed from
                    // the mask's points.
                    bounding = BoundingBoxSource.GetBounding(this) ?? bounding;

                    bool conditionMet = ConditionProvider.IsSatisfied(SingletonHolder2975.GetSettings(Holder4833.GetSessionSet(mask)));
                    if (conditionMet
                        && EntityPropertyReader.GetLayerEntity(mask).HasFlag((LayerEntity)ConstantProvider.GetConstant(12)))
                    {
                        MaskShellInfillFiller.FillEmptyInfillForShells(
                            this, mask, bounding, masterLayerIndex, masterMicroLayerIndex, cancellationToken, null);
                        // Skips the cellular check for this mask; a mask that reached this branch
                        // has the condition met, so it would fail that check anyway.
                        continue;
                    }

                    if (EntityPropertyReader.GetLayerEntity(mask).HasFlag((LayerEntity)ConstantProvider.GetConstant(18))
                        && !conditionMet)
                    {
                        CellularInfillBuilder.Build(this, EntityAreaProvider.GetArea(mask), bounding, Holder4833.GetSessionSet(mask), EntityPropertyReader.GetLayerEntity(mask),
                            Holder4823.GetInfillProducer(mask), MaskCellularProducerReader.GetCellularProducer(mask), masterMicroLayerIndex, ConstantProvider.GetConstant(3) != 0, null, cancellationToken);
                    }
                }
            }
        }
    }
}

/*
 * Generates solid infill for a micro layer's top and bottom skin areas by choosing the area to
 * fill and then sending it to a generator that matches the configured solid infill type.
 * GenerateBottomIntermediateSkin picks its area and passes the work to a helper.
 * GenerateSolidInfillForTopSkins cleans the area, builds a region and boundary from the config,
 * and then routes LINE, ZIGZAG and all other types to different builders. The private helpers turn
 * areas into segment lists per infill type, split areas between fiber and normal infill, or try
 * adaptive concentric tracks before falling back to the planner. Every generator gets its infill
 * helper from the shared _helpers field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.Aura.Models.Enums;

namespace Aura2.EntityFiller.MicroLayer;

public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
{
    /// <summary>
    /// Returns without output unless the entity passes the wall-loop check. The area comes from the
    /// offset areas of the bottom-intermediate solid surface when that surface exists, and from the
    /// skirt/brim polygons otherwise.
    /// </summary>
    public void GenerateBottomIntermediateSkin(SessionSet sessionSet, SolidSkinConfig bottomConfig)
    {
        if (!SkinEntityChecks.IsWallLoopEntity(this)) return;

        var solidSurfaceForExpressions = SurfaceLookup.GetSolidSurface(this, FillSurfaceRole.BottomIntermediateSkin);
        var printableArea = solidSurfaceForExpressions is not null
            ? SurfaceToPaths.GetOffsetSurfaceAreas(solidSurfaceForExpressions)
            : null;
        // Because this uses ??=, the skirt/brim fallback also applies when a surface exists but
        // its offset lookup gives null; the surface itself, which may be null, is still passed on.
        printableArea ??= Holder0132.ClipNegativeAreaPolygons(TopSkinStore.GetSkirtBrim(this));
        BottomIntermediateSkinHelper.GenerateBottomIntermediateSkin(
            this, printableArea, bottomConfig, sessionSet, EntityType.DefaultSkirtSkin, solidSurfaceForExpressions);
    }

    /// <summary>
    /// Stops with no output at three points: when the input area is empty, when the region boundary
    /// is empty, and when the clipped area is empty.
    /// </summary>
    public void GenerateSolidInfillForTopSkins(
        List<List<List<ScaledPoint>>> printableArea,
        SolidSkinConfig config,
        SessionSet sessionSet,
        int firstMacroLayerIndex = 0)
    {
        if (!printableArea.TrueAny()) return;
        // Negative-area polygons are clipped off first, and only this cleaned area is used for the
        // region and the clip below.
        var expressionPrintableArea = SingletonHolder5622.ClipNegativeAreaPolygons(printableArea);
        var lineWidth = WidthProvider2.GetLineWidth(config);
        var infillType = InfillTypeProvider.GetInfillType(config);
        var infillAngle = LayerHeightCalc.GetInfillAngle(config);
        var offset = OffsetProvider2.GetOffset(config);
        var wallCount = ConstantProvider.GetConstant(45);
        // The region is built from the cleaned area, the configured line width and the offset; the
        // two nulls and two false flags are fixed here.
        var region = MicroRegionFactory.Create(
            this, expressionPrintableArea, lineWidth, offset, null, null, false, false);
        var boundary = BoundaryProvider.GetBoundary(region);
        if (!boundary.TrueAny()) return;

        // Only LINE clips the boundary again against the printable area. Other types use the
        // boundary as it is, so the emptiness check that follows can only fail for LINE.
        var clippedArea = infillType == SolidInfillType.LINE
            ? SkinClipper.Clip(this, boundary, expressionPrintableArea, lineWidth, sessionSet, null, region)
            : boundary;
        if (!clippedArea.TrueAny()) return;
        // The box is taken from the unclipped boundary. It serves as the LINE fallback box and is
        // passed to the planner.
        var boundingBox = BoundsCalculator2.GetBoundingBox(boundary);

        if (infillType == SolidInfillType.LINE)
        {
            var infillHelper = GeometryHelpers.GetInfillHelper(_helpers);
            // Surfaces stored on the region are preferred. Otherwise the boundary becomes the
            // solid surface and the clipped area becomes the infill surface.
            var solidSurface = SkinSourceResolver.GetSolidSurface(region)
                ?? SurfaceConverter.ToSurfaceGeometry(boundary);
            var infillSurface = InfillSurfaceResolver.GetInfillSurface(region)
                ?? SurfaceConverter.ToSurfaceGeometry(clippedArea);
            // An entity-level surface bounding box overrides the one computed from the boundary.
            var surfaceBoundingBox = BoundingBoxSource.GetSurfaceBoundingBox(this) ?? boundingBox;
            // The thickness argument is derived from the configured line width together with the
            // entity's default line width.
            UnicursalInfillBuilder.Generate(
                infillHelper,
                solidSurface,
                infillSurface,
                surfaceBoundingBox,
                lineWidth,
                ExtentCalculator.GetPositivityThickness(lineWidth, ExtrusionCalculator.GetDefaultLineWidth(this, sessionSet)),
                infillAngle,
                true,
                false);
            return;
        }

        if (infillType == SolidInfillType.ZIGZAG)
        {
            SparseInfillGenerator.GenerateRectilinear(
                GeometryHelpers.GetInfillHelper(_helpers),
                boundary,
                LayerNeighbors.GetLayerNeighbors(this),
                lineWidth,
                wallCount,
                ExtrusionCalculator.GetDefaultLineWidth(this, sessionSet),
                infillAngle);
            return;
        }

        // The planner takes this list by ref, so it starts out null and the planner may fill it.
        List<List<List<Segment>>>? plannerSegments = null;
        SolidInfillPlanner.Plan(
            this, infillType, boundary, boundingBox, lineWidth, wallCount, infillAngle, sessionSet, ref plannerSegments);
    }

    internal static bool IsInfillTypeMatch(SolidInfillType infillType)
    {
        return infillType == SolidInfillType.LINE;
    }

    /// <summary>
    /// Returns false for an empty area. Otherwise it returns true only when offsetting the area by
    /// the constant leaves nothing.
    /// </summary>
    internal static bool HasAnyOffsetArea(List<List<ScaledPoint>> area)
    {
        if (!area.TrueAny()) return false;
        return !Holder1982.OffsetArea(area, ConstantProvider.GetConstant(252), 0, true).TrueAny();
    }

    internal static bool IsEntityTypeEligible(EntityType entityType)
    {
        // The enum is compared as an int against five constants; any other value gives false.
        var value = (int)entityType;
        return value == ConstantProvider.GetConstant(28)
            || value == ConstantProvider.GetConstant(29)
            || value == ConstantProvider.GetConstant(30)
            || value == ConstantProvider.GetConstant(31)
            || value == ConstantProvider.GetConstant(32);
    }

    /// <summary>
    /// Same dispatch as the public method, but it returns the segments. The out parameter is
    /// cleared first, so it stays null for every type except CONCENTRIC and for empty input.
    /// </summary>
    private List<List<Segment>> GenerateInfillSegments(
        SolidInfillType infillType,
        List<List<List<ScaledPoint>>> printableArea,
        BoundingBox boundingBox,
        long lineWidth, int wallCount,
        double infillAngle, SessionSet sessionSet,
        out List<List<List<Segment>>>? concentricSegments)
    {
        concentricSegments = null;
        if (!printableArea.TrueAny()) return new List<List<Segment>>();

        switch (infillType)
        {
            case SolidInfillType.LINE:
            {
                var infillHelper = GeometryHelpers.GetInfillHelper(_helpers);
                // Unlike the public method, the same area supplies both the solid surface and the
                // infill surface.
                var solidSurface = SurfaceConverter.ToSurfaceGeometry(printableArea);
                var infillSurface = SurfaceConverter.ToSurfaceGeometry(printableArea);
                var surfaceBoundingBox = BoundingBoxSource.GetSurfaceBoundingBox(this) ?? boundingBox;
                return UnicursalInfillBuilder.Generate(
                    infillHelper,
                    solidSurface,
                    infillSurface,
                    surfaceBoundingBox,
                    lineWidth,
                    ExtentCalculator.GetPositivityThickness(lineWidth, ExtrusionCalculator.GetDefaultLineWidth(this, sessionSet)),
                    infillAngle,
                    true,
                    false);
            }
            case SolidInfillType.ZIGZAG:
                return SparseInfillGenerator.GenerateRectilinear(
                    GeometryHelpers.GetInfillHelper(_helpers),
                    printableArea,
                    LayerNeighbors.GetLayerNeighbors(this),
                    lineWidth,
                    wallCount,
                    ExtrusionCalculator.GetDefaultLineWidth(this, sessionSet),
                    infillAngle);
            case SolidInfillType.CONCENTRIC:
                // The grouped concentric result is exposed through the out parameter, while the
                // return value flattens it by one level.
                concentricSegments = BridgeInfillGenerator.GenerateConcentric(
                    GeometryHelpers.GetInfillHelper(_helpers),
                    printableArea,
                    printableArea,
                    lineWidth,
                    ExtrusionCalculator.GetDefaultLineWidth(this, sessionSet),
                    Holder0693.IsAutoRegrip(sessionSet),
                    ConstantProvider.GetConstant(45));
                return concentricSegments.SelectMany(segments => segments).ToList();
            case SolidInfillType.HILBERTCURVE:
                // The three spiral or curve generators share one argument pattern: zeros for the
                // two values after the angle and for the last one, and numeric constant 7 in
                // between.
                return HilbertCurveGenerator.Generate(
                    GeometryHelpers.GetInfillHelper(_helpers), printableArea, boundingBox, lineWidth, wallCount,
                    infillAngle, 0, 0, ConstantProvider.NumericConstants(7), 0);
            case SolidInfillType.ARCHIMEDEANCHORDS:
                return ArchimedeanChordsGenerator.Generate(
                    GeometryHelpers.GetInfillHelper(_helpers), printableArea, boundingBox, lineWidth, wallCount,
                    infillAngle, 0, 0, ConstantProvider.NumericConstants(7), 0);
            case SolidInfillType.OCTAGRAMSPIRAL:
                return OctagramSpiralGenerator.Generate(
                    GeometryHelpers.GetInfillHelper(_helpers), printableArea, boundingBox, lineWidth, wallCount,
                    infillAngle, 0, 0, ConstantProvider.NumericConstants(7), 0);
            default:
                // Any type without a case here throws, with a message taken from the string table.
                throw new ArgumentOutOfRangeException(StringTable.GetFormatString(61765));
        }
    }

    private List<List<List<Segment>>> GenerateMultiAreaSegments(
        List<List<List<ScaledPoint>>> printableArea, long lineWidth, SessionSet sessionSet)
    {
        // Fiber areas are the printable area intersected with the layer source, but only when the
        // session's fiber mode is enabled. Otherwise the list is empty and the plain build runs on
        // the whole area.
        var fiberAreas = Holder1783.IsEnabled(FiberInfillModeProvider.GetMode(sessionSet))
            ? PathIntersector4.Intersect(printableArea, LayerSourceProvider.GetLayerSource(this))
            : new List<List<List<ScaledPoint>>>();
        if (!fiberAreas.TrueAny())
            return SegmentBuilder5.Build(this, printableArea, lineWidth, sessionSet);

        // Fiber areas are subtracted from the printable area so the two kinds of segments do not
        // cover the same region. Normal segments come first in the result and fiber segments are
        // appended after them.
        var remainingArea = Holder1952.ApplyBooleanArea(printableArea, fiberAreas, 0, true, true);
        var segments = SegmentBuilder5.Build(this, remainingArea, lineWidth, sessionSet);
        segments.AddRange(FiberSegmentGenerator.Generate(
            GeometryHelpers.GetInfillHelper(_helpers),
            fiberAreas,
            lineWidth,
            ExtrusionCalculator.GetDefaultLineWidth(this, sessionSet),
            Holder0693.IsAutoRegrip(sessionSet)));
        return segments;
    }

    private List<List<List<Segment>>> GenerateSegmentLayers(
        List<List<List<ScaledPoint>>> printableArea, long lineWidth, SessionSet sessionSet)
    {
        // Empty input or a line width of zero or less returns an empty list without calling the
        // generator.
        if (!printableArea.TrueAny() || lineWidth <= 0)
            return new List<List<List<Segment>>>();

        return SegmentLayerGenerator.Generate(
            GeometryHelpers.GetInfillHelper(_helpers),
            printableArea,
            lineWidth,
            ExtrusionCalculator.GetDefaultLineWidth(this, sessionSet),
            Holder0693.IsAutoRegrip(sessionSet));
    }

    private List<List<Segment>> GenerateAdaptiveConcentricSegments(
        SolidInfillType infillType,
        List<List<List<ScaledPoint>>> printableArea,
        BoundingBox boundingBox,
        long lineWidth, int wallCount,
        double infillAngle, SessionSet sessionSet)
    {
        List<List<List<Segment>>>? plannerSegments = null;
        var holder = ContourSetHolderFactory.Create();
        // Only ZIGZAG goes through the adaptive path. Every other type goes straight to the
        // planner with the original area.
        if (infillType != SolidInfillType.ZIGZAG)
            return SolidInfillPlanner.Plan(
                this, infillType, printableArea, boundingBox, lineWidth, wallCount, infillAngle, sessionSet, ref plannerSegments);

        // Contour groups are flattened into single areas, and only those that pass the flag check
        // are kept.
        var areas = printableArea
            .SelectMany(DelegateCache.DelegateTargets.FlattenContourGroupList)
            .Where(DelegateCache.DelegateTargets.HasAnyContourGroupFlag)
            .ToList();
        if (!areas.TrueAny()) return new List<List<Segment>>();

        var defaultLineWidth = ExtrusionCalculator.GetDefaultLineWidth(this, sessionSet);
        // The gap is derived from the same positivity thickness used for LINE infill. It is stored
        // on the holder before the candidate filter runs.
        var gap = MinimumGapCalculator.Compute(ExtentCalculator.GetPositivityThickness(lineWidth, defaultLineWidth));
        holder.MinimumGap = gap.Item2;
        var candidates = areas.Where(holder.IsAdaptiveCandidate).ToList();
        // If no area qualifies, the planner handles all of the flattened areas.
        if (!candidates.TrueAny())
            return SolidInfillPlanner.Plan(
                this, infillType, areas, boundingBox, lineWidth, wallCount, infillAngle, sessionSet, ref plannerSegments);

        // The candidate set is stored first, so the fallback list at first contains only the areas
        // outside it.
        holder.AdaptiveCandidates = candidates.ToHashSet();
        var fallbackAreas = areas.Where(holder.IsNotAdaptiveCandidate).ToList();
        var adaptiveSegments = new List<List<Segment>>();
        foreach (var area in candidates)
        {
            var plan = AdaptiveConcentricPlanner.CreatePlan(
                GeometryHelpers.GetInfillHelper(_helpers),
                area,
                area,
                lineWidth,
                defaultLineWidth,
                Holder0693.IsAutoRegrip(sessionSet));
            // Areas below the minimum feature size are dropped. Single-track plans keep their own
            // segments. Multiple-track plans and areas that are eligible but not generated are
            // moved to the planner fallback. Any other outcome throws.
            switch (PlanKindProvider.GetOutcome(plan))
            {
                case AdaptiveConcentricComponentOutcome.BelowMinimumFeature:
                    continue;
                case AdaptiveConcentricComponentOutcome.SingleTrack:
                    adaptiveSegments.AddRange(PlanSegmentExtractor.GetSegments(plan));
                    continue;
                case AdaptiveConcentricComponentOutcome.MultipleTracks:
                case AdaptiveConcentricComponentOutcome.EligibleButNotGenerated:
                    fallbackAreas.Add(area);
                    continue;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        // The planner runs once over all fallback areas together. The adaptive single-track
        // segments are appended after its output, or returned alone when there is no fallback
        // area.
        var result = fallbackAreas.TrueAny()
            ? SolidInfillPlanner.Plan(
                this, infillType, fallbackAreas, boundingBox, lineWidth, wallCount, infillAngle, sessionSet, ref plannerSegments)
            : new List<List<Segment>>();
        result.AddRange(adaptiveSegments);
        return result;
    }
}

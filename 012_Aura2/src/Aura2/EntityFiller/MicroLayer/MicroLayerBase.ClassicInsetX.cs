/*
 * Builds the classic inset wall loops of a micro layer, plus helpers that reshape loop sets around
 * them. GenerateClassicInsetX runs the main path: it gets a shared wall plan from
 * InsetLoopGenerator and turns the first model plan made from it into a ClassicWallFamilyPlan,
 * which it writes. It then prepares the fill area from the plan's first selected layer, splits the
 * plan into loops and writes them as inset layers. The static helpers turn nested segment groups
 * into point loops or keep a loop set only if it survives an offset. CopyLayersFrom replaces this
 * instance's boundaryPaths, infillPaths and fillResidue with merges of another MicroLayerBase's
 * layers and extra loop groups.
 */
#nullable enable
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.SettingsDB.Models;

namespace Aura2.EntityFiller.MicroLayer;

/// <summary>
/// Base class to create MicroLayers
/// </summary>
public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
{
    /// <summary>
    /// Wraps the single source loop set in a one-item list to give SurfaceConverter its nested
    /// shape, then passes both the converted geometry and the raw source, again as a one-element
    /// collection, to WallInsetBuilder with the last flag false.
    /// </summary>
    private IEnumerable<List<List<ScaledPoint>>> BuildWallInsets(SessionSet sessionSet,
        int insetLoopsCount,
        List<List<ScaledPoint>> source,
        string wallFamily,
        CancellationToken cancellationToken)
    {
        var sourceGeometry = SurfaceConverter.ToSurfaceGeometry(
            new SingleItemList<IEnumerable<IEnumerable<ScaledPoint>>>(source));
        return WallInsetBuilder.BuildInsets(this, sessionSet, insetLoopsCount, sourceGeometry, wallFamily,
            cancellationToken, [source], false);
    }

    protected IEnumerable<List<List<ScaledPoint>>> GenerateClassicInsetX(SessionSet sessionSet,
        int insetLoopsCount,
        SurfaceGeometryD source,
        string wallFamily,
        CancellationToken cancellationToken,
        List<List<List<ScaledPoint>>>? compatibilityAllowance = null,
        bool constrainSimplificationToSource = false)
    {
        // Cancellation is checked once up front, and inside this method only InsetLoopGenerator
        // receives the token.
        cancellationToken.ThrowIfCancellationRequested();
        List<List<List<ScaledPoint>>> resultStorage;

        WallPlanSnapshot wallPlan;
        ModelClassicWallFamilyPlan sharedModelPlan;
        ClassicWallFamilyPlan plan;

        wallPlan = InsetLoopGenerator.GenerateSharedModelWallPlan(this, sessionSet, insetLoopsCount, source,
            wallFamily, cancellationToken, constrainSimplificationToSource);

        // Only the first model plan created from the snapshot is used, and the plan load and write
        // below depend on it.
        sharedModelPlan = Holder2942.Materialize(ModelPlanArrayFactory.CreateModelPlans(wallPlan))[0];

        plan = ModelPlanLoader.LoadPlan(sharedModelPlan);

        // The plan is written before the fill layers are computed, while the later layer selection
        // and loop split read the wallPlan snapshot, not the loaded plan.
        PlanWriter.WritePlan(this, plan, sharedModelPlan, sessionSet);

        // Only the first layer group selected from the wall plan becomes the fill area.
        var fillLayers = GeometryKeyBuilder.ToClassicWallLoopLayers(PlanLayerSelector.SelectLayers(wallPlan)[0]);

        AreaPreparer.PrepareFillArea(this, fillLayers, true);

        resultStorage = LoopSplitter.SplitInsetLoops(this, wallPlan);

        // Without a compatibilityAllowance, the source surface converted to loop layers takes its
        // place, and the last argument tells the writer whether any fill layers exist.
        LayerWriter.WriteInsetLayers(this, compatibilityAllowance ?? GeometryKeyBuilder.ToClassicWallLoopLayers(source),
            resultStorage, true, fillLayers.TrueAny());

        return resultStorage;
    }

    /// <summary>
    /// Returns a copy of source made by CloneAll, or a new empty list when source is null.
    /// </summary>
    [Obsolete("Gap-adjusted fill residual is the only wall handoff state.")]
    internal static List<List<List<ScaledPoint>>>? ClonedLoopsOrEmpty(ClassicWallPlan? residualPlan,
        List<List<List<ScaledPoint>>>? source,
        bool toRightFlank)
    {
        return source?.CloneAll() ?? [];
    }

    /// <summary>
    /// Keeps or drops the loop set as a whole, not loop by loop: the result is a CloneAll copy when
    /// an inward offset still leaves any loop, else an empty list.
    /// </summary>
    internal static List<List<List<ScaledPoint>>>? FilterLoopsByLength(
        List<List<List<ScaledPoint>>>? compatibilityResult,
        long halfSpacing)
    {
        // Input without content and non-positive spacing both give an empty list, so the offset
        // below never runs with a zero or negative base.
        if (!compatibilityResult.TrueAny() || halfSpacing <= 0)
        {
            return [];
        }

        // The offset is a fifth of halfSpacing but at least 1: halfSpacing 10 gives 2, and
        // halfSpacing 3 gives 3 / 5 = 0 in integer division, which is raised to 1.
        var compatibilitySharedDistance = Math.Max(1, halfSpacing / 5);
        var compatibilityQ16OffsetAccepted = compatibilityResult!.ClipperOffsetQ16(-compatibilitySharedDistance, 0, true).TrueAny();
        return compatibilityQ16OffsetAccepted ? compatibilityResult.CloneAll() : [];
    }

    private List<List<List<ScaledPoint>>>? TrimLoopsToOffset(List<List<List<ScaledPoint>>>? facingResult, long halfSpacing)
    {
        // Any non-zero trim mode skips the density and limit distances and trims by halfSpacing
        // alone through LoopTrimmer.
        if (Holder2493.GetTrimMode(this) != 0)
        {
            return LoopTrimmer.TrimLoops(facingResult, halfSpacing);
        }

        // Otherwise the trim distance combines halfSpacing with the current layer context's infill
        // density, and the limit distance combines a scaled setting value with this layer's
        // offset. Both go to LoopClipper together with a further settings value.
        var trimDistance = ExtentCalculator.Combine(halfSpacing,
            InfillDensityProvider.GetDensity(this, LayerContextProvider.GetLayerContext(this)));
        var limitDistance = ExtentCalculator.Combine(
            SingletonHolder3365.ToScaled(Holder3053.GetValue(SingletonHolder2975.GetSettings(LayerContextProvider.GetLayerContext(this)))),
            OffsetHelper.GetOffset(this, LayerContextProvider.GetLayerContext(this)));
        return LoopClipper.ClipLoops(facingResult, trimDistance, limitDistance,
            Holder3063.GetValue(SingletonHolder2975.GetSettings(LayerContextProvider.GetLayerContext(this))),
            Holder0042.Create());
    }

    internal static List<List<List<ScaledPoint>>> MergeSegmentLoops(
        List<List<List<Segment>>> compensatorOuterEdge,
        List<List<List<Segment>>> partialParallelLinesOuterEdge,
        long halfGap,
        List<List<ScaledPoint>> secondPartialParallelLinesMaxGapLimitationO4Q12)
    {
        return InsetSegmentsCombiner.CombineInsetSegments(compensatorOuterEdge, partialParallelLinesOuterEdge, halfGap,
            secondPartialParallelLinesMaxGapLimitationO4Q12);
    }

    internal static List<List<List<ScaledPoint>>> ExtractOpenPolygons(List<List<List<Segment>>>? primarySegments,
        List<List<List<Segment>>>? secondarySegments)
    {
        // Only the first group of primarySegments is read: its segment lists pass a validity
        // filter, are converted to point lists, and only those passing the short-list check are
        // kept.
        var openPaths = primarySegments is { Count: > 0 }
            ? primarySegments[0]
                .Where(DelegateCache.DelegateTargets.IsSegmentListValidT)
                .Select(DelegateCache.DelegateTargets.ConvertSegmentsToPoints)
                .Where(DelegateCache.DelegateTargets.IsPointListShort)
                .ToList()
            : new List<List<ScaledPoint>>();

        // Without any primary path, the secondary segments are ignored and an empty list is
        // returned.
        if (!openPaths.TrueAny())
        {
            return [];
        }

        var polygons = new List<List<ScaledPoint>>();
        polygons.AddRange(openPaths);
        if (secondarySegments is { Count: > 0 })
        {
            // Secondary paths also come from the first group only, through their own delegate
            // filters, and are appended after the primary ones, which keep the front positions.
            polygons.AddRange(secondarySegments[0]
                .Where(DelegateCache.DelegateTargets.IsSegmentListValidW)
                .Select(DelegateCache.DelegateTargets.ConvertSegmentsToPointsX)
                .Where(DelegateCache.DelegateTargets.IsPointListShortY));
        }

        return SingletonHolder2865.ToLayers(polygons);
    }

    internal static List<List<List<ScaledPoint>>> CombineSegmentLoops(List<List<List<Segment>>> primarySegments,
        List<List<List<Segment>>> secondarySegments,
        long gap,
        List<List<ScaledPoint>> boundary)
    {
        return SegmentLoopCombiner.CombineLoops(primarySegments, secondarySegments, gap, boundary);
    }

    private static List<List<List<ScaledPoint>>> SelectClosedSegments(List<List<List<Segment>>>? primarySegments,
        List<List<List<Segment>>>? secondarySegments,
        long gap,
        List<List<ScaledPoint>> boundary)
    {
        // Flattens every group of both inputs into one list of segment lists, primary first,
        // dropping groups and lists the delegates reject. An input for which TrueAny is false
        // contributes nothing.
        var segments = new List<List<Segment>>();
        if (primarySegments.TrueAny())
        {
            segments.AddRange(primarySegments!
                .Where(DelegateCache.DelegateTargets.HasSegmentGroupsZ2)
                .SelectMany(DelegateCache.DelegateTargets.AsSegmentGroupSequence)
                .Where(DelegateCache.DelegateTargets.HasAnySegment));
        }

        if (secondarySegments.TrueAny())
        {
            segments.AddRange(secondarySegments!
                .Where(DelegateCache.DelegateTargets.HasSegmentGroupsSC)
                .SelectMany(DelegateCache.DelegateTargets.AsSegmentGroupSequenceD)
                .Where(DelegateCache.DelegateTargets.HasAnySegmentE));
        }

        return Holder1532.BuildLoops(segments, gap, true, true, StringTable.GetFormatString(51382),
            ConstantProvider.NumericConstants(2));
    }

    private void AppendWallLayers(List<List<List<ScaledPoint>>>? compensatorResult,
        List<List<List<ScaledPoint>>>? partialParallelLineResult,
        bool toWholePartialParallelLines,
        bool theEntireEdgeParallelLinesHasEnsured)
    {
        // Nothing is written unless the caller confirms the edge parallel lines are ensured and
        // there is compensator output.
        if (!theEntireEdgeParallelLinesHasEnsured || !compensatorResult.TrueAny())
        {
            return;
        }

        (toWholePartialParallelLines ? BottomMostAreaReader.GetLayers(this) : BottomAreaReader.GetLayers(this)).AddRange(compensatorResult!.CloneAll());
        // The same flag picks both targets: bottom-most with the third wall sink, or bottom with
        // the fourth. Compensator copies go in before the boolean combination with the partial
        // parallel lines is added.
        var partialParallelLines = Holder1952.ApplyBooleanArea(compensatorResult, partialParallelLineResult, 0, true, true);
        (toWholePartialParallelLines ? ThirdWallSink.GetLayers(this) : FourthWallSink.GetLayers(this)).AddRange(partialParallelLines);
    }

    internal void CopyLayersFrom(MicroLayerBase compatibilityInterceptBasisO4Q12,
        List<List<List<ScaledPoint>>>? circumferenceGroupsO4Q12)
    {
        // Copying from itself returns early and leaves all three fields untouched.
        if (compatibilityInterceptBasisO4Q12 == this)
        {
            return;
        }

        // boundaryPaths merges the basis surfaces with its Holder1703 layers and then the extra
        // loop groups, while infillPaths merges the basis loops with the same extra groups.
        var basisBoundary = SingletonHolder0016.MergeLayers(SurfaceSelector.SelectSurfaces(compatibilityInterceptBasisO4Q12),
            Holder1703.GetLayers(compatibilityInterceptBasisO4Q12));
        boundaryPaths = SingletonHolder0016.MergeLayers(basisBoundary, circumferenceGroupsO4Q12);
        infillPaths = SingletonHolder0016.MergeLayers(LoopSelector.SelectLoops(compatibilityInterceptBasisO4Q12),
            circumferenceGroupsO4Q12);

        // fillResidue follows the same pattern with UnionLayers over the basis wall edges, and all
        // three fields are reassigned, not appended to.
        var basisWallEdges = Holder2583.UnionLayers(WallEdgeSelector.SelectEdges(compatibilityInterceptBasisO4Q12),
            Holder1703.GetLayers(compatibilityInterceptBasisO4Q12));
        fillResidue = Holder2583.UnionLayers(basisWallEdges, circumferenceGroupsO4Q12);
    }
}

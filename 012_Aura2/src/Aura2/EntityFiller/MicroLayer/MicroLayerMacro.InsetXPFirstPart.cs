/*
 * Derives the inset and fill regions of a micro-layer from multipolygon areas. The static helpers
 * split areas into paired results and filter them against bypass and overlap regions, and two of
 * them test the same flag and setting so that layer eligibility and wall count follow one rule.
 * GenerateInsetXCore stores its inputs in an InsetJobState that its part selector reads.
 * GenerateInsetXFiber processes each polygon group in turn, gives it a running index, and gathers
 * all non-empty results into one list.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;
using Aura2.Geometry;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;
using Polygon = System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>;
using MultiPolygon = System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>>;
namespace Aura2.EntityFiller.MicroLayer;

public partial class MicroLayerMacro : MicroLayerBase
{
    /// <summary>
    /// An empty first list yields two empty results. An empty second list yields a bznc copy of the
    /// first and an empty second result. Otherwise the first result combines the first list with
    /// the second list, and the second result combines the first list with that first result.
    /// </summary>
    internal static (MultiPolygon, MultiPolygon) ComputeInsetPair(MultiPolygon firstList, MultiPolygon secondList)
    {
        if (!firstList.TrueAny())
        {
            return ([], []);
        }

        if (!secondList.TrueAny())
        {
            return (SingletonHolder5622.bznc(firstList), []);
        }

        var firstLayerFill = Holder1952.ApplyBooleanArea(firstList, secondList, ConstantProvider.GetConstant(3),
            ConstantProvider.GetConstant(0) != 0, ConstantProvider.GetConstant(0) != 0);
        // If the first result is empty, the second result falls back to a bznc copy of firstList
        // and the second boolean call is skipped.
        var secondLayerFill = firstLayerFill.TrueAny()
            ? Holder1952.ApplyBooleanArea(firstList, firstLayerFill, ConstantProvider.GetConstant(3),
                ConstantProvider.GetConstant(0) != 0, ConstantProvider.GetConstant(0) != 0)
            : SingletonHolder5622.bznc(firstList);
        return (firstLayerFill, secondLayerFill);
    }

    internal static (MultiPolygon, MultiPolygon) FilterWithBypass(MultiPolygon areas, MultiPolygon bypassArea, MultiPolygon overlapArea)
    {
        // BypassArea is set before the empty check because the bhmf predicate reads it from this
        // state during filtering.
        var state = new BypassFilterState();
        state.BypassArea = bypassArea;
        if (!areas.TrueAny())
        {
            return ([], []);
        }

        MultiPolygon filteredAreas;
        if (!state.BypassArea.TrueAny())
        {
            filteredAreas = SingletonHolder5622.bznc(areas);
        }
        else
        {
            // The ??= creates the selector delegate once and reuses it from DelegateCache on later
            // calls.
            var selector = DelegateCache.CachedSelector ??= DelegateCache.DelegateHandlers.evgm;
            filteredAreas = areas.Where(state.bhmf).Select(selector).ToList();
        }

        // The overlap is taken from the unfiltered areas, so bypass filtering has no effect on it.
        MultiPolygon overlap = overlapArea.TrueAny() ? Holder1972.IntersectArea(areas, overlapArea) : new MultiPolygon();
        return (filteredAreas, overlap);
    }

    /// <summary>
    /// Layers carrying the flag from constant 5 return early. Otherwise the same flag-12 and dbxu
    /// test as ResolveWallCount decides whether bywe must exceed a threshold.
    /// </summary>
    internal static bool IsLayerEligible(LayerEntity layerEntity, SessionSet sessionSet)
    {
        if (!layerEntity.HasFlag((LayerEntity)ConstantProvider.GetConstant(5)))
        {
            if (layerEntity.HasFlag((LayerEntity)ConstantProvider.GetConstant(12)) &&
                Holder1723.dbxu(SingletonHolder2975.GetSettings(sessionSet)))
            {
                return SingletonHolder3425.bywe(SingletonHolder2975.GetSettings(sessionSet)) > ConstantProvider.GetConstant(3);
            }

            return ConstantProvider.GetConstant(3) != 0;
        }

        return ConstantProvider.GetConstant(0) != 0;
    }

    /// <summary>
    /// Reads bywe only under the condition where IsLayerEligible also compares bywe. In every other
    /// case it returns vud.djcw.
    /// </summary>
    internal static int ResolveWallCount(LayerEntity layerEntity, SessionSet sessionSet)
    {
        if (!layerEntity.HasFlag((LayerEntity)ConstantProvider.GetConstant(12)) ||
            !Holder1723.dbxu(SingletonHolder2975.GetSettings(sessionSet)))
        {
            return vud.djcw(SingletonHolder2975.GetSettings(sessionSet));
        }
        return SingletonHolder3425.bywe(SingletonHolder2975.GetSettings(sessionSet));
    }

    public MultiPolygon GenerateInsetXPFirstPart(SessionSet sessionSet, MultiPolygon areaRes)
    {
        // Uses the layer entity of this instance to get an extra argument from Holder3533.dcls,
        // and passes default and two nulls for the trailing arguments.
        return vtx.djck(this, sessionSet, areaRes,
            Holder3533.dcls(LayerEntityAccessor.dheu(this), sessionSet), default, null, null);
    }

    private MultiPolygon? GenerateInsetXCore(SessionSet sessionSet, MultiPolygon areas, int insetDepth, CancellationToken cancellationToken = default, Action<AdaptiveWallPlanningStage>? planningStageCallback = null, SurfaceGeometryD? surfaceGeometry = null)
    {
        var state = new InsetJobState();
        state.Owner = this;
        state.SourceAreas = sessionSet;
        state.InsetDepth = insetDepth;
        state.CancelToken = cancellationToken;
        state.PlanningStageCallback = planningStageCallback;
        // Without surface geometry, an empty input gives null and a shallow depth gives a copy of
        // the areas. Otherwise each polygon group is passed through PartSelector and the results
        // are merged with MakeAHugeMess.
        if (surfaceGeometry is null)
        {
            if (!areas.TrueAny())
            {
                return null;
            }

            if (state.InsetDepth <= ConstantProvider.GetConstant(3))
            {
                return SingletonHolder5622.bznc(areas);
            }

            return SingletonHolder5622.bznc(PolygonHelper.MakeAHugeMess(areas.Select(state.PartSelector)));
        }
        state.CancelToken.ThrowIfCancellationRequested();
        if (state.InsetDepth <= ConstantProvider.GetConstant(3))
        {
            return GeometryKeyBuilder.dbik(surfaceGeometry);
        }
        var insetResult = new MultiPolygon();
        // Each region is built separately, and cancellation is checked before each one so that a
        // long job can stop between regions.
        foreach (var region in Holder3822.caqm(surfaceGeometry))
        {
            state.CancelToken.ThrowIfCancellationRequested();
            insetResult.AddRange(WallInsetBuilder.dhnc(this, state.SourceAreas, state.InsetDepth, region, StringTable.GetFormatString(63068),
                state.CancelToken, null, ConstantProvider.GetConstant(0) != 0));
        }
        return insetResult;
    }

    /// <summary>
    /// Generates InsetX Fiber
    /// </summary>
    protected MultiPolygon? GenerateInsetXFiber(SessionSet sessionSet, MultiPolygon areaRes, MultiPolygon fiberPerimeterExclusionArea = null!, MultiPolygon secondPhaseBypassArea = null!, CancellationToken cancellationToken = default)
    {
        MultiPolygon secondLayerResult = null!;
        cancellationToken.ThrowIfCancellationRequested();
        if (!areaRes.TrueAny())
        {
            return null;
        }

        var firstLayerResult = new MultiPolygon();
        var fiberCounter = ConstantProvider.GetConstant(3);
        foreach (var polygonArray in areaRes)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // The current counter value is saved before the counter advances, so each polygon
            // group gets its own index in order.
            var fiberIndex = fiberCounter;
            fiberCounter = fiberIndex + ConstantProvider.GetConstant(0);
            secondLayerResult = vue.djcy(this, polygonArray, sessionSet, fiberIndex, fiberPerimeterExclusionArea, secondPhaseBypassArea, cancellationToken);
            // Empty per-group results are dropped. Only non-empty ones are added to the list that
            // is returned.
            if (secondLayerResult.TrueAny())
            {
                firstLayerResult.AddRange(secondLayerResult);
            }
        }
        return firstLayerResult;
    }
}

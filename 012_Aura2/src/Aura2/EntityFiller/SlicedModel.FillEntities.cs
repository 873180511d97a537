/*
 * Turns per-layer polygon sets into the cached areas the slicer uses for each layer. FillEntities
 * removes the regions covered by a group's micro layers from its macro layer's infill.
 * BuildSliceGroups and BuildLayerSlices fill the per-layer caches insetAreasCache and
 * filledAreasCache from macroLayers. CreateSliceResult reads insetAreasCache, so BuildSliceGroups
 * must run before it.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.Services;
using Aura2.EntityFiller.MicroLayer;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;

namespace Aura2.EntityFiller;

public partial class SlicedModel: ISlicedModel
{
    private void FillEntities(GenerationService genService, CancellationToken token)
    {
        foreach (List<MicroLayerBase> microLayer in layerGroups)
        {
            MicroLayerMacro macro = microLayer.OfType<MicroLayerMacro>().FirstOrDefault();
            // A group with no macro layer has nothing to write back to, but it still reports the
            // same progress code so the progress count stays in step with the number of groups.
            if (macro == null)
            {
                genService.Report(42110);
                continue;
            }
            token.ThrowIfCancellationRequested();
            List<List<List<ScaledPoint>>> microInfill = microLayer
                    .SelectMany(o => o.MicroInfill).Where(o => o.TrueAny()).ToList();
            // The guard keeps Clean from running on an empty set; empty input gives an empty list.
            microInfill = microInfill.TrueAny() ? microInfill.Clean() : [];

            token.ThrowIfCancellationRequested();

            List<List<List<ScaledPoint>>> t = macro.MicroLayerInfill.TrueAny() ? macro.MicroLayerInfill.Simplify() : [];
            if (microInfill.TrueAny())
            {
                // Subtraction runs only when there is micro infill to remove; otherwise the
                // simplified macro infill is kept whole.
                t = t.Difference(microInfill);
                token.ThrowIfCancellationRequested();
            }

            // The result is scaled only when something is left, so an empty difference is stored
            // as an empty list.
            t = t.TrueAny() ? t.Scale(1000, false, 1000, 1000) : [];
            macro.SetMicroLayerInfill(t);

            genService.Report(42110);
        }
    }

    private static List<List<List<List<ScaledPoint>>>> CollectSlices(List<List<List<ScaledPoint>>> inset)
    {
        if (!inset.TrueAny())
        {
            return [];
        }

        List<List<List<ScaledPoint>>> thicks = inset.Where(i => i.TrueAny()).ToList();
        // Each non-empty polygon set is wrapped in its own one-element list, so three non-empty
        // entries give three slices of one set each.
        return thicks.Select(o => new List<List<List<ScaledPoint>>> { o }).ToList();
    }


    private void BuildSliceGroups(CancellationToken token, Action action)
    {
        ModelActionContext task = new();
        task.Token = token;
        task.OnDone = action;
        task.Model = this;
        // ToList forces the lazy BuildGroup and RefineGroup pipeline to run once for every macro
        // layer index, in index order.
        insetAreasCache = Enumerable.Range(0, macroLayers.Count)
            .Select(task.BuildGroup).Select(task.RefineGroup).ToList();
    }

    private void BuildLayerSlices(CancellationToken token, Action Update)
    {
        int sliceInsetCount = macroLayers.Count;

        SlicedModel slicedModel = this;
        slicedModel.filledAreasCache = (from o in Enumerable.Range(0, sliceInsetCount) select new List<List<List<ScaledPoint>>>()).ToList();
        for (int i = 0; i < sliceInsetCount; ++i)
        {
            token.ThrowIfCancellationRequested();
            MicroLayerMacro item = macroLayers[i];
            if (i == 0)
            {
                // The first layer has no layer below it to compare with, so its whole simplified
                // inset is used.
                filledAreasCache[i] = item.MacroLayerInset.Simplify();
                Update?.Invoke();
                continue;
            }
            List<List<List<ScaledPoint>>> tempInset = macroLayers[i - 1].MacroLayerInset;
            // A negative offset setting is clamped to zero so the lower layer's inset is never
            // shrunk.
            long offsetVal = Math.Max(0L,
                (long)Holder2183.ToLong(SingletonHolder3375.GetOffsetValue(SingletonHolder2975.GetSettings(sessionSet))));
            long width = (long)(SingletonHolder3415.GetLayerVariationCount(SingletonHolder2975.GetSettings(sessionSet)) > 0
                ? DistanceCalculator3.GetExtrusionWidth(SingletonHolder2975.GetSettings(sessionSet), MicroLayerKeyResolver.Resolve(item))
                : DistanceCalculator2.GetExtrusionWidth(SingletonHolder2975.GetSettings(sessionSet), MicroLayerKeyResolver.Resolve(item)));
            // This keeps the part of this layer that the inflated layer below does not cover, then
            // grows it by half the extrusion width. For example, a width of 400 inflates by 200,
            // and a width of 1 gives 0, which is raised to 1.
            List<List<List<ScaledPoint>>> macroNotExposed = item.MacroLayerInset
                .Difference(tempInset.Inflate(offsetVal))
                .Inflate(Math.Max(1L, width / 2));
            token.ThrowIfCancellationRequested();
            filledAreasCache[i] = macroNotExposed.Simplify();
            if (Update == null)
            {
                continue;
            }

            Update.Invoke();
        }
    }

    private LayerSet CreateSliceResult(CancellationToken token, Action onDone)
    {
        LayerBatchContext context = new();
        int sliceCount = macroLayers.Count;
        context.OnDone = onDone;
        context.Token = token;
        context.Model = this;
        // Each layer's outer list is rebuilt by ToList, so the context works on new outer lists
        // that still share the inner polygon lists.
        context.Layers = insetAreasCache.Select(o => o.ToList()).ToList();
        context.ResultLayers = Enumerable.Range(0, sliceCount).Select(context.CreateResultLayer).ToList();
        context.ExtraLayers = Enumerable.Range(0, sliceCount).Select(context.CreateExtraLayer).ToList();
        List<List<List<List<ScaledPoint>>>> referencedTops = Enumerable.Range(0, sliceCount).Select(context.CreateTopLayer).ToList();
        return new LayerSet(context.Layers, context.ResultLayers, context.ExtraLayers, referencedTops);
    }
}

/*
 * Builds the per-layer fill data for the sliced model and stores the result in workerState.
 * SliceLayers first hands every micro layer empty polygon sets, reads two depth settings and
 * collects fillable regions for each macro layer. When both depths are at or below a configured
 * constant, it takes a short path that builds workerState from copied contours and empty sets,
 * then returns. Otherwise it runs a chain of helper stages, checking cancellation between them,
 * and fills dictionaries keyed by micro layer id. It merges those dictionaries, rebuilds
 * workerState and finishes with a parallel pass over all micro layers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.Services;
using Aura2.EntityFiller.MicroLayer;
using Aura2.Geometry;

namespace Aura2.EntityFiller
{
    public partial class SlicedModel : ISlicedModel
    {
        /// <summary>
        /// Cancellation is checked between stages, so a cancelled token throws
        /// OperationCanceledException at a stage boundary. A null service only skips progress
        /// reporting.
        /// </summary>
        private void SliceLayers(GenerationService service, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The context carries the service and the layer dictionaries that later stages fill
            // and read; context.bdbn is passed to several stages and used as a delegate at the
            // end.
            var context = Holder1863.dbyw();
            context.bdbe = service;
            // Every micro layer gets three empty arrays before either path runs, so both paths
            // start from empty polygon sets.
            foreach (var microLayer in Holder1653.dbxg(this))
            {
                cancellationToken.ThrowIfCancellationRequested();
                Holder1873.dbyy(microLayer, Array.Empty<List<List<ScaledPoint>>>(), Array.Empty<List<List<ScaledPoint>>>(), Array.Empty<List<List<ScaledPoint>>>());
            }
            // Both depths come from the same session settings. Together they choose the path
            // below, and each is passed to its own stage later.
            var primaryDepth = Holder1753.dbya(SingletonHolder2975.GetSettings(sessionSet));
            var secondaryDepth = Holder1763.dbyc(SingletonHolder2975.GetSettings(sessionSet));
            // Holds one entry per macro layer in macroLayers order, so index i here lines up with
            // the geometry lists and insetAreasCache used in the loops.
            var regions = macroLayers.Select(CollectFillableRegions).ToList();
            // Short path: only when both depths are at or below the constant. None of the later
            // stages run.
            if (primaryDepth <= ConstantProvider.GetConstant(3) && secondaryDepth <= ConstantProvider.GetConstant(3))
            {
                foreach (var microLayer in Holder1653.dbxg(this))
                {
                    Holder1893.dbzc(microLayer, Holder1883.dbza(microLayer), new List<List<List<ScaledPoint>>>());
                    Holder1903.dbze(microLayer, new List<List<List<ScaledPoint>>>());
                }
                var contours = regions.Select(DelegateCache.Instance.CopyPolygons).ToList();
                var layerSet = Holder1913.dbzg(
                    regions.Select(DelegateCache.Instance.CreateEmptyPolygons).ToList(),
                    regions.Select(DelegateCache.Instance.CreateEmptyPolygonsForSkin).ToList(),
                    regions.Select(DelegateCache.Instance.CreateEmptyPolygonsForHole).ToList(),
                    regions.Select(DelegateCache.Instance.CopyPolygonsForSolid).ToList());
                var quad = Holder1923.dbzi(regions.Count);
                // The gap dictionary is empty on this path. Gap areas are only computed on the
                // long path.
                var gaps = new Dictionary<int, List<List<List<ScaledPoint>>>>();
                workerState = Holder1933.dbzk(contours, layerSet, quad, gaps, regions.Select(DelegateCache.Instance.CreateEmptyPolygonsForGap).ToList());
                // Without a service, the method returns without reporting progress.
                if (context.bdbe == null)
                {
                    return;
                }
                // Reports the number of micro layers as the progress total.
                Holder1853.dbyu(context.bdbe, Holder1653.dbxg(this).Count, StringTable.GetFormatString(42740));
                return;
            }
            cancellationToken.ThrowIfCancellationRequested();
            if (context.bdbe != null)
            {
                Holder1943.dbzm(context.bdbe, StringTable.GetFormatString(42700));
            }
            if (context.bdbe != null)
            {
                Holder1943.dbzm(context.bdbe, StringTable.GetFormatString(42700));
            }
            // The stages at this line and the next two each take this model, the token and
            // context.bdbn. The layers returned at 72 feed the stages at 78 and 85 and the final
            // workerState.
            Holder1953.dbzo(this, cancellationToken, context.bdbn);
            cancellationToken.ThrowIfCancellationRequested();
            if (context.bdbe != null)
            {
                Holder1943.dbzm(context.bdbe, StringTable.GetFormatString(42700));
            }
            Holder1963.dbzq(this, cancellationToken, context.bdbn);
            cancellationToken.ThrowIfCancellationRequested();
            if (context.bdbe != null)
            {
                Holder1943.dbzm(context.bdbe, StringTable.GetFormatString(42700));
            }
            var layers = Holder1973.dbzs(this, cancellationToken, context.bdbn);
            cancellationToken.ThrowIfCancellationRequested();
            if (context.bdbe != null)
            {
                Holder1943.dbzm(context.bdbe, StringTable.GetFormatString(42700));
            }
            // Keyed by micro layer id; the per-layer loop reads these entries as candidate bridge
            // regions.
            context.SeptenaryLayers = Holder1983.dbzu(this, layers, regions, primaryDepth, cancellationToken, context.bdbn);
            cancellationToken.ThrowIfCancellationRequested();
            if (context.bdbe != null)
            {
                Holder1943.dbzm(context.bdbe, StringTable.GetFormatString(42700));
            }
            // Created before the loops because both the first and the third loop append to it.
            context.OctonaryLayers = new Dictionary<int, List<List<List<ScaledPoint>>>>();
            var geometry = Holder1993.dbzw(this, secondaryDepth, layers, regions, cancellationToken, context.bdbn);
            cancellationToken.ThrowIfCancellationRequested();
            if (context.bdbe != null)
            {
                Holder1943.dbzm(context.bdbe, StringTable.GetFormatString(42700));
            }
            var gapLayers = new Dictionary<int, List<List<List<ScaledPoint>>>>();
            context.PrimaryLayers = new Dictionary<int, List<List<List<ScaledPoint>>>>();
            context.SecondaryLayers = new Dictionary<int, List<List<List<ScaledPoint>>>>();
            context.TertiaryLayers = new Dictionary<int, List<List<List<ScaledPoint>>>>();
            context.QuaternaryLayers = new Dictionary<int, List<List<List<ScaledPoint>>>>();
            context.QuinaryLayers = new Dictionary<int, List<List<List<ScaledPoint>>>>();
            // Start index and step come from ConstantProvider. MicroLayerIdProvider gives the id
            // that keys every dictionary below.
            for (var index = ConstantProvider.GetConstant(3); index < macroLayers.Count; index += ConstantProvider.GetConstant(0))
            {
                var layerId = MicroLayerIdProvider.darc(macroLayers[index]);
                var walls = SingletonHolder5622.bznc(Holder2003.dbzy(geometry)[index]);
                var skins = SingletonHolder5622.bznc(Holder2013.dcaa(geometry)[index]);
                var insets = SingletonHolder5622.bznc(insetAreasCache[index]);
                var gapAreas = Holder2023.dcac(this, index, regions[index], insets, walls);
                // The same gap areas go into both gapLayers and PrimaryLayers. Only gapLayers is
                // read again, in the merge loop.
                Holder2033.dcae(layerId, gapAreas, gapLayers);
                Holder2033.dcae(layerId, gapAreas, context.PrimaryLayers);
                Holder2033.dcae(layerId, walls, context.SecondaryLayers);
                Holder2033.dcae(layerId, skins, context.TertiaryLayers);
                // Overhang candidates are combined from two geometry lists at this index. They are
                // passed to Holder2073.dcam with the layer's insets, walls and skins, and stored
                // only if the result is non-empty.
                var overhangs = Holder2063.dcak(Holder2043.dcag(geometry)[index], Holder2053.dcai(geometry)[index]);
                if (SafeListExtension.TrueAny(overhangs))
                {
                    var covered = insets.Concat(walls).Concat(skins).ToList();
                    overhangs = Holder2073.dcam(overhangs, covered);
                    if (SafeListExtension.TrueAny(overhangs))
                    {
                        Holder2033.dcae(layerId, overhangs, context.QuaternaryLayers);
                    }
                }
                if (context.SeptenaryLayers.TryGetValue(layerId, out var bridges) && SafeListExtension.TrueAny(bridges))
                {
                    var occupied = insets.Concat(walls).Concat(skins).Concat(overhangs).ToList();
                    var remaining = Holder2073.dcam(bridges, occupied);
                    if (SafeListExtension.TrueAny(remaining))
                    {
                        Holder2033.dcae(layerId, remaining, context.QuinaryLayers);
                    }
                }
                // Walls and skins are appended here, and the third loop appends the combined
                // geometry for the same id.
                Holder2033.dcae(layerId, walls.Concat(skins).ToList(), context.OctonaryLayers);
            }
            // For each id, this collects the gap, wall, skin, overhang and bridge entries. An
            // empty collection yields an empty list without calling Holder0132.bzoc.
            context.SenaryLayers = new Dictionary<int, List<List<List<ScaledPoint>>>>();
            for (var index = ConstantProvider.GetConstant(3); index < macroLayers.Count; index += ConstantProvider.GetConstant(0))
            {
                var layerId = MicroLayerIdProvider.darc(macroLayers[index]);
                var collected = new List<List<List<ScaledPoint>>>();
                Holder2083.dcao(gapLayers, layerId, collected);
                Holder2083.dcao(context.SecondaryLayers, layerId, collected);
                Holder2083.dcao(context.TertiaryLayers, layerId, collected);
                Holder2083.dcao(context.QuaternaryLayers, layerId, collected);
                Holder2083.dcao(context.QuinaryLayers, layerId, collected);
                context.SenaryLayers[layerId] = SafeListExtension.TrueAny(collected) ? Holder0132.bzoc(collected) : new List<List<List<ScaledPoint>>>();
            }
            for (var index = ConstantProvider.GetConstant(3); index < macroLayers.Count; index += ConstantProvider.GetConstant(0))
            {
                // Combines four geometry lists at this index into one set for OctonaryLayers.
                var filled = Holder0132.bzoc(Holder2013.dcaa(geometry)[index].Concat(Holder2043.dcag(geometry)[index]).Concat(Holder2003.dbzy(geometry)[index]).Concat(Holder2053.dcai(geometry)[index]).ToList());
                Holder2033.dcae(MicroLayerIdProvider.darc(macroLayers[index]), filled, context.OctonaryLayers);
            }
            // context.bdbn serves as the selector that maps each macro layer to a polygon set.
            var macroRegions = macroLayers.Select<MicroLayerMacro, List<List<List<ScaledPoint>>>>(context.bdbn).ToList();
            // Replaces whatever workerState the earlier code set, using the infill copies of the
            // regions, the stage outputs, the geometry and the bridge map.
            workerState = Holder1933.dbzk(
                regions.Select(DelegateCache.Instance.CopyPolygonsForInfill).ToList(),
                Holder1913.dbzg(Holder2093.dcaq(layers), Holder2103.dcas(layers), Holder2113.dcau(layers), Holder2123.dcaw(layers)),
                Holder2133.dcay(geometry),
                Holder2143.dcba(context.SeptenaryLayers),
                macroRegions);
            cancellationToken.ThrowIfCancellationRequested();
            if (context.bdbe != null)
            {
                Holder1943.dbzm(context.bdbe, StringTable.GetFormatString(42700));
            }
            // context.bdbn runs once per micro layer, possibly on several threads at once. The
            // token cancels the loop, and the thread count is capped at the processor count.
            Parallel.ForEach<MicroLayerBase>(Holder1653.dbxg(this), new ParallelOptions { CancellationToken = cancellationToken, MaxDegreeOfParallelism = Environment.ProcessorCount }, context.bdbn);
        }
    }
}

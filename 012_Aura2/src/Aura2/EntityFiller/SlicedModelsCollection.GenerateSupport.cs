/*
 * Attaches support islands to print layers, builds the first layer's brim and skirt outlines,
 * groups print layers by Z into layer macros and trims trailing empty layers. GenerateSupportAsync
 * loads every print layer, optionally locks model bases to a global bounding box, attaches
 * supports read from per-filament load handles and then hands the layers to GenerateSupportModels.
 * BuildBrimPaths and BuildSkirtPaths each take a list of perimeter polygons and return it,
 * possibly extended, and both store their result on the first print layer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Numerics;
using System.Threading;
using System.Threading.Tasks;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.Services;
using Aura2.SettingsDB.Models;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.PostProcessors.Blocks;
using Aura2.LayersStruct.PrintLayerFirst;
using Aura2.SettingsDB.Factory;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;

namespace Aura2.EntityFiller;

public partial class SlicedModelsCollection
{
    /// <summary>
    /// Runs the island assignment with a token that can never be cancelled.
    /// </summary>
    private static void AssignSupportLayers(List<IPrintLayer> printLayers, List<SupportLayerData> supportLayers)
    {
        AssignSupportIslands(printLayers, supportLayers, CancellationToken.None);
    }

    private static void AssignSupportIslands(List<IPrintLayer> printLayers, List<SupportLayerData> supportLayers, CancellationToken token)
    {
        // A null list is a no-op, and an empty list simply produces no groups.
        if (supportLayers == null)
        {
            return;
        }

        token.ThrowIfCancellationRequested();

        // ToDictionary throws if two print layers yield the same height key, so each layer's
        // height key must be unique.
        var printLayersByHeight = printLayers.ToDictionary(DelegateCache.Instance.GetPrintLayerLongHeight);
        foreach (var layerGroup in supportLayers.GroupBy(DelegateCache.Instance.GetSupportLayerIndex))
        {
            token.ThrowIfCancellationRequested();

            // Every support group must have a print layer with a matching height key; a group
            // without one aborts the whole assignment.
            if (!printLayersByHeight.TryGetValue(layerGroup.Key, out var printLayer))
            {
                throw new InvalidOperationException(StringTable.GetFormatString(43030));
            }

            // If any entry in the group carries data, all distinct entries are kept; otherwise
            // only one is kept, so three data-less duplicates collapse to a single entry.
            var layerData = layerGroup.Any(DelegateCache.Instance.HasSupportLayerData)
                ? layerGroup.Distinct().ToList()
                : new List<SupportLayerData> { layerGroup.First() };

            // Each of the three island kinds is flattened across all kept entries and is passed on
            // only when the flattened list is non-empty.
            var layerSupports = layerData.SelectMany(DelegateCache.Instance.GetSupportLayerIslandsA).ToList();
            var interfaceSupports = layerData.SelectMany(DelegateCache.Instance.GetSupportLayerIslandsB).ToList();
            var supportCache = layerData.SelectMany(DelegateCache.Instance.GetSupportLayerIslandsC).ToList();

            if (layerSupports.TrueAny())
            {
                StaticSlot081.ddhq(printLayer, layerSupports);
            }

            if (interfaceSupports.TrueAny())
            {
                StaticSlot082.ddhs(printLayer, interfaceSupports);
            }

            if (supportCache.TrueAny())
            {
                StaticSlot083.ddhu(printLayer, supportCache);
            }
        }
    }

    [ExcludeFromCodeCoverage]
    public async Task GenerateSupportAsync(List<List<SupportLayerData>> supportLayers , GenerationService generationData, BoundingBox? globalBoundingBox, CancellationToken token = default)
    {
        var generationService = generationData;

        token.ThrowIfCancellationRequested();

        var printLayerIds = entityFillerHelper.GetPrintLayerIds();
        
        // The layers are fetched concurrently; Task.WhenAll returns results in the order of the
        // ids, so the list keeps the id order.
        var printLayers =  (await Task.WhenAll(printLayerIds.Select(async id =>
        {
            var printLayer = await entityFillerHelper.GetPrintLayerOnlyPrintLayerAsync(id, token);
            return printLayer;
        }))).ToList();
        
        token.ThrowIfCancellationRequested();

        // The layers are loaded before this check, but with no support layers, base locking,
        // support attachment and model generation are all skipped.
        if (!supportLayers.TrueAny())
        {
            return;
        }

        // Every island of every model in every layer is locked to the bounding box's ZMin.
        if (globalBoundingBox is not null)
        {
            foreach (var dictionary in printLayers)
            {
                token.ThrowIfCancellationRequested();
                LockModelBase(dictionary, globalBoundingBox);
            }
        }

        AttachSupports(printLayers);

        // Supports must be attached before the support models are generated from the same layers.
        GenerateSupportModels(printLayers, supportLayers, token);
        return;
        void LockModelBase(KeyValuePair<int, List<IModelPrintLayer>> firstModel, BoundingBox firstModelBbox)
        {
            foreach (var model in firstModel.Value)
            {
                model.GetGeometryOfAllIslands().ForEach(poly => poly.LockModelBase(firstModelBbox.ZMin));
            }
        }

        void AttachSupports(List<KeyValuePair<int, List<IModelPrintLayer>>> modelsDict)
        {
            foreach (var dictionary in printLayers)
            {
                token.ThrowIfCancellationRequested();

                // The same load handles are read again for each print layer, one handle per
                // filament setting id, and only handles whose InitializeLoad is true are used.
                foreach (var settingId in sessionSet.SessionFilamentsSettingsIdCollection)
                {
                    var longHandle = (SlicedModelLoadHandleData) entityFillerHelper.GetLoadHandle("SlicedSupportKeyPoint", settingId);

                    var init = longHandle.InitializeLoad;
                    if (init.HasValue && init.Value)
                    {
                        var slicedSupportLayersCollection = (SerializableHandlingFile) longHandle.Get("SlicedSupportLayer");
                        // Each entry of the stored collection is cast to a list of support islands
                        // and flattened; an entry of any other type raises InvalidCastException.
                        var layerSupports = slicedSupportLayersCollection.Select(a => (List<ISupportIsland>) a).SelectMany(b => b).ToList();
                        List<ISupportIsland> interfaceSupports = new List<ISupportIsland>();

                        // Interface and cached supports are optional on the handle; when absent
                        // their lists stay empty and nothing is applied for them.
                        if (longHandle.ContainName("SlicedSupportInterfaceLayer"))
                        {
                            var slicedSupportInterfaceLayersCollection = (SerializableHandlingFile) longHandle.Get("SlicedSupportInterfaceLayer");
                            interfaceSupports = slicedSupportInterfaceLayersCollection.Select(a => (List<ISupportIsland>) a).SelectMany(b => b)
                                .ToList();
                        }

                        List<ISupportIsland> supportCache = new List<ISupportIsland>();
                        if (longHandle.ContainName("SlicedCachedSupports"))
                        {
                            var slicedSupportCachesCollection = (SerializableHandlingFile) longHandle.Get("SlicedCachedSupports");
                            supportCache = slicedSupportCachesCollection.Select(a => (List<ISupportIsland>) a).SelectMany(b => b).ToList();
                        }

                        // Normal and cached supports are gated by EnableSupport, while interface
                        // supports are gated by InterfaceEnable.
                        if (layerSupports.TrueAny() && generationService.GenerationSettingSet.SupportGenerationSettingSet.EnableSupport.Value)
                        {
                            ApplySupports.ApplyNormalSupport(dictionary, layerSupports);
                        }

                        if (interfaceSupports.TrueAny() && generationService.GenerationSettingSet.SupportGenerationSettingSet.InterfaceEnable.Value)
                        {
                            ApplySupports.ApplyInterfaceSupport(dictionary, interfaceSupports);
                        }

                        if (supportCache.TrueAny() && generationService.GenerationSettingSet.SupportGenerationSettingSet.EnableSupport.Value)
                        {
                            ApplySupports.ApplyCacheSupport(dictionary, supportCache);
                        }
                    }
                }
            }
        }
    }

    private List<List<List<ScaledPoint>>> BuildBrimPaths(List<IPrintLayer> printLayer,
        List<List<List<ScaledPoint>>> brimSelectPart, List<List<List<ScaledPoint>>> brimFirstSelectPart,
        List<List<List<ScaledPoint>>> brimPerimeterPoints, List<List<List<ScaledPoint>>> firstLayerPolysForBrim,
        CancellationToken token)
    {
        // With brim disabled the incoming perimeter list is returned unchanged and no auxiliary
        // perimeter is set.
        if (!sessionSet.IfNeedBrim())
        {
            return brimPerimeterPoints;
        }

        // BaseFirst mode starts from brimFirstSelectPart; any other mode starts from
        // brimSelectPart.
        var zeroLayerPolys =
            sessionSet.FirstLayerValue() == (int) FirstLayerValue.BaseFirst
                ? brimFirstSelectPart
                : brimSelectPart;
        // When first-layer polygons exist, the starting polygons are replaced with ones rebuilt
        // from the first print layer, and each support and interface island on that layer is
        // combined with firstLayerPolysForBrim by ApplyBooleanArea and unioned in.
        if (firstLayerPolysForBrim.TrueAny())
        {
            zeroLayerPolys = StaticSlot085.ddhy(this, StaticSlot084.ddhw(printLayer[0])).Select(FilterFirstIsland).ToList();
            foreach (var supportIsland in printLayer[0].GetLayerSupport().Concat(printLayer[0].GetLayerSupportInterface()))
            {
                zeroLayerPolys = AuraAlgo.PolygonsUnion(zeroLayerPolys,
                    Holder1952.ApplyBooleanArea(new List<List<List<ScaledPoint>>> { IslandPointCollector.dalm(supportIsland) },
                        firstLayerPolysForBrim, 0, true, true));
            }
        }

        // With no polygons to surround, the method returns before creating a brim or setting the
        // auxiliary perimeter.
        if (!zeroLayerPolys.TrueAny())
        {
            return brimPerimeterPoints;
        }

        var brim = StaticSlot086.ddia(entityFillerHelper, sessionSet, GetModelBrim, zeroLayerPolys);
        // The brim masks are merged only in the first-layer case, where support islands were
        // folded into the outline.
        if (firstLayerPolysForBrim.TrueAny() && brim != null)
        {
            ApplyModelBrim(brim, printLayer[0], token);
        }

        List<List<List<ScaledPoint>>>? brimPoints = brim != null ? StaticSlot088.ddie(brim) : null;

        // Enumerable.Union compares these inner lists by reference, so it appends the brim's
        // polygon lists that are not already the same instances.
        if (brimPoints.TrueAny())
        {
            brimPerimeterPoints = brimPerimeterPoints.Union(brimPoints).ToList();
        }

        // This runs even when brim is null, so the layer's auxiliary perimeter is then set to
        // null.
        printLayer[0].SetAuxiliaryPerimeter(brim);

        return brimPerimeterPoints;
    }

    /// <summary>
    /// Builds a blocking area from the layer's support and interface islands plus a second set of
    /// layer polygons, each processed with its own settings-derived value, adds the model area, and
    /// merges all brim mask segments against it.
    /// </summary>
    private void ApplyModelBrim(IModelBrim modelBrim, IPrintLayer printLayer, CancellationToken token)
    {
        var supportArea = AuraAlgo.PolygonsUnion(
            StaticSlot091.ddik(printLayer.GetLayerSupport().Concat(printLayer.GetLayerSupportInterface()),
                SingletonHolder1867.cvku(SingletonHolder2975.GetSettings(sessionSet)), token),
            StaticSlot091.ddik(StaticSlot077.ddhi(printLayer), BoundsA.cuhc(SingletonHolder2975.GetSettings(sessionSet)), token));
        var maskArea = AuraAlgo.PolygonsUnion(StaticSlot085.ddhy(this, StaticSlot084.ddhw(printLayer)), supportArea);

        List<List<List<Segment>>> brimMasks = modelBrim.BrimMaskPolys;
        List<List<Segment>> mergedMask = StaticSlot092.ddim(brimMasks.SelectMany(a => a), maskArea,
            DistanceProvider.GetDistance(SingletonHolder2975.GetSettings(sessionSet)),
            SingletonHolder3365.byvs(opo.cuuw(SessionMapper.cuuu(sessionSet)).Total),
            SingletonHolder3365.byvs(opp.cuuy(SessionMapper.cuuu(sessionSet)).Total), token);

        // After clearing, BrimMaskPolys holds exactly one entry, the merged mask.
        modelBrim.BrimMaskPolys.Clear();
        modelBrim.BrimMaskPolys.Add(mergedMask);
    }

    private List<List<List<ScaledPoint>>> BuildSkirtPaths(List<IPrintLayer> printLayer,
        List<List<List<ScaledPoint>>> brimPerimeterPoints, List<List<List<ScaledPoint>>> outCratePoints)
    {
        // A skirt is built only when enabled and there are brim perimeter points to surround;
        // otherwise the input list is returned unchanged and no skirt is set.
        if (!sessionSet.IfNeedSkirt() || !brimPerimeterPoints.TrueAny())
        {
            return outCratePoints;
        }

        var skirt = entityFillerHelper.CreateSkirtModelMacro(sessionSet, GetModelSkirt,
            brimPerimeterPoints);
        if (skirt != null)
        {
            // Reverses the skirt's path points in place when it has any.
            skirt.GetPathPoints()?.Reverse();
        }

        List<List<List<ScaledPoint>>>? skirtPoints = skirt != null ? skirt.ConvertIslandToPolygons() : null;

        if (skirtPoints.TrueAny())
        {
            outCratePoints = outCratePoints.Union(skirtPoints).ToList();
        }

        // Called even when skirt is null, which sets a null skirt on the first layer.
        printLayer[0].SetSkirt(skirt);
        return outCratePoints;
    }

    /// <summary>
    /// GroupBy keeps the order in which each Z value first appears, so the macros follow the input
    /// layer order.
    /// </summary>
    private List<PrintLayerMacro> GeneratePrintLayersMacro(List<IPrintLayer> printLayers)
    {
        //按照设置生成层
        var dictTest = printLayers.GroupBy(a => a.Z);
        var ret = new List<PrintLayerMacro>();
        //生成打印层列表
        foreach (var layers in dictTest)
        {
            var printZ = layers.Key;
            // For example, with a first layer height of 0.3 and a thickness of 0.2, Z 0 gives
            // height 0.3 and print height 0.3, while Z 5 gives height 0.2 and print height 0.2 * 5
            // + 0.3 = 1.3.
            var layerHeight = (printZ == 0 ? sessionSet.FirstLayerHeight() : sessionSet.LayerThickness());
            var printHe = (printZ == 0 ? sessionSet.FirstLayerHeight() : sessionSet.LayerThickness() * printZ + sessionSet.FirstLayerHeight());
            var print = new List<IPrintLayer>();
            // Copies the group's layers into a list so the macro receives a list rather than the
            // grouping.
            foreach (var printLayer in layers)
            {
                print.Add(printLayer);
            }

            ret.Add(layerStructFactory.CreatePrintLayerMacro(printZ, layerHeight, printHe, print));
        }

        return ret;
    }

    private void TrimEmptyLayers(List<IPrintLayer> printLayers)
    {
        // Walks back from the last layer and removes layers while IsEmpty is true throughout,
        // stopping at the first non-empty one; for example [A, empty, empty] becomes [A], and an
        // all-empty list becomes empty.
        for (var layer = printLayers.Count - 1; layer >= 0; layer--)
        {
            if (!printLayers[layer].IsEmpty().TrueAll())
            {
                break;
            }

            printLayers.Remove(printLayers[layer]);
        }
    }
}

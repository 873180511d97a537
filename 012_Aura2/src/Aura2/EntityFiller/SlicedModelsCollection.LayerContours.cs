/*
 * Turns per-model sliced contours into merged per-layer contour sets and builds support islands
 * and model print layers from them. GenerateLayerContours reads two widths from the session
 * settings, then calls BuildMicroLayerContours once per Z value. That method gathers each model's
 * variant for the layer and offsets every contour loop two ways, outward for nozzle paths and
 * inward for raw paths. The async overloads run the same synchronous pass on a thread-pool thread.
 * AddSupportIslands separately splits a support layer's contours against its brim support shape
 * into brim islands and fat roofs.
 */
using Aura2;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.Services;
using Aura2.EntityFiller.MicroLayer;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.LayersStruct.PrintLayerFirst;
using Aura2.SettingsDB.Models;

namespace Aura2.EntityFiller;

public partial class SlicedModelsCollection
{
    private async Task<Dictionary<int, List<IModelPrintLayer>>> CreateModelPrintLayersAsync(
        ISlicedModel model,
        Dictionary<int, List<List<List<ScaledPoint>>>> modelNozzleContours,
        GenerationService generationService,
        BoundingBox blockArea,
        CancellationToken cancellationToken = default)
    {
        // The factory receives the model, its per-layer nozzle contours, the generation service,
        // the session settings and the block area, and returns a builder whose BuildAsync produces
        // the layer map keyed by int.
        var call = layerStructFactory.CreateModelLlayer(model, modelNozzleContours, generationService, sessionSet, blockArea, cancellationToken);
        var result = await call.BuildAsync();
        return await call.BuildAsync();
    }

    /// <summary>
    /// Dispatches the raw slicing geometry to the async pipeline on a background thread.
    /// This is the non-blocking version of GenerateLayerContours.
    /// </summary>
    public Task<List<MicroLayerContours>> GenerateLayerContoursAsync(List<int> layerZValues)
    {
        return GenerateLayerContoursAsync(layerZValues, CancellationToken.None, onLayerCompleted: null);
    }

    public Task<List<MicroLayerContours>> GenerateLayerContoursAsync(
        List<int> layerZValues, 
        CancellationToken cancellationToken, 
        Action? onLayerCompleted = null)
    {
        // Offload heavy geometry iteration to a true background thread.
        return Task.Run(() =>
        {
            var layerContoursList = GenerateLayerContours(layerZValues);
            onLayerCompleted?.Invoke();
            return layerContoursList;
        }, cancellationToken);
    }

    public List<MicroLayerContours> GenerateLayerContours(
        List<int> layerZValues)
    {
        // Both widths are computed once per call from the settings DPI and reused for every layer
        // and every model.
        int contourWidth = (int)(ConstantProvider.NumericConstants(181) * SingletonHolder3375.GetDpi(SingletonHolder2975.GetSettings(sessionSet)));
        int overhangExtraBeyondSupport = SingletonHolder3375.GetDpi(SingletonHolder2975.GetSettings(sessionSet)) + (int)(SingletonHolder3395.GetOverhangExtraBeyondSupport(SingletonHolder2975.GetSettings(sessionSet)) * ConstantProvider.NumericConstants(149));

        List<MicroLayerContours> layerContoursList = [];

        for (int i = 0; i < layerZValues.Count; i++)
        {
            var layerIndex = i;
            
            // Output order and count match layerZValues. Entry n gets index n and Z value
            // layerZValues[n], so an input of [100, 250] gives indexes 0 and 1 with those Z
            // values.
            var layerContour = BuildMicroLayerContours(layerIndex, layerZValues[layerIndex], contourWidth, overhangExtraBeyondSupport);

            layerContoursList.Add(layerContour);
        }

        return layerContoursList;
    }

    private void AddSupportIslands(SupportLayerData layer, List<List<List<ScaledPoint>>> nozzleContoursInPrintOrder, BoundingBox blockArea)
    {
        bool isBrim = SingletonHolder1557.GetPrinterType(SingletonHolder2975.GetSettings(sessionSet)) == CommonPrinter.GetCommonPrinterEnum.BRIM;

        // The intersection with the brim support shape is computed only when that shape has
        // content. Otherwise the split is empty and the contours pass through unchanged.
        var splitResult = layer.BrimSupportsShape.TrueAny()
            ? Holder1972.IntersectArea(nozzleContoursInPrintOrder, layer.BrimSupportsShape)
            : [];


        var uncuttedUnchangedToMachineForm = splitResult.TrueAny()
            ? Holder1952.ApplyBooleanArea(nozzleContoursInPrintOrder, splitResult, 0, true, true)
            : nozzleContoursInPrintOrder;

        var layerSupportContourWithShapes = isBrim ? layer.BrimSupportsShape : null;

        // Islands from the remainder are tagged Brim. The brim support shape and its hole are
        // passed only when the printer type is BRIM, and null otherwise.
        layer.supportIslands = PrintLayerServices.BuildSupportIslands(entityFillerHelper, sessionSet, uncuttedUnchangedToMachineForm, layer.index, layer.Z, SupportIslandType.Brim, blockArea, LayerCountReader.GetLayerCount(layer), false, layerSupportContourWithShapes, (isBrim ? layer.TrueBrimSupportsShapeHole : null));

        if (splitResult.TrueAny())
        {
            // The part that overlaps the brim support shape is appended to the existing fatRoofs
            // rather than replacing them.
            layer.fatRoofs.AddRange(PrintLayerServices.BuildSupportIslands(entityFillerHelper, sessionSet, splitResult, layer.index, layer.Z, SupportIslandType.FatRoof, blockArea, LayerCountReader.GetLayerCount(layer), false, layerSupportContourWithShapes, (isBrim ? layer.TrueBrimSupportsShapeHole : null)));
        }
    }

    private List<List<ScaledPoint>> FilterFirstIsland(List<List<ScaledPoint>> nozzleContoursInPrintOrder)
    {
        // Unless KeepAllIslands is set, only the first contour survives. First() throws if the
        // list is empty.
        return !IslandSettings.KeepAllIslands(SingletonHolder2975.GetSettings(sessionSet)) ? [nozzleContoursInPrintOrder.First()] : nozzleContoursInPrintOrder;
    }

    private IModelBrim GetModelBrim()
    {
        // The brim and skirt factories get the same setting from GetBrimUseOneBuildToMachine.
        return PrintLayerFirstServices.CreateModelBrim(layerStructFactory, sessionSet, OffsetProvider.GetBrimUseOneBuildToMachine(SingletonHolder2975.GetSettings(sessionSet)));
    }

    private IModelSkirt GetModelSkirt()
    {
        return PrintLayerFirstServices.CreateModelSkirt(layerStructFactory, sessionSet, OffsetProvider.GetBrimUseOneBuildToMachine(SingletonHolder2975.GetSettings(sessionSet)));
    }

    private MicroLayerContours BuildMicroLayerContours(
        int layerIndex,
        int layerZ,
        int contourWidth,
        int overhangExtraBeyondSupport)
    {

        var microLayerContours = new MicroLayerContours()
        {
            Index = layerIndex,
            contours = [],
            nozzleContours = [],
            nozzleContoursRaw = [],
            ZValue = layerZ
        };

        foreach (var model in Models)
        {
            var variants = model.GetMicroLayerContours();

            // SingleOrDefault throws if a model has two variants with the same index. A model with
            // no variant for this layer adds nothing.
            var activeVariant = variants.SingleOrDefault(m => m.i == layerIndex);

            if (activeVariant == null)
            {
                continue;
            }

            if (activeVariant.contoursClonered.TrueAny())
            {
                microLayerContours.contours.AddRange(activeVariant.contoursClonered);

                foreach (var loop in activeVariant.contoursClonered)
                {
                    // The positive contourWidth produces the nozzle path pieces that go into
                    // nozzleContours.
                    var out_p = SingletonHolder2865.ToNestedPaths(CutterAServices.SplitPathSegmentsOutsideTheirDirectionOfNHouse(
                        loop, 
                        contourWidth, 
                        ConstantProvider.GetConstant(2), 
                        false
                    ));

                    if (out_p.Any())
                    {
                       
                        microLayerContours.nozzleContours.AddRange(out_p);
                       
                    }

                    // The same loop is offset again with the negated overhang value, and the
                    // result goes into nozzleContoursRaw instead.
                    var offset_p = SingletonHolder2865.ToNestedPaths(CutterAServices.SplitPathSegmentsOutsideTheirDirectionOfNHouse(
                        loop, 
                        -overhangExtraBeyondSupport, 
                        ConstantProvider.GetConstant(2), 
                        false
                    ));

                    if (offset_p.Any())
                    {
                        microLayerContours.nozzleContoursRaw.AddRange(offset_p);
                    }
                }
            }

            if (!Holder2392.IsNullOrEmpty(activeVariant.ModelLayer))
            {
                // The first non-empty ModelLayer is taken as is. Each later one is merged into
                // what has been gathered so far, so the result spans all models in Models order.
                microLayerContours.ContoursSpecial = Holder2392.IsNullOrEmpty(microLayerContours.ContoursSpecial)
                    ? activeVariant.ModelLayer
                    : SelfInstanceHolder249.Merge(microLayerContours.ContoursSpecial, activeVariant.ModelLayer);
            }
        }

        return microLayerContours;
    }
}

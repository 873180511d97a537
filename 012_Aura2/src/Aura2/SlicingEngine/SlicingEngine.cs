/*
 * Drives slicing and G-code generation. The public entry points check the session settings, build
 * a memento bundle, wrap parts in triangle meshes and pass them to the core GenerateInternalAsync
 * overload. That overload slices each model into layers and micro-layer contours, builds layer
 * structures through a per-run factory, and hands them to GFactory, which writes G-code and
 * returns a summary. The last model list is kept in triangleModels so RegenerateBlocksToAsync can
 * run again without new parts. Failures inside the try blocks come back as the tuple's exception,
 * while cancellation checks outside them throw.
 */
using System.Diagnostics;
using System.Numerics;
using System.Runtime.ExceptionServices;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Aura.Engine.Util.Services;
using Aura2.EntityFiller;
using Aura2.EntityFiller.MicroLayer;
using Aura2.LayersStruct;
using Aura2.LayersStruct.BlockFactory;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.PostProcessors.Blocks;
using Aura2.PostProcessors.Time;
using Aura2.Settings;
using Aura2.Settings.Memento;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;

namespace Aura2.SlicingEngine;

public partial class SlicingEngine : ISlicingEngine, IGenerationResultBuilder
{
    private Sk3TimingCalibration timingCalibration;

    /// <summary>
    /// These collaborators are created once in the constructor and shared by every generation run
    /// on this instance.
    /// </summary>
    private readonly IEntityFillerFactory entityFillerFactory;
    private readonly ILayerStructFactory layerStructFactory;
    private readonly IBlockFactory blockFactory;
    private readonly PolygonOptimizer polygonOptimizer;
    private readonly InsetFiberHelper insetFiberHelper;
    private readonly InsetPlasticHelper insetPlasticHelper;
    private readonly InfillHelperUtil infillHelperUtil;
    private readonly InfillHelperPlastic infillHelperPlastic;
    private readonly InfillHelperFiber infillHelperFiber;
    private readonly UtilHelpers utilHelpers;
    private readonly ISupportHelperWrapper supportHelperWrapper;
    private readonly IPPBlocksBuilderHelperWrapper ppBlocksBuilderHelperWrapper;
    private readonly IEntityFillerHelperWrapper entityFillerHelper;
    /// <summary>
    /// Models from the latest core run, which RegenerateBlocksToAsync reuses; replaced only when a
    /// different list instance is passed in.
    /// </summary>
    private List<ITriangleModel> triangleModels;
    private GenerationState2 generationState;

    public Sk3TimingCalibration Sk3TimingCalibration
    {
        get => timingCalibration;
        set => timingCalibration = value;
    }
    /// <summary>
    /// Builds the helpers in dependency order: the optimizer, inset and infill helpers must exist
    /// before UtilHelpers, SupportHelperWrapper and EntityFillerHelperWrapper receive them, or
    /// those would be given null fields.
    /// </summary>
    public SlicingEngine()
    {
        polygonOptimizer = new PolygonOptimizer();
        insetFiberHelper = new InsetFiberHelper(polygonOptimizer);
        insetPlasticHelper = new InsetPlasticHelper();
        infillHelperUtil = new InfillHelperUtil();
        infillHelperPlastic = new InfillHelperPlastic(infillHelperUtil);
        infillHelperFiber = new InfillHelperFiber(infillHelperUtil);
        utilHelpers = new UtilHelpers(insetPlasticHelper, infillHelperUtil, infillHelperPlastic, insetFiberHelper, infillHelperFiber, polygonOptimizer);
        supportHelperWrapper = new SupportHelperWrapper(insetPlasticHelper, infillHelperPlastic);
        entityFillerFactory = new EntityFillerFactory();
        blockFactory = new BlockFactory();
        ppBlocksBuilderHelperWrapper = new PPBlocksBuilderHelperWrapper();
        layerStructFactory = new LayerStructFactory();
        entityFillerHelper = new EntityFillerHelperWrapper(utilHelpers, supportHelperWrapper, layerStructFactory);
    }

    /// <inheritdoc />
    public Task<(IGenerationResult Result, Exception Exception)> GenerateAsync(SessionSet sessionSet,
        List<Part> parts,
        GenerationService generationData,
        CancellationToken ct,
        IGenerationResultBuilder rb = null,
        SlicingRuntimeOptions? runtimeOptions = null)
    {
        // Passes null as the G-code writer, so the header is not written and the caller gets only
        // the built result object.
        return GenerateInternalAsync(
            sessionSet,
            parts,
            generationData,
            ct,
            rb,
            null,
            runtimeOptions
        );
    }

    /// <summary>
    /// Generates gcode from given parts.
    /// </summary>
    /// <param name="sessionSet">Session settings needed for processing files.</param>
    /// <param name="parts">Parts presenting the model.</param>
    /// <param name="generationData">Service for loading data from db and other generation stuff</param>
    /// <param name="gCodeWriter">Text writer to wich the printer gcode should be written</param>
    /// <param name="ct">Cancellation token</param>
    /// <param name="runtimeOptions">Options definig some options</param>
    public async Task<(GenerationSummary Result, Exception Exception)> GenerateToAsync(SessionSet sessionSet,
        List<Part> parts,
        GenerationService generationData,
        TextWriter? gCodeWriter,
        CancellationToken ct,
        SlicingRuntimeOptions? runtimeOptions = null)
    {
        // Cancellation here throws to the caller instead of being returned in the tuple.
        ct.ThrowIfCancellationRequested();

        string mentologCapture;
        RawMementoBundle mementoBundle;
        List<ITriangleModel> models;
        try
        {
            // A missing session set is reported as a profile-load error and returned as the
            // tuple's exception.
            if (sessionSet == null)
                throw new InvalidProfileLoadedException("preprint", "inkjet.preprint.", null);

            mentologCapture = MentoLog.GetRecentLogs();
            var mementoBundleResult = MementoCreator.CreateBundle(sessionSet);
            // Rethrows the bundle's failure with its original stack trace, so the catch below
            // returns it unchanged.
            if (mementoBundleResult.Exception != null)
                ExceptionDispatchInfo.Capture(mementoBundleResult.Exception).Throw();
            mementoBundle = mementoBundleResult.Model;
        }
        catch (Exception exception)
        {
            return (null, exception);
        }

        ct.ThrowIfCancellationRequested();

        // Meshes here use slicing depth -1 and no optimizer argument, unlike the private parts
        // overload, which uses the session's depth and optimizer setting.
        models = await PrepareTriangleModelsAsync(parts, sessionSet, ct);
        if (!models.Any())
            return (null, new InvalidOperationException("No parts to generate"));

        // The memento bundle from the core run is discarded; only the summary and the error go
        // back.
        var (generationSummary, _, generationException) = await GenerateInternalAsync(sessionSet, models, generationData, gCodeWriter, ct, runtimeOptions);
        return (generationSummary, generationException);
    }

    public async Task<(GenerationSummary Result, Exception Exception)> RegenerateBlocksToAsync(
        GenerationService generationData,
        TextWriter? gCodeWriter,
        CancellationToken ct,
        SlicingRuntimeOptions? runtimeOptions = null)
    {
        // Depends on triangleModels from an earlier core run; before any run it reports that there
        // are no parts.
        if (triangleModels == null || !triangleModels.Any())
            return (null, new InvalidOperationException("No parts to generate"));

        // Uses the settings carried by generationData, since this path receives no session set of
        // its own.
        var (generationSummary, _, generationException) = await GenerateInternalAsync(
            generationData.SessionSet,
            triangleModels,
            generationData,
            gCodeWriter,
            ct,
            runtimeOptions
        );
        return (generationSummary, generationException);
    }

    /// <summary>
    /// Repeats the checks of GenerateToAsync, then wraps the summary and memento bundle in an
    /// IGenerationResult.
    /// </summary>
    private async Task<(IGenerationResult Result, Exception Exception)> GenerateInternalAsync(SessionSet sessionSet,
        List<Part> parts,
        GenerationService generationData,
        CancellationToken ct,
        IGenerationResultBuilder rb,
        TextWriter? gCodeWriter,
        SlicingRuntimeOptions? runtimeOptions)
    {
        ct.ThrowIfCancellationRequested();

        string mentologCapture;
        RawMementoBundle mementoBundle;
        List<ITriangleModel> models;
        try
        {
            if (sessionSet == null)
                throw new InvalidProfileLoadedException("preprint", "inkjet.preprint.", null);

            mentologCapture = MentoLog.GetRecentLogs();
            var mementoBundleResult = MementoCreator.CreateBundle(sessionSet);
            if (mementoBundleResult.Exception != null)
                ExceptionDispatchInfo.Capture(mementoBundleResult.Exception).Throw();
            mementoBundle = mementoBundleResult.Model;
        }
        catch (Exception exception)
        {
            return (null, exception);
        }

        ct.ThrowIfCancellationRequested();

        // The optimizer flag is true only when PolygonOptimizerOption exists and is not disabled;
        // a null option turns it off.
        models = parts.Select(new Func<Part, ITriangleModel>(m => new TriangleMesh(m, sessionSet.GetSlicingDepth(),
            sessionSet.GCode.PolygonOptimizerOption != null && !sessionSet.GCode.PolygonOptimizerOption.IsDisabled))
            ).ToList();
        if (!models.Any())
            return (null, new InvalidOperationException("No parts to generate"));

        var (generationSummary, generationMementoBundle, generationException) = await GenerateInternalAsync(
            sessionSet,
            models,
            generationData,
            gCodeWriter,
            ct,
            runtimeOptions
        );
        // On failure no builder is called and only the exception is returned.
        if (generationException != null)
            return (null, generationException);

        // A caller-supplied builder takes precedence over the default GenerationResult.Builder.
        var generationResult = rb != null
            ? rb.Build(generationSummary, generationMementoBundle)
            : new GenerationResult.Builder().Build(generationSummary, generationMementoBundle);
        return (generationResult, null);
    }

    /// <summary>
    /// Creates a mask mesh with an empty name from the mask part, after a cancellation check.
    /// </summary>
    private ITriangleMask BuildTriangleMask(MaskPart maskPart, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();

        TriangleMask triangleMask = TriangleMesh.CreateMask(string.Empty, maskPart);

        return triangleMask;
    }

    /// <summary>
    /// Wraps one part in a mesh with slicing depth -1; the work completes synchronously.
    /// </summary>
    private async Task<ITriangleModel> CreateTriangleModelAsync(Part part,
        CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();

        ITriangleModel triangleMesh = new TriangleMesh(part, -1);

        return triangleMesh;
    }

    /// <summary>
    /// Keeps entities whose height is usable. One resting at Z 0 is dropped only when its
    /// bounding-box thickness is below both the top layer thickness and the nozzle diameter divided
    /// by MinimalExtrusionWidthPerNozzleSize. For example, with a top thickness of 100 and a
    /// nozzle-derived limit of 80, a body 50 thick is dropped and one 90 thick is kept.
    /// </summary>
    private List<T0> FilterEntitiesByHeight<T0>(List<T0> collection, SessionSet sessionSet) where T0 : ITriangleEntity
    {
        List<T0> models = new List<T0>();
        foreach (var item in collection)
        {
            long boundingBoxThickness = item.BoxMax.Z - item.BoxMin.Z;

            if (item.BoxMin.Z == 0)
            {
                if (boundingBoxThickness < sessionSet.FillingSlicingTopLayerThickness)
                {
                    if (boundingBoxThickness < sessionSet.FlowSettings.OuterShellCoilNozzleDiameter / OverlapConst.MinimalExtrusionWidthPerNozzleSize)
                        continue;
                }
            }
            else
            {
                // In this branch BoxMin.Z is not zero, so only entities starting below the plane
                // are dropped; those above it are kept whatever their thickness.
                if (item.BoxMin.Z <= 0)
                    continue;
            }

            models.Add(item);
        }
        return models;
    }

    /// <summary>
    /// Builds one mesh per part, so the list is empty exactly when parts is empty, which the caller
    /// reports as an error.
    /// </summary>
    private async Task<List<ITriangleModel>> PrepareTriangleModelsAsync(List<Part> parts, SessionSet sessionSet, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();

        var models = parts.Select(p => (ITriangleModel)new TriangleMesh(p, -1)).ToList();
        return models;
    }

    /// <summary>
    /// For each model: slice into layer ranges, derive micro-layers and contours, polygonize, prune
    /// thin layers, group layers into macro-layers with per-contour boundaries, and create a sliced
    /// model. Also returns every model's contours concatenated in model order.
    /// </summary>
    private async Task<(SlicedModelsCollection, List<MicroLayerContours>)> SliceAndContourAsync(SessionSet sessionSet, IReadOnlyCollection<ITriangleModel> models, GenerationService generationData, CancellationToken ct = default)
    {
        var slicedModels = new SlicedModelsCollection();
        List<MicroLayerContours> microLayerContours = null;
        var allMicroLayerContours = new List<MicroLayerContours>();

        foreach (ITriangleModel triangleModel in models)
        {
            ct.ThrowIfCancellationRequested();

            // Only triangle type 0 is handled; any other type throws and stops the remaining
            // models.
            if (triangleModel.TriangleType != 0)
                throw new NotSupportedModelSectionException("Other triangleType than 0", 1);

            var layerRanges = await LayerHelper.SliceToLayersAsync(triangleModel.TriangleMesh, sessionSet, ct);
            var inBetweenLayers = layerRanges.InBetweenLayers;
            // The width factor is the smaller of the two minimal extrusion-width constants, with
            // the outer shell nozzle diameter passed alongside.
            var getMicrolayers = await SlicingTraceHelper.RecordSequenceAsync("Device: Layering - corrections and preparation for microlayer generation",
                async () => await LayerHelper.GetMicroLayersAsync(inBetweenLayers, Math.Min(OverlapConst.MinimalExtrusionWidthPerNozzleSize, OverlapConst.MinimalBaseExtrusionWidthPerNozzleSize), sessionSet.FlowSettings.OuterShellCoilNozzleDiameter, new ParallelSettings()));
            // Later steps work on the corrected layer list from the micro-layer step.
            inBetweenLayers = getMicrolayers.layers;
            // This holds the current model's contours. Every model's contours are gathered into the
            // returned collection, which later reaches hashing and GFactory.
            microLayerContours = getMicrolayers.microLayerContours;
            allMicroLayerContours.AddRange(microLayerContours);
            // The number of contour sets must equal the number of distinct layer Ids, and there
            // must be at least one, or generation stops.
            if (microLayerContours.Count != inBetweenLayers.DistinctBy(l => l.Id).Count())
                throw new InvalidOperationException("microLayerContours.Count != inBetweenLayers.DistinctBy(l => l.Id).Count()");
            if (!microLayerContours.Any())
                throw new InvalidOperationException("!microLayerContours.Any()");

            // Polygonization sees the layer list before the thin-layer pruning below.
            var getMappedLayers = await SlicingTraceHelper.RecordSequenceAsync("Device: Layering - mapping in between layers and polygonization (shells grouping)",
                async () => await PolygonHelper.IncisePolygonsAsync(inBetweenLayers));
            var mappedLayers = getMappedLayers.layers;
            var montages = getMappedLayers.montages;
            var half_layer_height = sessionSet.LayerThickness / 2;

            if (inBetweenLayers.Any())
            {
                // Drops a layer that is neither at the bottom nor the topmost, whose neighbours
                // are both thinner than half a layer, and whose own thickness is below
                // MinimalExtrusionWidthPerNozzleSize.
                inBetweenLayers.RemoveAllUsingSwap(l => l.BottomID != 0 && l.TopID != inBetweenLayers.Last().TopID && Math.Max(l.BottomLayerThickness8, l.TopLayerThickness8) < half_layer_height
                            && l.LayerThickness8 < OverlapConst.MinimalExtrusionWidthPerNozzleSize);
            }

            var macroLayerBoundaries = new List<MacroLayerBoundary>();
            var microLayerBundles = new List<MicroLayerBundle>();
            for (int layersIndex = 0, macroLayersCount = 0; layersIndex < inBetweenLayers.Count; layersIndex++)
            {
                // count grows while each following layer still belongs with the first layer of the
                // group, so the group spans from layersIndex to layersIndex + count - 1.
                int count = 1;
                var layer = inBetweenLayers[layersIndex];
                while (true)
                {
                    if (layersIndex + count >= inBetweenLayers.Count || !LayerHelper.ShouldBeNextMicroLayer(layer, inBetweenLayers[layersIndex + count]))
                    {
                        // The group's contours are those whose id lies between the first layer's
                        // Id and its TopLayerId inclusive.
                        var contours = microLayerContours.Where(c => c.id >= layer.Id && c.id <= layer.TopLayerId).ToList();
                        if (contours.Count == 0)
                            throw new InvalidOperationException("Incorrect microlayerID/LayerID mapping");

                        // The first macro-layer of a model starts its boundaries at -1, every
                        // later one at -2.
                        int from = macroLayersCount++ == 0 ? -1 : -2;
                        for (int i = 0; i < contours.Count; i++)
                        {
                            // Each boundary ends at the next contour's id and the last at
                            // layer.ZLevel; contours 5, 6 and 7 with ZLevel 40, starting from -2,
                            // give (-2,6), (6,7), (7,40).
                            int z = (contours.Count == 1 || contours.Count - 1 == i) ? layer.ZLevel : (contours[i + 1].id);

                            macroLayerBoundaries.Add(new MacroLayerBoundary(
                                new List<MicroLayerContours>() { contours[i] },
                                from,
                                z
                            ));
                            from = z;
                        }

                        // The lookup clamps an id into the group's range, then returns the list of
                        // the first boundary whose MaxZLimit matches; with Id 5 and TopLayerId 7,
                        // id 3 maps to 5 and id 9 maps to 7.
                        var mlb = new MicroLayerBundle(microLayerContours.Where(c => c.id >= layer.Id && c.id <= layer.TopLayerId).ToList(), i =>
                        {
                            var id = i <= layer.Id ? layer.Id : i;
                            id = id >= layer.TopLayerId ? layer.TopLayerId : id;

                            return macroLayerBoundaries.First(l => l.MaxZLimit == id).MicroLayerList;
                        });

                        microLayerBundles.Add(mlb);

                        break;
                    }

                    ++count;
                }

                // Once the group is closed, its micro-layers may be fitted to the group's last
                // layer.
                if (LayerHelper.ShouldPerformFitMicroLayersToTopLayer(layer, inBetweenLayers[layersIndex + count - 1]))
                {
                    LayerHelper.FitMicroLayersToTopLayerAtOnce(layer, inBetweenLayers[layersIndex + count - 1]);
                }

                // Jumps to the group's last layer so the loop increment starts the next group; a
                // group of 3 at index 4 moves on to index 7.
                layersIndex += count - 1;
            }

            // Penetration for a layer comes from the bundle holding a contour with that layer's
            // Id, and First throws if none does.
            var mlccc = new MicroLayerBundlesWithPenetration(microLayerBundles,
                (li) =>
                {
                    var mlb = microLayerBundles.First(m => m.MicroLayerContoursList.Any(i => i.id == li.Id));
                    var penetration = new CornersBufferLayer(li.LayerType, mlb.SummaryEquidistantHorizontalOffset);

                    return penetration;
                }
            );

            var uniqueRegionsLayers = LayersWithUniqueRegionCombinations.Create(mappedLayers);

            var modelCreator = new ModelCreator(triangleModel, new SlicedModel<LayerData>(layerRanges.MinLayer, layerRanges.MaxLayer, uniqueRegionsLayers)
            {
                mappedLayers = mappedLayers,
                mappedContours = new List<ContoursLayering2D>(mappedLayers),
                _montagesContainers = montages,
                macroLayerBoundaries = macroLayerBoundaries,
                _microLayerBundlesWithPenetration = mlccc,
            }, generationData);

            // Sliced models are appended in the same order as the input models.
            slicedModels.Models.Add(modelCreator.CreateModel(LayerHelper.CreateTopEntitiesSet()));
        }

        return (
            slicedModels,
            allMicroLayerContours
        );
    }

    /// <summary>
    /// Slices masks in ascending MinZ order and keys the results by mask; adding the same mask
    /// twice would make Dictionary.Add throw.
    /// </summary>
    private Dictionary<ITriangleMask, (List<LayerData> cache, SessionSet materialSettings)> MapMasksToLayers(SessionSet sessionSet, IReadOnlyCollection<ITriangleMask> masks, int lowestMaskMin, CancellationToken ct = default)
    {
        ct.ThrowIfCancellationRequested();

        var result = new Dictionary<ITriangleMask, (List<LayerData> cache, SessionSet materialSettings)>();

        foreach (var triangleMask in masks.OrderBy(x => x.MinZ))
        {
            ct.ThrowIfCancellationRequested();

            var (cache, materialSettings) = SlicerTriangle.SliceMask(triangleMask, sessionSet, lowestMaskMin, ct);
            result.Add(triangleMask, (cache, materialSettings));
        }

        return result;
    }

    /// <summary>
    /// Builds one sliced model straight from the raw in-between layers, which serve as mapped
    /// layers, contours and montage containers alike, and returns it as a one-item list.
    /// </summary>
    private async Task<List<ISlicedModel>> BuildSlicedModelsAsync(SessionSet sessionSet,
        ITriangleModel triangleModel,
        Dictionary<ITriangleMask, (List<LayerData> cache, SessionSet materialSettings)> masks,
        IList<int> materialsPerMaskIndex,
        List<LayerData> cache,
        List<int> maxExtruderIndexClamps,
        GenerationService generationData,
        CancellationToken ct = default)
    {
        var finalModels = new List<ISlicedModel>();

        ct.ThrowIfCancellationRequested();

        if (triangleModel.TriangleType != 0)
            throw new NotSupportedModelSectionException("Other triangleType than 0", 1);

        var layerRanges = await LayerHelper.SliceToLayersAsync(triangleModel.TriangleMesh, sessionSet, ct);

        var uniqueRegionsLayers = LayersWithUniqueRegionCombinations.Create(layerRanges.InBetweenLayers);

        var modelCreator = new ModelCreator(triangleModel, new SlicedModel<LayerData>(layerRanges.MinLayer, layerRanges.MaxLayer, uniqueRegionsLayers)
        {
            mappedLayers = layerRanges.InBetweenLayers,
            mappedContours = new List<ContoursLayering2D>(layerRanges.InBetweenLayers),
            _montagesContainers = layerRanges.InBetweenLayers
        }, generationData);

        finalModels.Add(modelCreator.CreateModel(LayerHelper.CreateTopEntitiesSet()));

        return finalModels;
    }

    /// <summary>
    /// Core run: adjusts settings and slices inside the ANALYZE timing scope, then builds layer
    /// structures and calls GFactory inside BUILD, writing the cache hash only after success.
    /// </summary>
    private async Task<(GenerationSummary Summary, RawMementoBundle MementoBundle, Exception Exception)> GenerateInternalAsync(SessionSet sessionSet,
        IReadOnlyCollection<ITriangleModel> models,
        GenerationService generationData,
        TextWriter? gCodeWriter,
        CancellationToken ct,
        SlicingRuntimeOptions? runtimeOptions
    )
    {
        ct.ThrowIfCancellationRequested();

        var sw = Stopwatch.StartNew();

        SlicedModelsCollection slicedModels;
        List<MicroLayerContours> microLayerContours;
        using (var _ = new WallClockLogger(this, "ANALYZE"))
        {
            // A null generationData is replaced by the default here, so later member accesses on
            // it do not hit null.
            generationData ??= GenerationService.Default;

            // With runtime options, material feature settings are cleared and reapplied; the first
            // ??= also fills a null sessionSet from generationData for all later steps.
            if (runtimeOptions != null)
            {
                runtimeOptions.MaterialFeatureSettings = null;
                generationData.MaterialFeatureSettings = null;
                MaterialLoader.ApplyMaterialFeature(sessionSet ?? generationData.SessionSet);
                (sessionSet ??= generationData.SessionSet).Expert.UnloadedStartingSeconds =
                    runtimeOptions.StartingShiftTime >= OverlapConst.SkipStarting ? runtimeOptions.StartingShiftTime : sessionSet.Expert.UnloadedStartingSeconds;
                (sessionSet ??= generationData.SessionSet).Expert.UnloadedEndingSeconds =
                    runtimeOptions.EndingShiftTime >= OverlapConst.SkipEnding ? runtimeOptions.EndingShiftTime : sessionSet.Expert.UnloadedEndingSeconds;
            }

            if (generationData != null)
            {
                // Adaptive points are on only when the options explicitly say Enabled; null
                // options turn them off.
                generationData.EnableAdaptivePoints = runtimeOptions?.OverridenAdaptivePointsOption == AdaptivePointsOption.Enabled;
            }

            BreakApplication.Check();

            (slicedModels, microLayerContours) = await SliceAndContourAsync(sessionSet, models, generationData, ct);

            // Forces a collection after slicing, before the build stage starts.
            GC.Collect();
        }

        ct.ThrowIfCancellationRequested();

        using var buildLogger = new WallClockLogger(this, "BUILD");

        RawMementoBundle mementoBundle;

        // The header is written only when a writer is given.
        if (gCodeWriter != null)
            await gCodeWriter.WriteAsync(
                $"; {MetaInfoSection.Slicer3d} {MentoLog.GetTime()} {ApplicationConfiguration.ApplicationVersion} {ApplicationConfiguration.ApplicationVersionId}\n");
        // A regeneration passes triangleModels itself, so nothing is copied then; any other list
        // is copied and remembered.
        if (!ReferenceEquals(triangleModels, models))
        {
            triangleModels = new List<ITriangleModel>(models);
        }

        var layerStructParams = new LayerStructParams(
            supportHelperWrapper,
            entityFillerFactory,
            blockFactory,
            entityFillerHelper
        );

        var generationDataParams = new LayerStructGenerationServiceData(
            generationData ?? GenerationService.Default,
            runtimeOptions,
            sw
        );

        var layerStructFactoryParams = new LayersStruct.LayerStructFactoryParams(
            sessionSet,
            layerStructParams,
            generationDataParams
        );

        // This per-run factory shadows the field of the same name; the field instance, given to
        // entityFillerHelper, is a different object.
        var layerStructFactory = new LayersStruct.LayerStructFactory(layerStructFactoryParams);

        GenerationSummary generationSummary;
        try
        {
            (bool writehash, string hash) = generationData.CacheHasher?.NotifySerializedEngineSettings(sessionSet, microLayerContours) ?? default;
            var result = layerStructFactory.GenerateLayerStruct(slicedModels);
            // The rethrow reaches the catch below and is returned as the tuple's exception.
            if (result.Exception != null)
                ExceptionDispatchInfo.Capture(result.Exception).Throw();
            (List<(TriangleEntity.EntityType, List<LayerStruct>)>, List<Sk3SldPrinterSolutionItemDetail>,
                List<TrayModelRuntimeData>, AutomaticallyTransitionData) layerStructsCollection = result.Model;
            // Only the first element, the layer structs per entity type, goes on to GFactory.
            var layerStructsCollectionTyped =
                layerStructsCollection.Item1;

            (mementoBundle, generationSummary) =
                await GFactory.GenerateAsync(layerStructsCollectionTyped, sessionSet, slicedModels,
                    ppBlocksBuilderHelperWrapper, microLayerContours, null, sw, gCodeWriter, insetFiberHelper, ct);
            if (writehash)
                generationData.CacheHasher.WriteHash(hash);
        }
        catch (Exception e)
        {
            // Any failure during build, including cancellation inside this block, is returned
            // rather than thrown.
            return (null, null, e);
        }

        return (generationSummary, mementoBundle, null);
    }

    /// <summary>
    /// Scales density for lateral cellular producers by the largest TopLayerId, ignoring -1,
    /// divided by LayersMax. If LayersMax were 1000, a largest id of 250 gives 0.25. An empty
    /// input, or one where every id is -1, returns early because DefaultIfEmpty yields 0.
    /// </summary>
    private static void ScaleCellularInfillDensity(IReadOnlyCollection<MicroLayerBase> microLayers)
    {
        if (microLayers == null || microLayers.Count == 0) return;
        var maxId = microLayers.Where(m => m.TopLayerId != -1).Select(m => m.TopLayerId).DefaultIfEmpty().Max();
        if (maxId <= 0) return;
        double multiplier = maxId / (double)CommonConstants.LayersMax;

        foreach (var microLayer in microLayers)
        {
            if (microLayer is not CellularInfillProducerLateral producerLateral) continue;

            producerLateral.MakeProperlyCellular(multiplier);
        }
    }
}

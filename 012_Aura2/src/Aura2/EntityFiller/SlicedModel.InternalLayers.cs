/*
 * Builds the internal layer geometry of a sliced model and runs the stages that follow it.
 * CalculateInternalLayers has two routes. If every macro layer is active, each layer calculates
 * itself in parallel. Otherwise it clears the per-layer stashes, gathers surface geometry and
 * partitions shells against the worker's boundary results, and runs top/bottom wave expansion and
 * shell propagation. It then expands each layer's shell on its own task and applies the results
 * once all tasks finish. RunPostGeneration awaits its stages strictly one after another, and
 * GenerateInfill picks a runner and delegates to it.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.Services;
using Aura2.EntityFiller.MicroLayer;
using Aura2.Geometry;
using Aura2.SlicingEngine;

namespace Aura2.EntityFiller;

public partial class SlicedModel : ISlicedModel
{
    private async Task CalculateInternalLayers(CancellationToken cancelToken)
    {
        // All returns true for an empty sequence, so a model with no macro layers takes this route
        // and finishes at once.
        if (macroLayers.All(IsMacroActive))
        {
            var microLayerTasks =
                macroLayers.Select(mb => mb.Calculate(this, cancelToken)).ToArray();
            await Task.WhenAll(microLayerTasks);
            // Checked after WhenAll so that a cancel requested while the tasks ran is still
            // raised, even if every task completed normally.
            cancelToken.ThrowIfCancellationRequested();
            return;
        }

        List<Task> runningTasks = [];

        #region Macro Layer Surface Geometry Pre-computation

        foreach (var macroLayer in macroLayers)
        {
            cancelToken.ThrowIfCancellationRequested();

            // Stashed results from an earlier run are cleared first, so no layer's later steps can
            // read stale geometry.
            SurfaceGeometry.Stash(macroLayer).Clear();

            MacroLayerInternalStitch.GetModel(macroLayer).Clear();

            ExteriorStitch.Stash(macroLayer).Clear();

            MacroLayerInternalStitchFiller.GetModel(macroLayer).Clear();

            FillLayerExtrusionGeometry.Stash(macroLayer).Clear();

            MacroLayerExtrusionGeometryStitched.Stash(macroLayer).Clear();

            IntraLayerSeep.Stash(macroLayer).Clear();

            MacroLayerExtrusionGeometryWithTransitionPaths.Stash(macroLayer).Clear();

            IntraLayerSeepPaths.Stash(macroLayer).Clear();

            PartingLineSurfacePartitionerResult.Stash(macroLayer).Clear();

            TopSurfacePartitionerResult.Stash(macroLayer).Clear();

            BottomSurfacePartitionerResult.Stash(macroLayer).Clear();

            MicroBeadCentrePath.Stash(macroLayer).Clear();

            IntraLayerSeepPaths.IsSet(macroLayer, false);

            PartingLineAllowance.IsSet(macroLayer, false);

            MicroBeadCentrePathStitched.Stash(macroLayer).Clear();

            MicroBeadSurfaces.Stash(macroLayer).Clear();
        }

        #endregion

        // Only layers whose model block is a ModelBlockBase get surface geometry; the others get
        // an empty entry, which keeps this list index-aligned with macroLayers.
        var surfaceGeometryList = macroLayers.Select(b =>
            RawBuildPlate.BuildPlateProject.PrimaryModel.Blocks[b.MicroLayer.ModelBlockId] is
                ModelBlockBase ? SurfaceGeometry.ByMacroLayer(b) : []).ToList();

        var parent = workerState;

        //if the boundary adjacency data isn't present or is invalid, throw an exception
        if (parent is null || parent.Result.Boundaries.Count != macroLayers.Count)
            throw new InvalidOperationException(StringTable.GetFormatString(44359));

        var settings = sessionSet.Settings;

        var slicePair = CreateSlicePair(settings.LayerHeight, parent.Result, surfaceGeometryList, cancelToken);

        List<List<List<List<ScaledPoint>>>> modelToBuildPlateTransformations = [];
        for (var i = 0; i < macroLayers.Count; i++)
        {
            cancelToken.ThrowIfCancellationRequested();

            // With ShellCount 0 every layer gets empty paths. Three layers still yield three
            // entries, keeping the list aligned by index.
            var tt = settings.ShellCount > 0
                ? SurfaceShellPropagationD.PartitionShellUsingVertexStealing(
                    SurfaceConverter.ToSurface(parent.Result.Boundaries[i]),
                    SurfaceConverter.ToSurface(surfaceGeometryList[i]))
                : SurfaceGeometryD.Empty();
            modelToBuildPlateTransformations.Add(GeometryKeyBuilder.ToPaths(tt));
        }

        // A new empty dictionary is passed here, so this call starts with no prior per-layer
        // paths.
        var waveExpansionResults = TopBottomWaveExpansion.Run(this,
            surfaceGeometryList,
            modelToBuildPlateTransformations,
            new Dictionary<int, List<List<List<ScaledPoint>>>>(),
            slicePair, generationService, cancelToken);

        var layers = macroLayers
            .Select((macroLayer, index) => new SurfaceShellPropagationD.Layer(macroLayer, parent.Result.Boundaries[index]))
            .ToArray();
        var top = waveExpansionResults.Select(z => z.LayerResults.TopSurfaceResult).ToArray();
        var heights = macroLayers.Select(z => z.MicroLayer.LayerThickness).ToArray();

        var candidates = SurfaceShellPropagationD.Propagate(layers, top, heights, settings.ShellCount,
            settings.LayerHeight, settings.PartingLineCount > 0, cancelToken);

        // Seeds one empty list per layer index. For three layers, the keys are 0, 1 and 2.
        Dictionary<int, List<List<List<ScaledPoint>>>> layerMap =
            macroLayers.Select((z, i) => (i, new List<List<List<ScaledPoint>>>())).ToDictionary(z => z.Item1, z => z.Item2);

        var results = candidates.Partitions.Select(z => z.WaveResult).ToList();

        for (var w = 0; w < macroLayers.Count; w++)
        {
            // A copy is needed because a C# for variable is shared across iterations, and a task
            // could otherwise see w after it has advanced.
            var index = w;
            // Passing cancelToken to Task.Run means a task that has not started yet is cancelled
            // instead of run.
            runningTasks.Add(Task.Run(() => ExpandLayerShell(index, candidates, results, layerMap, cancelToken), cancelToken));
        }

        await Task.WhenAll(runningTasks);

        // Runs only after every expansion task has finished, so all of layerMap is filled.
        ApplyShellExpansionResults();
    }

    private async Task RunPostGeneration(GenerationService service, CancellationToken cancelToken, bool isEnabled,
        Dictionary<int, List<List<List<ScaledPoint>>>> groups,
        Aura2.Aura.Engine.Util.GeometryBasics.BoundingBox bounds)
    {
        await PrepareLayerGeometry(service, cancelToken);

        // Fiber paths are generated only when both the argument and the session's FiberInfillMode
        // allow it.
        if (isEnabled && sessionSet.FiberInfillMode.IsEnabled)
            await GenerateFiberPaths(service, cancelToken);

        await GenerateWalls(service, cancelToken);

        await GenerateSurfaces(groups, service, cancelToken);

        await StitchLayers(service, cancelToken);

        await PlaceLayers(service, bounds, cancelToken);

        ValidateLayers(cancelToken, service);

        PublishResults(service, cancelToken);
    }

    private async Task GenerateInfill(Dictionary<int, List<List<List<ScaledPoint>>>> groups, GenerationService service,
        Aura2.Aura.Engine.Util.GeometryBasics.BoundingBox bounds, CancellationToken cancelToken)
    {
        // The choice of runner depends only on UsesExtendedRunner; both runners receive the same
        // arguments.
        IModelFiller filler = UsesExtendedRunner() ? new ExtendedSliceRunner() : new StandardSliceRunner();

        await filler.Run(this, groups, service, bounds, cancelToken);
    }
}

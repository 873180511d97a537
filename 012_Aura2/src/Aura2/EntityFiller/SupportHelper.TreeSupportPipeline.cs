/*
 * Builds tree supports for sliced layers through async entry points that fan work out with
 * Task.Run and gather it back in a fixed order. GenerateTreeSupportAsync starts one task per
 * macro-layer entry and pairs each task's wall and infill paths with its entry by index.
 * PreComputeUnionsForSupportLayersAsync builds micro-layer areas for every support layer in
 * parallel and returns them sorted by LayerIndex. DetectOverhangsAsync runs a staged chain: detect
 * overhangs, precalculate a path cache, generate contact points, drop nodes, draw circles and then
 * group the result per layer. One cancellation token is checked between stages, and progress goes
 * out as a stage label with current and total counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura2.Aura.Engine.Util;
using Aura2.Geometry;
using Aura2.SettingsDB;
using Aura2.SettingsDB.Models;
using Clipper2Lib;

namespace Aura2.EntityFiller
{
    /// <summary>
    /// Tree Support Generation System
    /// Implements tree supports for overhanging regions in 3D printing
    /// </summary>
    public static partial class SupportHelper
    {
        /// <summary>
        /// Complete tree support generation pipeline
        /// </summary>
        public static async Task<List<(List<SupportLayerData> supportLayers,
            List<List<List<ScaledPoint>>> supportWalls,
            List<List<List<ScaledPoint>>> supportInfillLines)>>
            GenerateTreeSupportAsync(
                List<(
                    List<SupportLayerData> supportLayers,
                    SupportMacroLayerAreas precomputedUnions
                )> macroLayerAreas,
                SessionSet sessionSet,
                CancellationToken cancellationToken)
        {
            // When TrueAny reports no entries, an empty list is returned and no task is started.
            if (!SafeListExtension.TrueAny(macroLayerAreas))
                return new();

            // Each task returns the index it was started with, so its result can be matched back
            // to its macroLayerAreas entry whatever order the tasks finish in.
            var supportTasks = new List<Task<(int, List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>>();
            var lowerBound = SingletonHolder1797.GetLowerBound(SingletonHolder2975.GetSettings(sessionSet));
            var upperBound = SingletonHolder4427.GetUpperBound(SingletonHolder2975.GetSettings(sessionSet));

            for (int i = 0; i < macroLayerAreas.Count; i++)
            {
                // A C# for-loop variable is shared across iterations, so without this copy a
                // lambda could read a later value of i, up to macroLayerAreas.Count, and index
                // past the list.
                int index = i;
                supportTasks.Add(Task.Run(() => ProcessMacroLayerAreasForTreeSupports(index, cancellationToken), cancellationToken));
            }

            // If any task faults or is cancelled, this await rethrows and no result list is built.
            await Task.WhenAll(supportTasks);

            List<(List<SupportLayerData> supportLayers, List<List<List<ScaledPoint>>> supportWalls, List<List<List<ScaledPoint>>> supportInfillLines)> allSupportLayers = new();

            // Result does not block here because WhenAll has already completed every task; output
            // order follows supportTasks, which is index order.
            foreach ((int i, List<List<List<ScaledPoint>>>? supportWalls, List<List<List<ScaledPoint>>>? supportInfillLines) in supportTasks.Select(t => t.Result))
                allSupportLayers.Add((macroLayerAreas[i].supportLayers, supportWalls, supportInfillLines));

            return allSupportLayers;

            (int i, List<List<List<ScaledPoint>>> supportWalls, List<List<List<ScaledPoint>>> supportInfillLines) ProcessMacroLayerAreasForTreeSupports(
                int i, CancellationToken cancellationToken
            )
            {
                // Each call returns new wall and infill collections tagged with the index it was
                // given.
                List<List<List<ScaledPoint>>> supportWalls = new();
                List<List<List<ScaledPoint>>> supportInfillLines = new();

                return (i, supportWalls, supportInfillLines);
            }
        }

        /// <summary>
        /// Pre-computes all unions for support layers ONCE to avoid repeated computation in inner loops.
        /// </summary>
        /// <param name="supportLayers">List of support layers to process</param>
        /// <param name="sessionSet">Session configuration settings</param>
        /// <param name="cancellationToken">Allows cancellation of the async operation</param>
        /// <param name="progressCallback">Optional callback to report progress (current, total)</param>
        /// <returns>List of pre-computed union data for each support layer</returns>
        public static async Task<List<(SupportLayerData, SupportMicroLayerAreas)>>
            PreComputeUnionsForSupportLayersAsync(
                List<SupportLayerData> supportLayers,
                SessionSet sessionSet,
                CancellationToken cancellationToken,
                Action<int, int>? progressCallback = null)
        {
            if (!SafeListExtension.TrueAny(supportLayers))
                return new();

            var filamentDiaMicrons = (int)DoubleRounder.Round(InstanceHolder517.GetFilamentDiameter(SingletonHolder2975.GetSettings(sessionSet)));
            int progressStep = ConstantProvider.GetConstant(192);
            int completedLayers = 0;

            var tasks = new List<Task<(SupportLayerData, SupportMicroLayerAreas)>>();
            for (int i = 0; i < supportLayers.Count; i++)
            {
                // Copied for the same reason as in GenerateTreeSupportAsync: the lambda must
                // capture this iteration's index, not the shared loop variable.
                int capturedIndex = i;
                // The token passed to Task.Run only stops a task that has not yet started; running
                // work observes cancellation through the delegate given to the builder.
                tasks.Add(Task.Run(() => PreComputeAreasForLayer(capturedIndex), cancellationToken));
            }

            await Task.WhenAll(tasks);

            // Tasks finish in any order, but results are read in list order and then sorted by
            // LayerIndex, so the output follows layer index even when supportLayers is not sorted
            // by it; OrderBy is stable for equal indexes.
            return tasks
                .Select(t => t.Result)
                .OrderBy(r => r.Item1.LayerIndex)
                .ToList();

            (SupportLayerData, SupportMicroLayerAreas) PreComputeAreasForLayer(int i)
            {
                // Each task opens its own SettingsDBConnection and queries the support material
                // type, so this lookup runs once per layer.
                var dbConnection = new SettingsDBConnection(null);
                var supportMaterial = dbConnection.SelectSupportMaterialType(sessionSet);

                // The builder gets the layer's position i, the layer, the material, the session
                // and a callback that throws on cancellation; the two remaining callbacks do
                // nothing, and only microLayerAreas from the Build result is kept.
                return (
                    supportLayers[i],
                    new SupportLayerMicroAreaBuildV2(
                        i,
                        supportLayers[i],
                        supportMaterial,
                        sessionSet,
                        () => cancellationToken.ThrowIfCancellationRequested(),
                        () => { },
                        (_) => { }
                    ).Build().microLayerAreas
                );
            }
        }

        /// <summary>
        /// Detects overhang regions in the layer data and builds the tree support structures that hold them.
        /// </summary>
        /// <param name="progressCallback">Progress reporter receiving the stage text and the current and total counts</param>
        /// <param name="layers">Layer data to analyze for overhangs</param>
        /// <param name="overhangLayers">Grouped overhang layers</param>
        /// <param name="sessionSet">Session configuration settings containing support parameters and material properties</param>
        /// <param name="cancellationToken">Token to cancel the asynchronous operation if requested</param>
        /// <returns>Dictionary mapping layers to their support structure data with wall and infill line coordinates</returns>
        public static async Task<Dictionary<SupportLayerData, (
            List<List<List<ScaledPoint>>>,
            List<List<List<ScaledPoint>>>
        )>> DetectOverhangsAsync(
            Action<string, int, int> progressCallback,
            List<SupportLayerData> layers,
            List<List<SupportLayerData>> overhangLayers,
            SessionSet sessionSet,
            CancellationToken cancellationToken)
        {
            // Argument checks and a first cancellation check run before any configuration or
            // detection work.
            ArgumentNullException.ThrowIfNull(layers);
            ArgumentNullException.ThrowIfNull(overhangLayers);
            ArgumentNullException.ThrowIfNull(sessionSet);
            cancellationToken.ThrowIfCancellationRequested();

            // The config is needed again at the end by ToLayerDictionary, while the planner
            // settings drive the path cache, contact points and node dropping.
            TreeSupportConfig config = InstanceHolder3972.CreateConfig(sessionSet);
            TreeGenerationSettings planner = InstanceHolder520.CreateSettings(config);

            Dictionary<SupportLayerData, (
                List<List<List<ScaledPoint>>>,
                List<List<List<ScaledPoint>>>
            )> detectedOverhangsDictionary = new();

            // Detection reports progress per layer index against a total of layers.Count under the
            // label "Detecting overhangs".
            OverhangDetectionResult overhangResult = await InstanceHolder4922.DetectAsync(
                layers,
                sessionSet,
                cancellationToken,
                layerIndex => progressCallback?.Invoke("Detecting overhangs", layerIndex, layers.Count)
            );

            cancellationToken.ThrowIfCancellationRequested();

            // An unsuccessful detection or an empty overhang list returns an empty dictionary and
            // skips every later stage.
            if (!InstanceHolder4932.IsSuccessful(overhangResult) || SingletonHolder3727.GetOverhangs(overhangResult).Count == 0)
                return detectedOverhangsDictionary;

            Paths64 emptyPaths = PathFactory2.CreatePaths();
            Paths64 machineBorder = InstanceHolder521.GetMachineBorder(sessionSet);
            SupportPathCache pathCache = InstanceHolder522.CreateCache(planner, layers, emptyPaths);

            // The highest overhang layer index minus the planner's layer offset, floored at 0: top
            // overhang at layer 40 with offset 3 gives 37, offset 50 gives 0; the checked cast
            // throws OverflowException if the offset does not fit in an int.
            int maxLayer = Math.Max(
                0,
                SingletonHolder3727.GetOverhangs(overhangResult).Max(region => region.LayerIndex) - checked((int)InstanceHolder523.GetLayerOffset(planner))
            );

            // Each stage is bracketed by a start report of 0 of layers.Count and an end report of
            // layers.Count of layers.Count.
            ReportStageStart(global::StringTable.GetFormatString(45293));
            // The bound is also capped at the last layer: maxLayer 37 with 30 layers precalculates
            // up to layer 29.
            InstanceHolder525.Precalculate(
                pathCache,
                Math.Min(maxLayer, layers.Count - 1),
                cancellationToken.ThrowIfCancellationRequested,
                cancellationToken
            );
            cancellationToken.ThrowIfCancellationRequested();
            ReportStageEnd(global::StringTable.GetFormatString(45293));

            ReportStageStart(global::StringTable.GetFormatString(45194));
            // Contact points are produced from the layer count, the overhang regions, the planner
            // and the path cache; the result provides both the nodes and the roots passed to
            // DropNodes.
            LayerKey contactPoints = InstanceHolder527.GenerateContactPoints(
                layers.Count,
                SingletonHolder3727.GetOverhangs(overhangResult),
                planner,
                pathCache,
                cancellationToken.ThrowIfCancellationRequested,
                cancellationToken
            );
            cancellationToken.ThrowIfCancellationRequested();
            ReportStageEnd(global::StringTable.GetFormatString(45194));

            ReportStageStart(global::StringTable.GetFormatString(45253));
            // DropNodes receives separate progress callbacks for dropping, smoothing and circle
            // drawing, plus two callbacks that report 0 of layers.Count for the dropping and
            // smoothing stages.
            PathSet droppedNodes = InstanceHolder530.DropNodes(
                layers,
                InstanceHolder528.GetNodes(contactPoints),
                pathCache,
                planner,
                machineBorder,
                InstanceHolder529.GetRoots(contactPoints),
                cancellationToken.ThrowIfCancellationRequested,
                () => progressCallback?.Invoke("Dropping nodes", 0, layers.Count),
                cancellationToken,
                (current, total) => progressCallback?.Invoke("Dropping nodes", current, total),
                (current, total) => progressCallback?.Invoke("Smoothing nodes", current, total),
                (current, total) => progressCallback?.Invoke("Drawing circles", current, total),
                () => progressCallback?.Invoke("Smoothing nodes", 0, layers.Count)
            );
            // Cancellation is checked again so a cancel during node dropping does not start circle
            // drawing.
            cancellationToken.ThrowIfCancellationRequested();
            ReportStageEnd(global::StringTable.GetFormatString(45239));

            // Dropped nodes are drawn as circles within the machine border, then grouped into a
            // dictionary keyed by layer holding wall and infill paths, with its progress reported
            // as "Building support areas".
            return InstanceHolder532.ToLayerDictionary(
                InstanceHolder531.DrawCircles(layers, droppedNodes, machineBorder, cancellationToken),
                layers,
                config,
                false,
                cancellationToken,
                (current, total) => progressCallback?.Invoke("Building support areas", current, total)
            );

            // The null-conditional call lets a null progressCallback pass without error even
            // though the parameter is not declared nullable.
            void ReportStageStart(string stage) => progressCallback?.Invoke(stage, 0, layers.Count);

            void ReportStageEnd(string stage) => progressCallback?.Invoke(stage, layers.Count, layers.Count);
        }

        /// <summary>
        /// Detects overhangs in the loaded model data using the existing overhang detection system
        /// </summary>
        /// <param name="sessionSet">Session configuration settings</param>
        /// <param name="progressCallback">Optional progress reporter</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>List of detected overhang regions for support generation</returns>
        public static async Task<Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>> DetectModelOverhangsForSupports(
            List<SupportLayerData> layers,
            List<List<SupportLayerData>> overhangLayers,
            SessionSet sessionSet,
            Action<string, int, int>? progressCallback,
            CancellationToken cancellationToken = default)
        {
            // Call the existing overhang detection method
            return await SupportHelper.DetectOverhangsAsync(
                progressCallback,
                layers,
                overhangLayers,
                sessionSet,
                cancellationToken
            );

        }

    }
}

/*
 * Builds a print-layer collection from the sliced models by chaining injected factory and helper
 * wrappers. GeneratePrintLayersAsync first gets surface-line heights, then builds the layer
 * structure, derives pillars and support projections from both, fills cotton layers and then model
 * layers, and may append a final layer copy before wrapping the result. Static helpers merge
 * support heights into a Z-keyed layer map and match micro-layer contours to print-layer heights
 * by exact Z or by a midpoint search. Models starts empty, and the caller must fill it before
 * generation, because the generation steps read it.
 */
namespace Aura2.EntityFiller
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;
    using Aura2.Aura.Engine.Util;
    using Aura2.Aura.Engine.Util.GeometryBasics;
    using Aura2.Aura.Engine.Util.Services;
    using Aura2.EntityFiller.MicroLayer;
    using Aura2.Geometry;
    using Aura2.LayersStruct;
    using Aura2.LayersStruct.PPBlocksCollection;
    using Aura2.LayersStruct.PrintLayer;
    using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
    using Aura2.Slicer;
    using Aura2.SettingsDB.Models;

    public partial class SlicedModelsCollection
    {
        private readonly SessionSet sessionSet;

        private readonly ILayerStructFactory layerStructFactory;
        private readonly IEntityFillerHelperWrapper entityFillerHelper;
        private readonly IPPBlocksBuilderHelperWrapper blocksBuilderHelper;
        private readonly ISupportHelperWrapper supportHelper;

        [ExcludeFromCodeCoverage]
        public List<ISlicedModel> Models { get; set; }

        [ExcludeFromCodeCoverage]
        public SlicedModelsCollection(
            SessionSet sessionSet,
            ILayerStructFactory layerStructFactory,
            IPPBlocksBuilderHelperWrapper blocksBuilderHelper,
            IEntityFillerHelperWrapper entityFillerHelper,
            ISupportHelperWrapper supportHelper)
        {
            this.supportHelper = supportHelper;

            this.entityFillerHelper = entityFillerHelper;
            this.layerStructFactory = layerStructFactory;
            this.sessionSet = sessionSet;
            this.blocksBuilderHelper = blocksBuilderHelper;

            Models = new List<ISlicedModel>();
        }

        [ExcludeFromCodeCoverage]
        public async Task<PrintLayersCollection> GeneratePrintLayersAsync(GenerationService generationData, BoundingBox globalBoundingBox, CancellationToken token = default)
        {
            // Computed first because CreatePillarsAndSupportProjections below takes these heights
            // as input.
            var surfaceLinesLayersZUm = await supportHelper.GetSurfaceLinesLayersZUm(sessionSet, Models, token);

            var printLayers = layerStructFactory.CreateLayerStruct(Models, sessionSet, blocksBuilderHelper);
            // Depends on the freshly built printLayers, so it must follow CreateLayerStruct.
            var pillarProjectionList = supportHelper.CreatePillarsAndSupportProjections(
                printLayers, sessionSet, surfaceLinesLayersZUm, Models, globalBoundingBox);

            entityFillerHelper.FillPureCottonLayers(sessionSet, printLayers, pillarProjectionList.EarlyLayersData);

            // Only docking entries are passed to model-layer filling, and the returned list
            // replaces printLayers for every later step.
            var pillarsDocking = pillarProjectionList.EarlyLayersData.Where(x => x.IsDocking()).ToList();
            printLayers = entityFillerHelper.FillModelPrintLayers(printLayers, pillarsDocking);
            // Unlike pillarsDocking, this keeps all early-layer data, docking or not.
            var mainPillars = pillarProjectionList.EarlyLayersData;

            // Requires at least one print layer; an empty list makes this index -1 and throws
            // ArgumentOutOfRangeException.
            var lastLayer = printLayers[printLayers.Count - 1];
            // When the last layer sits at or below the end-model height, a cloned layer is
            // appended; for example, last z 5000 with EndModel 5000 gives a copy whose
            // PsLayerIndex is one past the original's, say 41 becoming 42.
            if (lastLayer.Layer.z <= sessionSet.Misc.EndModel.zum)
            {
                printLayers.Add(new ModelPrintLayer(lastLayer.Layer.Clone(), lastLayer.PsLayerIndex));
                printLayers[printLayers.Count - 1].PsLayerIndex++;
            }

            var plc = new PrintLayersCollection(printLayers, mainPillars)
            {
                SlicedModels = Models,
            };

            return plc;
        }

        /// <summary>
        /// Creates WipeTower layer from SessionSet wipeTower layer.
        /// </summary>
        /// <returns> IWipeToweLayer. </returns>
        private IWipeTower? CreateWipeTower()
        {
            // Returns null when no session model is a wipe tower, so callers must accept a null
            // tower.
            if (sessionSet.Models.Any(x => x.ModelType == ModelType.WipeTower) is false)
            {
                return null;
            }

            return layerStructFactory.CreateWipeTowerLayer(sessionSet);
        }

        private List<List<List<ScaledPoint>>> CollectMicroLayerContours(long layerZUm)
        {
            // Takes micro layers from all models whose Z equals layerZUm exactly, flattens their
            // contours into one list and runs CleanUp on the combined result.
            return Models.SelectMany(x => x.MicroLayers)
                .Where(x => x.Z == layerZUm)
                .SelectMany(x => x.Contours).ToList().CleanUp();
        }

        /// <summary>
        /// Creates list of print layers based on a collection of z um heights.
        /// </summary>
        /// <param name="zHeightInUm">Collection of distinct z heights in um.</param>
        /// <param name="wipeTower">WipeTower layer.</param>
        /// <returns>List of print layers.</returns>
        private List<IPrintLayer> BuildPrintLayers(Dictionary<int, (int SequentialId, LayerEntity LayerEntities)> zHeightInUm, IWipeTower wipeTower)
        {
            var layers = new List<IPrintLayer>();
            // Indices follow ascending Z, not the stored SequentialId: keys {300, 100, 200} get
            // indices 0, 1 and 2 in the order 100, 200, 300.
            int psLayerIndex = 0;
            foreach (var distinctZHeight in zHeightInUm.OrderBy(x => x.Key))
            {
                layers.Add(layerStructFactory.CreatePrintLayer(
                    distinctZHeight.Key,
                    psLayerIndex,
                    distinctZHeight.Value.SequentialId,
                    distinctZHeight.Value.LayerEntities.HasFlag(LayerEntity.Anchor),
                    sessionSet,
                    blocksBuilderHelper,
                    layerStructFactory,
                    wipeTower));
                psLayerIndex += 1;
            }

            return layers;
        }

        /// <summary>
        /// Adds the support layers that are missing from the layer map.
        /// </summary>
        /// <param name="zHeightInUm">Dictionary representing all layers with keys as z.</param>
        /// <param name="supportLayerDatas">All common support layers.</param>
        /// <returns>Copy of the dictionary extended with the missing support layers.</returns>
        internal static Dictionary<int, (int SequentialId, LayerEntity LayerEntities)> ExtendLayerMapWithSupport(
            Dictionary<int, (int SequentialId, LayerEntity LayerEntities)> zHeightInUm,
            List<SupportLayerData> supportLayerDatas)
        {
            // A null map throws, but a null support list only yields an unchanged copy.
            if (zHeightInUm is null)
            {
                throw new ArgumentNullException(nameof(zHeightInUm));
            }

            // The input map is copied and left unmodified, because it stays the lookup source for
            // fallback entries.
            var result = new Dictionary<int, (int SequentialId, LayerEntity LayerEntities)>(zHeightInUm);
            if (supportLayerDatas is null)
            {
                return result;
            }

            // Sorted keys of the original map, used when a support SequentialId is not itself a
            // key.
            var orderedKeys = zHeightInUm.Keys.OrderBy(x => x).ToList();

            // A new entry borrows the SequentialId of a source layer and carries only the Support
            // flag. The sequentialId is first tried as a key and otherwise used as a clamped index
            // into the sorted keys. Example: keys {100, 200, 300} and support Z 250 with id 5
            // gives Clamp(5, 0, 2) = 2, so the entry uses key 300. With an empty map Clamp gets
            // max -1 < min and throws.
            void AddFallbackLayer(int z, int sequentialId)
            {
                if (result.ContainsKey(z))
                {
                    return;
                }

                if (zHeightInUm.TryGetValue(sequentialId, out var sourceItem) is false)
                {
                    var sourceIndex = Math.Clamp(sequentialId, 0, orderedKeys.Count - 1);
                    sourceItem = zHeightInUm[orderedKeys[sourceIndex]];
                }

                result.Add(z, (sourceItem.SequentialId, LayerEntity.Support));
            }

            // Supports are visited in ascending SequentialId, so among supports sharing a Z the
            // lowest id wins, and existing layers are never overwritten.
            foreach (var supportLayerData in supportLayerDatas.OrderBy(x => x.SequentialId))
            {
                if (result.ContainsKey(supportLayerData.Z))
                {
                    continue;
                }

                AddFallbackLayer(supportLayerData.Z, supportLayerData.SequentialId);
            }

            return result;
        }

        public static List<MicroLayerContours> AlignMicroLayerContoursToPrintLayers(
            IReadOnlyList<MicroLayerContours> modelContours,
            IReadOnlyList<long> printLayerZUms)
        {
            if (modelContours is null)
            {
                throw new ArgumentNullException(nameof(modelContours));
            }

            if (printLayerZUms is null)
            {
                throw new ArgumentNullException(nameof(printLayerZUms));
            }

            var orderedSource = modelContours.OrderBy(x => x.Z).ToList();
            // For duplicate Z values the first one from the stable sort is kept, which is the
            // earliest in input order.
            var sourceByZ = orderedSource
                .GroupBy(x => x.Z)
                .ToDictionary(x => x.Key, x => x.First());

            var alignedContours = new List<MicroLayerContours>(printLayerZUms.Count);
            for (var i = 0; i < printLayerZUms.Count; i++)
            {
                // Throws OverflowException if a print height exceeds the int range.
                var z = checked((int)printLayerZUms[i]);
                MicroLayerContours? source = null;
                // An empty source list also takes this branch; exactMatch is then null, and the
                // entry gets empty contour lists.
                if (sourceByZ.TryGetValue(z, out var exactMatch) || orderedSource.Count <= 0)
                {
                    source = exactMatch;
                }
                else
                {
                    // With no exact match, the first source at or above the midpoint to the
                    // previous print height is used, with 0 before the first layer. Example: print
                    // Zs 100, 300 and sources 150, 250 give midpoint 200 for 300, which picks 250.
                    // Division truncates toward zero.
                    var previousZ = i != 0 ? printLayerZUms[i - 1] : 0;
                    var midValueZ = (previousZ + printLayerZUms[i]) / 2;
                    source = orderedSource.FirstOrDefault(x => x.Z >= midValueZ);

                    // Falls back to the highest source when none reaches the midpoint.
                    source ??= orderedSource[orderedSource.Count - 1];
                }

                // SequentialId is renumbered to the print-layer index. The contour lists are new
                // outer lists, but their inner lists are shared with the source.
                alignedContours.Add(new MicroLayerContours
                {
                    SequentialId = i,
                    Z = z,
                    EntireContour = source?.EntireContour is not null ? new List<List<List<ScaledPoint>>>(source.EntireContour) : new List<List<List<ScaledPoint>>>(),
                    InnerContour = source?.InnerContour is not null ? new List<List<List<ScaledPoint>>>(source.InnerContour) : new List<List<List<ScaledPoint>>>(),
                    OuterContour = source?.OuterContour is not null ? new List<List<List<ScaledPoint>>>(source.OuterContour) : new List<List<List<ScaledPoint>>>(),
                });
            }

            return alignedContours;
        }

        public void PopulateTravelRetractionRegions(
            IReadOnlyList<MicroLayerContours> contours,
            IReadOnlyList<IPrintLayer> printLayers)
        {
            // Contours and print layers are paired by index, so printLayers needs at least
            // contours.Count entries. Each contour is updated in place.
            for (var i = 0; i < contours.Count; i++)
            {
                var contour = contours[i];
                var printLayer = printLayers[i];

                // Gathers islands of all three pillar types, not only the no-spread-out kind the
                // variable name suggests.
                var pillarNoSpreadOutIslands = printLayer
                    .GetIslandsOf<PillarWithNoSpreadOutIslands>()
                    .Concat(printLayer.GetIslandsOf<PillarWithSpreadOutIslands>())
                    .Concat(printLayer.GetIslandsOf<RegularPillar>());

                var regions = pillarNoSpreadOutIslands.Select(x => x.SaveRegion).ToList();
                // Each SaveRegion is cleaned up separately, and the results are flattened into one
                // list.
                contour.TravelRetractionRegions = regions.SelectMany(x => x.CleanUp()).ToList();
            }
        }

        private int CountLeadingLayers(Dictionary<int, (int SequentialId, LayerEntity LayerEntities)> zHeightInUm)
        {
            // Any first-layers state other than Inactive means no leading layers.
            if (sessionSet.Misc.FirstLayersWorkState.ToValueOrThrow() != WorkState.Inactive)
            {
                return 0;
            }

            var layersCountApartFromModelType = 1;
            // Counts 1 for the first entry in the map's enumeration order, plus each later entry
            // with any entity flag.
            layersCountApartFromModelType += zHeightInUm.Values.Skip(1).Count(x => x.LayerEntities is not LayerEntity.None);

            // Only the first entry counts, so a single leading layer.
            if (layersCountApartFromModelType <= 1)
            {
                return 1;
            }

            // Normal bottom mode drops one from the count. With four flagged later entries the
            // count is 5, Normal mode gives 4, and the result is the number of EntityPhase values
            // plus 4.
            var firstModels = sessionSet.Misc.BottomModel.ModelMode.ToValueOrThrow() == ModelMode.Normal
                ? layersCountApartFromModelType - 1
                : layersCountApartFromModelType;
            return Enum.GetValues<EntityPhase>().Length + firstModels;
        }

        private async Task<List<SupportLayerData>> ComputeSupportLayersAsync(
            Dictionary<int, (int SequentialId, LayerEntity LayerEntities)> zHeightInUm,
            GenerationService generationData,
            BoundingBox globalBoundingBox,
            CancellationToken token)
        {
            var supportOptimizationData = await supportHelper.MCreateContoursForOptimalityAsync(sessionSet, Models, generationData, globalBoundingBox, token);
            var printingScope = sessionSet.Misc.PrintingScope.ToValueOrThrow();

            // Only when the grouped-optimality feature is enabled and the scope is group_test or
            // group_final is the caller's map changed.
            if (AuraCoreUtils.IsFeatureEnabled(supportOptimizationData.EditionFeaturesDependency?.OptimalityFix.GroupedOptimalityPrintingScope) &&
                printingScope.IsAnyOf(LibSlicingSessionConsts.PrintingScopes.Values.group_test, LibSlicingSessionConsts.PrintingScopes.Values.group_final))
            {
                // Writes back into the passed dictionary: existing keys get their same values
                // again, and missing support heights are added.
                foreach (var entry in ExtendLayerMapWithSupport(zHeightInUm, supportOptimizationData.ModelsLayerContoursPerHeight))
                {
                    zHeightInUm[entry.Key] = entry.Value;
                }
            }

            // The support data is returned whether or not the map was extended.
            return supportOptimizationData.ModelsLayerContoursPerHeight;
        }
    }
}

/*
 * A sliced model exposes its micro layers, counts of macro layers and macro layer groups,
 * work-unit counts for each progress stage, and two async generators.
 * GenerateInitialWallFamiliesAsync returns a map from int keys to areas. That map has the shape
 * GeneratePrintLayersAsync takes as areasInset0. Both generators take the shared
 * GenerationService.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Aura2.EntityFiller
{
    public interface ISlicedModel
    {
        List<EntityFiller.MicroLayer.MicroLayerBase> MicroLayers { get; }
        /// <summary>
        /// These counts give the number of work units each stage reports, so progress totals can be
        /// summed before work starts.
        /// </summary>
        int GetPostWallProgressWorkUnits();
        bool HasConfiguredFiberInfill();
        int GetMacroLayerCount();
        int GetMacroLayerGroupCount();
        int GetPreparingToolpathAreaProgressWorkUnits();
        int GetPerimeterTransferProgressWorkUnits();
        int GetInfillTransferProgressWorkUnits();
        int GetSurfaceOwnershipPreparationProgressWorkUnits();
        int GetInitialWallProgressWorkUnits();
        /// <summary>
        /// The token defaults to none, so callers that omit it cannot cancel the run.
        /// </summary>
        Task<List<LayersStruct.PrintLayer.ModelPrintLayer.IModelPrintLayer>> GeneratePrintLayersAsync(
            Dictionary<int, List<List<List<Geometry.ScaledPoint>>>> areasInset0,
            Aura.Engine.Util.Services.GenerationService generationData,
            Aura.Engine.Util.GeometryBasics.BoundingBox globalBoundingBox,
            CancellationToken token = default);
        Task<Dictionary<int, List<List<List<Geometry.ScaledPoint>>>>> GenerateInitialWallFamiliesAsync(
            Aura.Engine.Util.Services.GenerationService generationData,
            CancellationToken token = default);
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.Services;
using Aura2.EntityFiller.MicroLayer;
using Aura2.Geometry;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.SettingsDB.Models;

namespace Aura2.EntityFiller;

/// <summary>
/// The state of a sliced model: its session, its micro layers in print order and the same layers
/// grouped by macro layer (each group holds one macro layer's micro layers, its MicroLayerMacro
/// included).
/// </summary>
public partial class SlicedModel : ISlicedModel
{
    private readonly SessionSet sessionSet;
    private readonly List<MicroLayerMacro> macroLayers;
    private readonly List<List<MicroLayerBase>> layerGroups;
    private readonly List<MicroLayerBase> _fulledLayers;
    private GenerationService generationService2;
    private List<List<List<List<ScaledPoint>>>> insetAreasCache;
    private List<List<List<List<ScaledPoint>>>> filledAreasCache;
    private FillerWorkerState workerState;
    private ShellPlan fillerState;

    /// <summary>
    /// microLayers come in print order; a group starts at each new MacroLayerIndex.
    /// </summary>
    public SlicedModel(SessionSet sessionSet, List<MicroLayerBase> microLayers)
    {
        this.sessionSet = sessionSet;
        MicroLayers = microLayers;
        _fulledLayers = microLayers;
        macroLayers = microLayers.OfType<MicroLayerMacro>().ToList();
        layerGroups = microLayers.GroupBy(m => m.MacroLayerIndex).Select(g => g.ToList()).ToList();
    }

    public List<MicroLayerBase> MicroLayers { get; }

    private List<MicroLayerBase> AllMicroLayers => MicroLayers;

    public int GetMacroLayerCount() => macroLayers.Count;

    /// <summary>
    /// A micro layer gets a fiber infill producer only when its settings enable fiber infill.
    /// </summary>
    public bool HasConfiguredFiberInfill() => MicroLayers.Any(m => m.FiberInfillProducer != null);

    /// <summary>
    /// One unit per micro layer for each of the infill and print-layer passes that follow the
    /// walls.
    /// </summary>
    public int GetPostWallProgressWorkUnits() => GetInfillTransferProgressWorkUnits() + MicroLayers.Count;

    /// <summary>
    /// Runs the offset, surface, perimeter and shell stages, then returns each micro layer's area
    /// after its outer wall, keyed by the micro layer's index.
    /// </summary>
    public Task<Dictionary<int, List<List<List<ScaledPoint>>>>> GenerateInitialWallFamiliesAsync(
        GenerationService generationData, CancellationToken token = default)
    {
        generationService2 = generationData;
        RunGenerationSteps(generationData, token);
        FillLayers(token);
        return Task.FromResult(MicroLayers.ToDictionary(m => m.LayerIndex, m => m.AreaAfterInsetP0));
    }

    public async Task<List<IModelPrintLayer>> GeneratePrintLayersAsync(
        Dictionary<int, List<List<List<ScaledPoint>>>> areasInset0, GenerationService generationData,
        BoundingBox globalBoundingBox, CancellationToken token = default)
    {
        generationService2 = generationData;
        await GenerateSolidInfillAsync(areasInset0, generationData, token);
        await GenerateInfill(areasInset0, generationData, globalBoundingBox, token);
        return MicroLayers.Select(m => m.GetPrintLayer()).ToList();
    }
}

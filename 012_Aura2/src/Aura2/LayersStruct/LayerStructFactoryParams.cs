using System.Diagnostics;
using Aura2.Aura.Engine.Util.Services;
using Aura2.EntityFiller;
using Aura2.LayersStruct.BlockFactory;
using Aura2.SettingsDB.Models;

namespace Aura2.LayersStruct
{
    /// <summary>
    /// The helpers the layer structure is filled with.
    /// </summary>
    public sealed class LayerStructParams(
        ISupportHelperWrapper supportHelperWrapper,
        IEntityFillerFactory entityFillerFactory,
        IBlockFactory blockFactory,
        IEntityFillerHelperWrapper entityFillerHelper)
    {
        public ISupportHelperWrapper SupportHelperWrapper { get; } = supportHelperWrapper;
        public IEntityFillerFactory EntityFillerFactory { get; } = entityFillerFactory;
        public IBlockFactory BlockFactory { get; } = blockFactory;
        public IEntityFillerHelperWrapper EntityFillerHelper { get; } = entityFillerHelper;
    }

    /// <summary>
    /// The run the layer structure is generated for: its progress service, runtime options and
    /// the stopwatch of the whole generation.
    /// </summary>
    public sealed class LayerStructGenerationServiceData(
        GenerationService generationData,
        SlicingRuntimeOptions? runtimeOptions,
        Stopwatch stopwatch)
    {
        public GenerationService GenerationData { get; } = generationData;
        public SlicingRuntimeOptions? RuntimeOptions { get; } = runtimeOptions;
        public Stopwatch Stopwatch { get; } = stopwatch;
    }

    public sealed class LayerStructFactoryParams(
        SessionSet sessionSet,
        LayerStructParams layerStructParams,
        LayerStructGenerationServiceData generationServiceData)
    {
        public SessionSet SessionSet { get; } = sessionSet;
        public LayerStructParams LayerStructParams { get; } = layerStructParams;
        public LayerStructGenerationServiceData GenerationServiceData { get; } = generationServiceData;
    }
}

/*
 * Contracts for running the slicer and for packaging its output as a generation result. An engine
 * either produces a complete result in memory or writes G-code to a TextWriter and returns a
 * summary. The builder's default Build can turn such a summary into a result.
 */
using Aura2.Aura.Engine.Util.Services;
using Aura2.LayersStruct;
using Aura2.SettingsDB.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Aura2.SlicingEngine
{
    /// <summary>
    /// Implementations must supply BuildGenerationResult; Build has a default body that creates a
    /// new GenerationResult.Builder on each call.
    /// </summary>
    public interface IGenerationResultBuilder
    {
        IGenerationResult BuildGenerationResult(SessionSet sessionSet, string gCode, List<LayersStruct.PrintLayer.PrintLayerMacro> printLayers,
            List<PostProcessors.Blocks.PPBlock> blocks, List<Aura.Models.Entities.PrintData.SlotData> slotsData,
            Aura.Models.Entities.PrintData.TimeConsumption timeConsumption, int totalLayers, List<Slicer.ITriangleModel> triangleModelList);

        /// <summary>
        /// The result of a run written to a writer, from its summary and the settings it ran with.
        /// </summary>
        IGenerationResult Build(GenerationSummary summary, RawMementoBundle mementoBundle) => new GenerationResult.Builder().Build(summary, mementoBundle);
    }

    public interface ISlicingEngine
    {
        /// <summary>
        /// Returns a tuple pairing the result with an exception; rb and runtimeOptions may be left
        /// null.
        /// </summary>
        Task<(IGenerationResult Result, Exception Exception)> GenerateAsync(SessionSet sessionSet, List<Part> parts,
            GenerationService generationData, CancellationToken ct, IGenerationResultBuilder rb = null, SlicingRuntimeOptions runtimeOptions = null);

        Task<(GenerationSummary Result, Exception Exception)> GenerateToAsync(SessionSet sessionSet, List<Part> parts,
            GenerationService generationData, TextWriter gCodeWriter, CancellationToken ct, SlicingRuntimeOptions runtimeOptions = null);

        /// <summary>
        /// Has no session set or parts parameters; its input comes from generationData alone.
        /// </summary>
        Task<(GenerationSummary Result, Exception Exception)> RegenerateBlocksToAsync(GenerationService generationData, TextWriter gCodeWriter,
            CancellationToken ct, SlicingRuntimeOptions runtimeOptions = null);
    }
}

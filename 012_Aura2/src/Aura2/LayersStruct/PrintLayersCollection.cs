/*
 * Turns the print-layer macros into post-processor blocks through a builder.
 * GenerateBlocksToCollectionCore walks every non-empty layer in macro order, attaches any
 * print-pause request matched by BuildPauseMap, and reports progress per layer. When batching is
 * on, it yields each stable block range as soon as it is ready. The public methods either drain
 * that walk for its effect on the builder or hand it out as a lazy batch stream. PrepareAsync
 * splits all layers, empty ones included, into index ranges that run as tasks sharing one
 * BatchState.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Aura2.Aura.Engine;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Aura.Util;
using Aura2.Aura.Util.Extensions;
using Aura2.LayersStruct.PrintLayer;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Models;

namespace Aura2.LayersStruct;

[ExcludeFromCodeCoverage]
public partial class PrintLayersCollection(SessionSet sessionSet, List<PrintLayer.PrintLayerMacro> printLayers) : IPrintLayersCollection {
    /// <summary>
    /// Held as passed to the constructor; every generation and query method reads this list in its
    /// current order.
    /// </summary>
    private readonly List<PrintLayer.PrintLayerMacro> _printLayersMacros = printLayers;
    private readonly SessionSet _sessionSet = sessionSet;

    public List<PrintLayer.PrintLayerMacro> PrintLayersMacros => _printLayersMacros;

    #region Public

    /// <summary>
    /// Walks the core iterator to the end with batching off, so it yields nothing and the work
    /// lands in the builder; the ref is not written back.
    /// </summary>
    public void GenerateBlocksToCollection(
        ref IPPBlocksCollectionBuilder collectionBuilder,
        GenerationService generationData,
        CancellationToken token = default,
        SlicingRuntimeOptions? runtimeOptions = null,
        bool isSpiralVase = false) {

        foreach (IReadOnlyList<PPBlock> _ in GenerateBlocksToCollectionCore(
                     collectionBuilder,
                     generationData,
                     useParallel: true,
                     token,
                     runtimeOptions,
                     isSpiralVase)) {
        }
    }

    /// <summary>
    /// Lazy: no layer is processed and no pause check runs until the caller enumerates the result.
    /// </summary>
    public IEnumerable<IReadOnlyList<PPBlock>> GenerateBlockBatches(
        IPPBlocksCollectionBuilder collectionBuilder,
        GenerationService generationData,
        CancellationToken token = default,
        SlicingRuntimeOptions? runtimeOptions = null,
        bool isSpiralVase = false) {

        return GenerateBlocksToCollectionCore(
            collectionBuilder,
            generationData,
            useParallel: false,
            token,
            runtimeOptions,
            isSpiralVase);
    }

    #endregion

    #region Task

    /// <summary>
    /// The pause map lookup and the non-vase argument check also run only on first enumeration.
    /// </summary>
    private IEnumerable<IReadOnlyList<PPBlock>> GenerateBlocksToCollectionCore(
        IPPBlocksCollectionBuilder collectionBuilder,
        GenerationService generationData,
        bool useParallel,
        CancellationToken token,
        SlicingRuntimeOptions? runtimeOptions,
        bool isSpiralVase) {

        int blocksCountBefore = 0;
        int processedLayersCount = 0;

        List<IPrintLayer> iterateLayers = _printLayersMacros
            .SelectMany(x => x.PrintLayers)
            .Where(y => !y.IsEmpty())
            .ToList();
        int totalLayersCount = iterateLayers.Count;
        // Pause tags here and in BuildPauseMap are both 1-based positions in this non-empty list,
        // so they line up as long as both skip the same layers.
        Dictionary<int, PrintPauseRequest> pauseMap = BuildPauseMap(runtimeOptions, iterateLayers, isSpiralVase);
        int nextPauseIndex = 1;

        collectionBuilder.AddLayerCount(totalLayersCount);

        for (int layerIndex = 0; layerIndex < _printLayersMacros.Count; layerIndex++) {
            token.ThrowIfCancellationRequested();
            PrintLayer.PrintLayerMacro layerMacro = _printLayersMacros[layerIndex];
            for (int innerLayerIndex = 0; innerLayerIndex < layerMacro.PrintLayers.Count; innerLayerIndex++) {
                token.ThrowIfCancellationRequested();
                IPrintLayer layer = layerMacro.PrintLayers[innerLayerIndex];
                if (layer.IsEmpty()) {
                    continue;
                }

                // Counts only non-empty layers, so the third non-empty layer gets tag 3 even if
                // empty layers came before it.
                int nextPauseTag = nextPauseIndex++;
                string? pauseTagSuffix = null;
                if (pauseMap.TryGetValue(nextPauseTag, out PrintPauseRequest? pause)) {
                    string pauseParametersJson = JsonSerializer.Serialize(new {
                        layer_index = nextPauseTag,
                        target_height_mm = layer.AbsoluteZUM,
                        print_pause_reason = pause.Reason.ToString(),
                        print_pause_custom_command = pause.GCode ?? string.Empty
                    });
                    // GCode was checked as non-blank in BuildPauseMap, so Trim is called on a
                    // non-null string.
                    pauseTagSuffix = $",aura_pause_parameters={pauseParametersJson},aura_pause_result=mergeback_required,aura_custom_command={pause.GCode!.Trim()}";
                }

                LayersDataHelper.ProcessLayerPPBlocks(
                    layer,
                    ref collectionBuilder,
                    isPrimary: false,
                    progressToken: null,
                    cancellationToken: token,
                    pauseTag: nextPauseTag,
                    tagSuffix: pauseTagSuffix);

                generationData.IncrementLayerProgress(
                    "ProcessingTime",
                    ++processedLayersCount,
                    totalLayersCount);
                token.ThrowIfCancellationRequested();

                // Example: with 10 blocks already emitted and a stable end of 25, blocks 10 to 24
                // are yielded and 25 becomes the new start. A stable end of 25 or less yields
                // nothing, and those blocks wait for a later layer or the final tail.
                if (!useParallel) {
                    List<PPBlock> readyBlocks = collectionBuilder.GetBlocks();
                    int batchTotalCount = PreheatCommitBoundary.GetStableEnd(readyBlocks, _sessionSet);
                    if (batchTotalCount > blocksCountBefore) {
                        List<PPBlock> readyBatch = readyBlocks.GetRange(
                            blocksCountBefore,
                            batchTotalCount - blocksCountBefore);
                        blocksCountBefore = batchTotalCount;
                        // The prefix is committed before the yield, so the builder already counts
                        // these blocks as done while the caller holds the batch.
                        collectionBuilder.CommitBlockPrefix(batchTotalCount);
                        yield return readyBatch;
                    }
                }
            }
        }

        collectionBuilder.AddEndPreparation();
        generationData.IncrementLayerProgress("ProcessingTime", totalLayersCount, totalLayersCount);
        token.ThrowIfCancellationRequested();

        List<PPBlock> fullBlocks = collectionBuilder.GetBlocks();
        // Emits everything after the last committed count, including the end-preparation blocks
        // and any blocks that never reached a stable boundary.
        if (!useParallel && fullBlocks.Count > blocksCountBefore) {
            yield return fullBlocks.GetRange(
                blocksCountBefore,
                fullBlocks.Count - blocksCountBefore);
        }
    }

    /// <summary>
    /// Maps each pause request to the first layer whose Z is at or above the target. With layer Z
    /// values 200, 400 and 600, a target of 350 maps to tag 2, and a target of 700 is skipped.
    /// </summary>
    private static Dictionary<int, PrintPauseRequest> BuildPauseMap(
        SlicingRuntimeOptions? runtimeOptions,
        IReadOnlyList<IPrintLayer> iterateLayers,
        bool isSpiralVase) {

        IReadOnlyList<PrintPauseRequest> pauseRequests = runtimeOptions?.PrintPauses ?? Array.Empty<PrintPauseRequest>();
        if (pauseRequests.Count == 0) {
            return new Dictionary<int, PrintPauseRequest>();
        }

        if (!isSpiralVase) {
            // Any pause request at all makes generation fail when not in vase mode, even one that
            // would map past the last layer.
            throw new ArgumentException("Print pauses are supported only for Vase Mode");
        }

        var pauseMap = new Dictionary<int, PrintPauseRequest>();
        foreach (PrintPauseRequest request in pauseRequests.OrderBy(static r => r.PrintZUM)) {
            if (request is null) {
                throw new ArgumentException("Print pause request cannot be null");
            }

            long targetZ = request.PrintZUM;
            if (targetZ <= 0) {
                throw new ArgumentOutOfRangeException("TargetZ", "Print pause target_z must be greater than zero");
            }

            if (string.IsNullOrWhiteSpace(request.GCode)) {
                throw new ArgumentException("Print pause custom command cannot be empty");
            }

            int layerIndex = 0;
            while (layerIndex < iterateLayers.Count && iterateLayers[layerIndex].AbsoluteZUM < targetZ) {
                layerIndex++;
            }

            if (layerIndex >= iterateLayers.Count) {
                continue;
            }

            int tag = layerIndex + 1;
            // Requests are taken in ascending target order, so when two land on the same layer,
            // TryAdd keeps the lower one.
            pauseMap.TryAdd(tag, request);
        }

        return pauseMap;
    }

    #endregion

    /// <summary>
    /// generationData may be null, but it is stored with a null-forgiving operator.
    /// </summary>
    public async Task PrepareAsync(
        IPPBlocksCollectionBuilder collectionBuilder,
        GenerationService? generationData = null,
        CancellationToken cancellationToken = default) {

        List<IPrintLayer> iterateLayers = _printLayersMacros.SelectMany(x => x.PrintLayers).ToList();

        BatchState state = new BatchState();
        state.Generation = generationData!;
        state.Builder = collectionBuilder;
        state.Token = cancellationToken;
        state.Layers = iterateLayers;
        state.Cursor = 0;
        state.Lock = new object();

        List<Task> tasks = new List<Task>();
        // The chunk size is half the layer count, which gives 2 tasks for 4 layers ([0,2) and
        // [2,4)), 3 for 5 layers, 1 for a single layer, and none for zero layers.
        int amount = iterateLayers.Count / 2;
        for (int i = 0; i < iterateLayers.Count;) {
            ChunkState task = new ChunkState();
            task.Start = i;
            task.Owner = state;
            // When amount is 0 the assignment is skipped by short-circuit, and End falls back to
            // the layer count.
            if (amount == 0 || (task.End = i + amount) > task.Owner.Layers.Count) {
                task.End = task.Owner.Layers.Count;
            }

            Task t = Task.Run(task.Proc, task.Owner.Token);
            tasks.Add(t);
            i = task.End;
        }

        // A task cancelled before it starts makes WhenAll throw; the check after it covers
        // cancellation that the tasks did not surface.
        await Task.WhenAll(tasks);
        state.Token.ThrowIfCancellationRequested();
    }

    public bool HasReinforcedInsets() {
        // Returns false without scanning when TrueAny reports false for the macro list. Otherwise
        // it returns true when any layer of any macro reports reinforced insets.
        return _printLayersMacros.TrueAny()
            ? _printLayersMacros.SelectMany(static f => f.PrintLayers)
                .Count(static w => w.HasReinforcedInsets()) > 0
            : false;
    }

    public bool HasReinforcedInfills() {
        return _printLayersMacros.TrueAny()
            ? _printLayersMacros.SelectMany(static f => f.PrintLayers).Count(
                static w => w.HasReinforcedInfills()) > 0
            : false;
    }

    /// <summary>
    /// One instance is shared by every ChunkState of a PrepareAsync call. Cursor starts at 0 and
    /// Lock is a fresh object for each call.
    /// </summary>
    internal sealed class BatchState {
        public CancellationToken Token;
        public List<IPrintLayer> Layers = null!;
        public IPPBlocksCollectionBuilder Builder = null!;
        public object Lock = null!;
        public GenerationService Generation = null!;
        public int Cursor;
    }

    internal sealed partial class ChunkState {
        /// <summary>
        /// Start is inclusive and End is exclusive, both indexes into Owner.Layers; the ranges made
        /// by one PrepareAsync call are contiguous and do not overlap.
        /// </summary>
        public int Start;
        public int End;
        public BatchState Owner = null!;
    }

}

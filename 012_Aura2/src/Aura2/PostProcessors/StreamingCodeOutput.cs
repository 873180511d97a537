/*
 * Connects the time planner to the post-processor's batch writer. The batches pass through
 * planner.Process with the completion callback, and its result goes to WriteCodeBatchesAsync with
 * the printer state and writer, whose block and slot lists are returned.
 */
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.PostProcessors.Blocks;
using Aura2.PostProcessors.Time;

namespace Aura2.PostProcessors;

public static class StreamingCodeOutput
{
    public static async Task<(List<PPBlock >Blocks, List<SlotData> Slots)> WriteAsync(
        PostProcessor processor,
        TimePlanner planner,
        IAsyncEnumerable<IReadOnlyList<PPBlock>> batches,
        PrinterState printerState,
        TextWriter writer,
        CancellationToken cancellationToken,
        Action<TimeConsumption> completed)
    {
        // ConfigureAwait(false) lets the continuation run without the caller's synchronization
        // context.
        return await processor.WriteCodeBatchesAsync(
            planner.Process(batches, completed, cancellationToken), 
            printerState, 
            0.0, 
            writer, 
            cancellationToken, false).ConfigureAwait(false);
    }
}

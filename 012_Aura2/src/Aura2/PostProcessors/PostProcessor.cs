/*
 * Turns an ordered list of post-processor blocks into printer code text, one block at a time, by
 * looking up each block's runtime type in a table of GetBlockCode overloads that derived
 * post-processors override. The GetCode, WriteCode, WriteCodeAsync and WriteCodeBatchesAsync entry
 * points all run one core loop. That loop inserts ;WIDTH/;HEIGHT tags when extrusion size changes,
 * splits multi-line output, fills layer times into CurrentLayer lines, and can rebuild a block
 * list whose start/end indices match output line numbers. The printer state passed in is stored on
 * the instance for the run, finished at the end, and its output material is returned. FlushState
 * batches asynchronous writes to a TextWriter.
 */
using Aura2.PostProcessors.Blocks;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.Aura.Models.Enums;

namespace Aura2.PostProcessors;

public abstract class PostProcessor
{
    /// <summary>
    /// The key is the exact runtime type from GetType(), so a subclass of a listed block type is
    /// not found and the indexer lookup throws KeyNotFoundException.
    /// </summary>
    protected virtual Dictionary<Type, Func<PPBlock, string>> _blockTypeDictionary { get; }
    /// <summary>
    /// Overwritten at the start of every core run, so it holds the state of the most recent
    /// conversion on this instance.
    /// </summary>
    protected virtual PrinterState _printerState { get; set; }

    public PostProcessor()
    {
        // Each lambda casts with `as` only to select the matching overload at compile time. The
        // cast cannot yield null for a non-null block, because the key is the block's own type.
        _blockTypeDictionary = new Dictionary<Type, Func<PPBlock, string>>()
        {
	        {typeof(Acceleration),          b => GetBlockCode(b as Acceleration)},
	        {typeof(BedHeatupFast),         b => GetBlockCode(b as BedHeatupFast)},
	        {typeof(BedHeatupSlow),         b => GetBlockCode(b as BedHeatupSlow)},
	        {typeof(ChamberHeatupFast),     b => GetBlockCode(b as ChamberHeatupFast)},
	        {typeof(ChamberHeatupSlow),     b => GetBlockCode(b as ChamberHeatupSlow)},
	        {typeof(ChangeExtruder),        b => GetBlockCode(b as ChangeExtruder)},
	        {typeof(RestoreToolPosition),   b => GetBlockCode(b as RestoreToolPosition)},
	        {typeof(Comment),               b => GetBlockCode(b as Comment)},
	        {typeof(CustomText),            b => GetBlockCode(b as CustomText)},
	        {typeof(Cut),                   b => GetBlockCode(b as Cut)},
	        {typeof(Delay),                 b => GetBlockCode(b as Delay)},
	        {typeof(CurrentEntityType),     b => GetBlockCode(b as CurrentEntityType)},
	        {typeof(Extrude),               b => GetBlockCode(b as Extrude)},
	        {typeof(ExtruderHeatupFast),    b => GetBlockCode(b as ExtruderHeatupFast)},
	        {typeof(ExtruderHeatupSlow),    b => GetBlockCode(b as ExtruderHeatupSlow)},
	        {typeof(FanOn),                 b => GetBlockCode(b as FanOn)},
	        {typeof(Home),                  b => GetBlockCode(b as Home)},
	        {typeof(CurrentLayer),          b => GetBlockCode(b as CurrentLayer)},
	        {typeof(CurrentMacroLayer),     b => GetBlockCode(b as CurrentMacroLayer)},
	        {typeof(LayersCount),           b => GetBlockCode(b as LayersCount)},
	        {typeof(Jerk),                  b => GetBlockCode(b as Jerk)},
	        {typeof(Move),                  b => GetBlockCode(b as Move)},
	        {typeof(ModelArcMoveD),         b => GetBlockCode(b as ModelArcMoveD)},
	        {typeof(ModelMoveD),            b => GetBlockCode(b as ModelMoveD)},
	        {typeof(ArcMove),               b => GetBlockCode(b as ArcMove)},
	        {typeof(Parking),               b => GetBlockCode(b as Parking)},
	        {typeof(Unparking),             b => GetBlockCode(b as Unparking)},
	        {typeof(EndReinforcedPolygon),  b => GetBlockCode(b as EndReinforcedPolygon)},
	        {typeof(StartReinforcedPolygon),b => GetBlockCode(b as StartReinforcedPolygon)},
	        {typeof(ResetExtrusion),        b => GetBlockCode(b as ResetExtrusion)},
	        {typeof(Retract),               b => GetBlockCode(b as Retract)},
	        {typeof(SetExtruderMode),       b => GetBlockCode(b as SetExtruderMode)},
	        {typeof(SetAbsolutePositioning),b => GetBlockCode(b as SetAbsolutePositioning)},
	        {typeof(SetUnitsToMM),          b => GetBlockCode(b as SetUnitsToMM)},
	        {typeof(SynchronizeMotions),    b => GetBlockCode(b as SynchronizeMotions)},
	        {typeof(PausePrint),            b => GetBlockCode(b as PausePrint)},
	        {typeof(Travel),                b => GetBlockCode(b as Travel)},
	        {typeof(ModelTravelD),          b => GetBlockCode(b as ModelTravelD)},
	        {typeof(RawCommand),            b => GetBlockCode(b as RawCommand)}
        };
    }

    /// <summary>
    /// Exposes the names of the protected members as plain strings.
    /// </summary>
    public static class PrivateNames
    {
	    public static string _blockTypeDictionary => nameof(_blockTypeDictionary);
	    public static string _printerState => nameof(_printerState);
	    public static string SetStartEndIndex => nameof(SetStartEndIndex);
    }

    public (string output, List<PPBlock> newBlocks, List<SlotData> outputMaterial)
	    GetCode(List<PPBlock> blocks, PrinterState printerState, double totalTime)
    {
	    // Same as the full overload, but with no cancellation and no progress callback.
	    return GetCode(blocks, printerState, totalTime, CancellationToken.None);
    }

    public (string output, List<PPBlock> newBlocks, List<SlotData> outputMaterial)
	    GetCode(List<PPBlock> blocks, PrinterState printerState, double totalTime,
		    CancellationToken cancellationToken, Action? onWorkUnitCompleted = null)
    {
	    // The whole output accumulates in memory before it is returned as one string.
	    var sb = new StringBuilder();

	    cancellationToken.ThrowIfCancellationRequested();

	    // The blocks go in as one batch. The core is waited on synchronously; the append delegate
	    // finishes at once, so no awaited write is left pending. captureUpdatedBlocks is true, so
	    // newBlocks receives one entry per written line or tag.
	    var (newBlocks, outputMaterial) = WriteCodeBatchesCoreAsync(
		    ChunkedBlocks(blocks),
		    printerState, totalTime,
		    chunk =>
		    {
			    sb.Append(chunk);
			    return ValueTask.CompletedTask;
		    },
		    captureUpdatedBlocks: true,
		    cancellationToken,
		    flushAfterBatchAsync: null,
		    layerTimingKnown: true,
		    onWorkUnitCompleted: onWorkUnitCompleted).GetAwaiter().GetResult();

	    return (sb.ToString(), newBlocks, outputMaterial);
    }

    public (List<PPBlock> newBlocks, List<SlotData> outputMaterial) WriteCode(List<PPBlock> blocks,
	    PrinterState printerState, double totalTime, TextWriter writer,
	    CancellationToken cancellationToken, bool captureUpdatedBlocks = false,
	    Action? onWorkUnitCompleted = null)
    {
	    if (writer is null)
	    {
		    throw new ArgumentNullException(nameof(writer));
	    }

	    // Each chunk goes straight to the writer with no buffering, and the method blocks until
	    // the core has finished.
	    var ptr = WriteCodeBatchesCoreAsync(
		    ChunkedBlocks(blocks),
		    printerState, totalTime,
		    chunk => new ValueTask(writer.WriteAsync(chunk.AsMemory())),
		    captureUpdatedBlocks,
		    cancellationToken,
		    flushAfterBatchAsync: null,
		    layerTimingKnown: true,
		    onWorkUnitCompleted: onWorkUnitCompleted);

	    return ptr.GetAwaiter().GetResult();
    }
    
    public async Task<(List<PPBlock> newBlocks, List<SlotData> outputMaterial)> WriteCodeAsync(List<PPBlock> blocks,
	    PrinterState printerState, double totalTime, TextWriter writer,
	    CancellationToken cancellationToken, Action? onWorkUnitCompleted = null)
    {
	    // Takes the buffered path, which never captures updated blocks, so the returned newBlocks
	    // list is always empty.
	    return await WriteCodeBatchesAsync(
			    ChunkedBlocks(blocks),
			    printerState, totalTime,
			    writer,
			    cancellationToken,
			    layerTimingKnown: true,
			    onWorkUnitCompleted: onWorkUnitCompleted)
		    .ConfigureAwait(continueOnCapturedContext: false);
    }

    public async Task<(List<PPBlock> newBlocks, List<SlotData> outputMaterial)> WriteCodeBatchesAsync(
		IAsyncEnumerable<IReadOnlyList<PPBlock>> batches, 
		PrinterState printerState, 
		double totalTime,
        TextWriter writer, 
		CancellationToken cancellationToken,
		bool layerTimingKnown = true,
		Action? onWorkUnitCompleted = null)
    {
	    // Holds the buffer, writer, token and last-flush time shared by AppendAsync and FlushAsync
	    // during this one call.
	    var state = new FlushState();

	    state.Writer = writer;
	    state.Token = cancellationToken;

	    if (state.Writer is null)
	    {
		    throw new ArgumentNullException("Writer cannot be null.");
	    }

	    // The capacity matches the 65536-character limit at which AppendAsync flushes, so the
	    // buffer does not have to grow.
	    state.Buffer = new StringBuilder(65536);

	    // Starts the 100 ms flush timer from now rather than from zero, which would make the first
	    // append flush at once.
	    state.LastFlushTicks = Environment.TickCount64;
	    
	    // Passing FlushAsync as the after-batch hook empties the buffer at the end of every batch,
	    // as well as on size or time.
	    var result = await WriteCodeBatchesCoreAsync(batches, printerState, totalTime, state.AppendAsync, captureUpdatedBlocks: false, state.Token, 
			state.FlushAsync, layerTimingKnown, onWorkUnitCompleted).ConfigureAwait(continueOnCapturedContext: false);

	    // Writes whatever remains; FlushAsync returns at once when the buffer is already empty.
	    await state.FlushAsync().ConfigureAwait(continueOnCapturedContext: false);

	    return result;
    }

    private async ValueTask<(List<PPBlock> newBlocks, List<SlotData> outputMaterial)> WriteCodeBatchesCoreAsync(
		IAsyncEnumerable<IReadOnlyList<PPBlock>> batches, 
		PrinterState printerState,
		double totalTime,
		Func<string, ValueTask> writeAsync,
		bool captureUpdatedBlocks,
		CancellationToken cancellationToken,
		Func<ValueTask>? flushAfterBatchAsync = null,
		bool layerTimingKnown = true,
		Action? onWorkUnitCompleted = null)

    {
		cancellationToken.ThrowIfCancellationRequested();

	    // The last emitted tag values. They start null, so the first move with a valid width
	    // always emits tags.
	    string? currentWidth = null;
	    string? currentHeight = null;

	    _printerState = printerState;

        var updatedBlocks = new List<PPBlock>();
		// Counts lines written so far, including tag lines; it is used as the start/end index of
		// captured blocks.
		int currentIndex = 0;
		
		await foreach (IReadOnlyList<PPBlock> batch in batches.WithCancellation(cancellationToken).ConfigureAwait(false))
        {
            foreach (PPBlock block in batch)
            {
                cancellationToken.ThrowIfCancellationRequested();

                string? width = FormatWidth(block);

                string? height = FormatHeight(block);

                // Tags are written only when a width exists and either width or height differs
                // from the last tags. Example: 0.45/0.2 after 0.45/0.2 writes nothing; 0.45/0.3
                // next writes both tags again. A height without a width never triggers tags.
                if (width is not null && !(width == currentWidth && height == currentHeight))
                {
	                string widthTag = $";WIDTH:{width}";
	                await writeAsync(widthTag + "\n").ConfigureAwait(continueOnCapturedContext: false);
	                
	                if (captureUpdatedBlocks)
	                {
		                // Tag comments take the current line index as start and -1 as end.
		                updatedBlocks.Add(new Comment(widthTag, currentIndex, -1));
	                }
	                
	                currentIndex++;
	                
	                if (height is not null)
	                {
		                string heightTag = $";HEIGHT:{height}";
		                await writeAsync(heightTag + "\n").ConfigureAwait(continueOnCapturedContext: false);
		                
		                if (captureUpdatedBlocks)
		                {
			                updatedBlocks.Add(new Comment(heightTag, currentIndex, -1));
		                }
		                
		                currentIndex++;
	                }

	                currentWidth = width;
	                currentHeight = height;
                }

                cancellationToken.ThrowIfCancellationRequested();
                
                var ppB = _blockTypeDictionary[block.GetType()];

                string blockCode = ppB(block);
                
                // The hook sees the raw generated code before a trailing newline is added.
                ObserveGeneratedCode(block, blockCode, cancellationToken);

                cancellationToken.ThrowIfCancellationRequested();

                // A block whose code is "" writes nothing and does not advance the index, but it
                // still counts as a completed work unit below.
                if (blockCode.Length != 0)
                {
	                // Ensuring every block ends with a newline means a single-line block holds
	                // exactly one '\n', which HasMultipleLines depends on.
	                if (blockCode[^1] != '\n')
	                {
		                blockCode += "\n";
	                }

	                // Example: "G28\n" takes the single-line path; the three M117 lines of a
	                // default CurrentLayer take the split path.
	                if (HasMultipleLines(blockCode))
	                {
		                // When capturing, only the first written line of a CurrentLayer or Cut
		                // becomes a rebuilt block of that type; all other lines become Comment
		                // blocks.
		                bool isCurrentLayer         = block is CurrentLayer;
		                bool shouldClearInnerChange = block is Cut;
		                bool shouldCaptureChange    = true;

		                foreach (var res in EnumerateBlockLines(blockCode, block, totalTime, layerTimingKnown))
		                {
			                cancellationToken.ThrowIfCancellationRequested();
			                
			                // Empty entries are skipped and use no index.
			                if (string.IsNullOrEmpty(res))
				                continue;

			                await writeAsync(res + "\n").ConfigureAwait(continueOnCapturedContext: false);
		                    
			                if (captureUpdatedBlocks && isCurrentLayer)
			                {
				                var currentLayerBlock = block as CurrentLayer;

				                // Layer time is total print time minus the time at the end of this
				                // layer, rounded to 3 places: 3600 − 3412.3456 = 187.6544, stored
				                // as 187.654.
				                double changeValue = Math.Round(totalTime - currentLayerBlock!.TotalTimeToPrintAtEnd, 3);

				                // A fresh block is made with start and end both at this line, so
				                // the caller's CurrentLayer is left unchanged.
				                var changeBlock = new CurrentLayer(currentLayerBlock.LayerNumber, currentLayerBlock.LayerHeight);
				                
				                changeBlock.SetStartEndIndex(currentIndex, currentIndex);
				                changeBlock.LayerTime = changeValue.ToString();
				                
				                updatedBlocks.Add(changeBlock);
				                
				                isCurrentLayer = false;
			                }
			                else if (captureUpdatedBlocks && shouldClearInnerChange)
			                {
				                if (shouldCaptureChange)
				                {
					                // The rebuilt Cut keeps only the original block's extruder.
					                var cutBlock = new Cut(((Cut)block).Extruder);

					                cutBlock.SetStartEndIndex(currentIndex, currentIndex);
					                
					                updatedBlocks.Add(cutBlock);

					                shouldCaptureChange = false;
				                }
				                else
				                {
					                updatedBlocks.Add(new Comment(res, currentIndex, -1));
				                }
		                    }
			                else if (captureUpdatedBlocks)
			                {
				                updatedBlocks.Add(new Comment(res, currentIndex, -1));
			                }

			                currentIndex++;
		                }
	                }
	                else
	                {
		                // On the single-line path the caller's own block instance gets the indices
		                // and is added to the list.
		                await writeAsync(blockCode).ConfigureAwait(continueOnCapturedContext: false);

		                if (captureUpdatedBlocks)
		                {
			                block.SetStartEndIndex(currentIndex, currentIndex);
			                updatedBlocks.Add(block);
		                }

		                currentIndex++;
	                }
                }

                cancellationToken.ThrowIfCancellationRequested();

                // Fires once per input block, whether or not that block produced output.
                onWorkUnitCompleted?.Invoke();
            }

            if (flushAfterBatchAsync is not null)
            {
	            await flushAfterBatchAsync().ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        cancellationToken.ThrowIfCancellationRequested();

        // Finish runs only after every batch completes; if cancelled or faulted, it is never
        // called.
        _printerState.Finish();

        // newBlocks is empty unless captureUpdatedBlocks was true.
        return (updatedBlocks, _printerState.OutputMaterial);
    }
    
	/// <summary>
	/// Wraps the whole list as a single batch, so an after-batch flush hook runs exactly once per
	/// call.
	/// </summary>
	private static async IAsyncEnumerable<IReadOnlyList<PPBlock>> ChunkedBlocks(IReadOnlyList<PPBlock> blocks,
															  [EnumeratorCancellation] CancellationToken cancellationToken = default)
	{
		cancellationToken.ThrowIfCancellationRequested();

		yield return blocks;

		await Task.CompletedTask;
	}
    
    /// <summary>
    /// Default does nothing; derived classes can inspect each block with its generated code.
    /// </summary>
    protected virtual void ObserveGeneratedCode(PPBlock block, string code, CancellationToken token)
    { }

    /// <summary>
    /// Only the four move types with a positive length get a width; the first matching pattern in
    /// this order wins.
    /// </summary>
    private static string? FormatWidth(PPBlock block)
    {
	    double width;

	    if (block is ModelArcMoveD modelArcMove)
	    {
		    // Written as a negation, so a NaN length is also rejected.
		    if (!(modelArcMove.Length > 0))
			    return null;

		    width = modelArcMove.Width;
	    }
	    else if (block is ModelMoveD modelMove)
	    {
		    if (!(modelMove.Length > 0))
			    return null;

		    width = modelMove.Width;
	    }
	    else if (block is Move move)
	    {
		    if (!(move.Length > 0))
			    return null;

		    width = move.Width;
	    }
	    else if (block is ArcMove arcMove)
	    {
		    if (!(arcMove.Length > 0))
			    return null;

		    width = arcMove.Width;
	    }
	    else
	    {
		    return null;
	    }

	    if (width <= 0 || double.IsNaN(width) || double.IsInfinity(width))
		    return null;

	    // Up to four decimals, invariant culture: 0.123456 becomes "0.1235", 0.45 stays "0.45".
	    return width.ToString("0.####", CultureInfo.InvariantCulture);
    }

    private static string? FormatHeight(PPBlock block)
    {
	    double height;

	    if (block is ModelArcMoveD modelArcMove)
	    {
		    if (!(modelArcMove.Length > 0))
			    return null;

		    height = modelArcMove.Height;
	    }
	    else if (block is ModelMoveD modelMove)
	    {
		    if (!(modelMove.Length > 0))
			    return null;

		    height = modelMove.Height;
	    }
	    else if (block is Move move)
	    {
		    if (!(move.Length > 0))
			    return null;

		    height = move.Height;
	    }
	    else if (block is ArcMove arcMove)
	    {
		    if (!(arcMove.Length > 0))
			    return null;

		    height = arcMove.Height;
	    }
	    else
	    {
		    return null;
	    }

	    // Height uses three decimals, unlike width's four: 0.12345 becomes "0.123".
	    return FormatPositive(height);
    }

    private static string? FormatPositive(double value)
    {
	    if (value <= 0 || double.IsNaN(value) || double.IsInfinity(value))
		    return null;

	    return value.ToString("0.###", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// True only when the text holds at least two '\n' characters, whatever comes after the last
    /// one.
    /// </summary>
    private static bool HasMultipleLines(string code)
    {
	    int firstNewLine = code.IndexOf('\n');

	    if (firstNewLine >= 0)
	    {
		    return code.IndexOf('\n', firstNewLine + 1) >= 0;
	    }

	    return false;
    }

    /// <summary>
    /// Splits on '\n' without allocating an array, skipping empty segments such as the one after a
    /// trailing newline.
    /// </summary>
    private IEnumerable<string> EnumerateBlockLines(string blockCode, PPBlock block, double totalTime, bool layerTimingKnown)
    {
	    int start = 0;

	    while (start < blockCode.Length)
	    {
		    int newLine = blockCode.IndexOf('\n', start);
		    int end = newLine >= 0 ? newLine : blockCode.Length;

		    if (end > start)
		    {
			    string line = blockCode.Substring(start, end - start);

			    // When timing is known, a CurrentLayer line starting with the TotalTime key
			    // (leading spaces ignored) is used as a format string, with {0} replaced by the
			    // rounded layer time.
			    if (layerTimingKnown && block is CurrentLayer currentLayer && line.TrimStart().StartsWith(Strings.Keys.TotalTime, comparisonType: StringComparison.Ordinal))
			    {
				    double cutTime = Math.Round(totalTime - currentLayer.TotalTimeToPrintAtEnd, 3);
				    
				    line = string.Format(line, cutTime.ToString());
			    }

			    // When timing is not known, those TotalTime lines are dropped from CurrentLayer
			    // output; every other line passes through.
			    if (layerTimingKnown || block is not CurrentLayer || !line.TrimStart().StartsWith(Strings.Keys.TotalTime, comparisonType: StringComparison.Ordinal))
			    {
				    yield return line;
			    }
		    }

		    if (newLine < 0)
		    {
			    yield break;
		    }

		    start = newLine + 1;
	    }
    }

    /// <summary>
    /// Counts newlines to give the block a start index one past currentIndex. Example: currentIndex
    /// 10 and three newlines set 11–13 and return 13.
    /// </summary>
    protected virtual int SetStartEndIndex(int currentIndex, string blockCode, PPBlock block)
    {
	    int lineCount = Regex.Matches(blockCode, "\n").Count;
	    int endIndex = currentIndex + lineCount;

	    block.SetStartEndIndex(currentIndex + 1, endIndex);

	    return endIndex;
    }
    
    /// <summary>
    /// The default for most block types is "", meaning the block emits no output and takes no line
    /// index.
    /// </summary>
    protected virtual string GetBlockCode(Acceleration block)
	{
		return "";
	}

	protected virtual string GetBlockCode(BedHeatupFast block)
	{
		return "";
	}

	protected virtual string GetBlockCode(BedHeatupSlow block)
	{
		return "";
	}

	protected virtual string GetBlockCode(ChamberHeatupFast block)
	{
		return "";
	}

	protected virtual string GetBlockCode(ChamberHeatupSlow block)
	{
		return "";
	}

	protected virtual string GetBlockCode(ChangeExtruder block)
	{
		return "";
	}

	/// <summary>
	/// Throws unless overridden; the exception leaves the core loop and stops conversion, and
	/// output already written stays written.
	/// </summary>
	protected virtual string GetBlockCode(RestoreToolPosition block)
	{
		throw new NotSupportedException(message: "RestoreToolPosition not supported for this PP");
	}

	protected virtual string GetBlockCode(Comment block)
	{
		return "";
	}

    protected virtual string GetBlockCode(CustomText block)
	{
		return "";
	}

    protected virtual string GetBlockCode(Cut block)
	{
		return "";
	}

    protected virtual string GetBlockCode(Delay block)
	{
		return "";
	}

    protected virtual string GetBlockCode(CurrentEntityType block)
	{
		return "";
	}

    protected virtual string GetBlockCode(Extrude block)
	{
		return "";
	}

    protected virtual string GetBlockCode(ExtruderHeatupFast block)
	{
		return "";
	}

    protected virtual string GetBlockCode(ExtruderHeatupSlow block)
	{
		return "";
	}

    protected virtual string GetBlockCode(FanOn block)
	{
		return "";
	}

    protected virtual string GetBlockCode(Home block)
	{
		return "";
    }

    /// <summary>
    /// Non-blank custom commands replace the three default M117 lines entirely. Either form usually
    /// spans several lines and so goes through the line-splitting path.
    /// </summary>
    protected virtual string GetBlockCode(CurrentLayer block)
	{
		StringBuilder stringBuilder = new StringBuilder();
		
		if (!string.IsNullOrWhiteSpace(block.CustomCommands))
		{
			stringBuilder.AppendLine(block.CustomCommands.Trim());
		}
		else
		{
			stringBuilder.AppendLine($"M117 Layer: {block.LayerNumber} height: {block.LayerHeight} mm");
			stringBuilder.AppendLine($"M117 Layer: {block.LayerNumber}");
			stringBuilder.AppendLine($"M117 Layer time: {block.LayerTime} s");
		}

		return stringBuilder.ToString();
    }

    protected virtual string GetBlockCode(CurrentMacroLayer block)
	{
		return "";
    }

    protected virtual string GetBlockCode(LayersCount block)
	{
		return "";
	}

    protected virtual string GetBlockCode(Jerk block)
	{
		return "";
	}

    protected virtual string GetBlockCode(Move block)
	{
		return "";
	}

    protected virtual string GetBlockCode(ModelMoveD block)
	{
		throw new NotSupportedException(message: "ModelMoveD not supported for this PP");
	}

    /// <summary>
    /// Formats the value through ModelMoveNormalizer.AppendCoordinate with 3, then parses that
    /// exact text back as decimal. Units therefore match the printed text, in millionths of a
    /// millimetre: "12.345" gives 12345000.
    /// </summary>
    protected static (string Output, long Units) FormatModelCoordinateMM(double value)
    {
	    var stringBuilder = new StringBuilder();

	    ModelMoveNormalizer.AppendCoordinate(
		    stringBuilder,
		    value,
		    3);

	    string output = stringBuilder.ToString();

	    decimal millimeters = decimal.Parse(
		    output,
		    CultureInfo.InvariantCulture);

	    return (
		    output,
		    (long)(millimeters * 1000000m));
    }
    
    /// <summary>
    /// The printer state the per-printer post-processors read and update as they write.
    /// </summary>
    protected PrinterState CurrentSequence => _printerState;

    /// <summary>
    /// The name the per-printer post-processors use for FormatModelCoordinateMM.
    /// </summary>
    protected static (string Output, long Units) ToString(double value) => FormatModelCoordinateMM(value);

    /// <summary>
    /// Gives other classes in this assembly the same coordinate formatting.
    /// </summary>
    internal static (string Output, long Units) FormatCoordinateMM(double value) => FormatModelCoordinateMM(value);

    /// <summary>
    /// The name PostProcessorProm reads the printer state under.
    /// </summary>
    protected PrinterState Slice => _printerState;

    /// <summary>
    /// True when the point is anywhere but exactly on the current position.
    /// </summary>
    protected static bool ScaledPointDoesNotBelongToZeroArea(Geometry.ScaledPoint current, Geometry.ScaledPoint point) => current != point;

    /// <summary>
    /// Throws unless a derived post-processor supports model arc moves.
    /// </summary>
    protected virtual string GetBlockCode(ModelArcMoveD block)
    {
	    throw new NotSupportedException(message: "ModelArcMoveD is not supported by this PostProcessor.");
    }

    protected virtual string GetBlockCode(ArcMove block)
	{
		return "";
	}

    protected virtual string GetBlockCode(Parking block)
	{
		return "";
	}

    protected virtual string GetBlockCode(Unparking block)
	{
		return "";
	}

    protected virtual string GetBlockCode(EndReinforcedPolygon block)
	{
		return "";
	}

    protected virtual string GetBlockCode(StartReinforcedPolygon block)
	{
		return "";
	}

    protected virtual string GetBlockCode(ResetExtrusion block)
	{
		return "";
	}

    protected virtual string GetBlockCode(Retract block)
	{
		return "";
	}

    protected virtual string GetBlockCode(SetExtruderMode block)
	{
		return "";
	}

    protected virtual string GetBlockCode(SetAbsolutePositioning block)
	{
		return "";
	}

    protected virtual string GetBlockCode(SetUnitsToMM block)
	{
		return "";
	}

    protected virtual string GetBlockCode(SynchronizeMotions block)
	{
		return "";
	}

    /// <summary>
    /// Trimmed custom code; if it spans several lines, the core writes and indexes each line
    /// separately.
    /// </summary>
    protected virtual string GetBlockCode(PausePrint block)
	{
		return block.CustomCode.Trim();
	}

    protected virtual string GetBlockCode(Travel block)
	{
		return "";
	}

    protected virtual string GetBlockCode(ModelTravelD block)
	{
		throw new NotSupportedException(message: "ModelTravelD not supported for this PP");
	}

    /// <summary>
    /// Throws unless overridden by a post-processor that formats extruder coordinates.
    /// </summary>
    protected virtual string ExtruderCoordinate(SlotData slot, FeederType feederType)
    {
	    throw new Exception(message: "Post Processor not supported");
    }

    /// <summary>
    /// Emitted verbatim; the core adds the trailing newline if it is missing.
    /// </summary>
    protected virtual string GetBlockCode(RawCommand block)
    {
	    return block.Code;
    }

    /// <summary>
    /// Gathers chunks into a StringBuilder and writes them to the TextWriter when 65536 characters
    /// collect or 100 ms pass.
    /// </summary>
    private sealed class FlushState
    {
	    /// <summary>
	    /// null! because WriteCodeBatchesAsync assigns both right after construction, before any
	    /// append.
	    /// </summary>
	    public StringBuilder Buffer = null!;
	    public TextWriter Writer = null!;
	    public CancellationToken Token;
	    public long LastFlushTicks;

	    public async ValueTask AppendAsync(string chunk)
	    {
		    int offset = 0;

		    while (offset < chunk.Length)
		    {
			    Token.ThrowIfCancellationRequested();

			    // Takes only as much of the chunk as fits. Example: with 65000 buffered and a
			    // 2000-character chunk, 536 go in, a flush happens, then the remaining 1464 go in.
			    int count = Math.Min(65536 - Buffer.Length, chunk.Length - offset);
			    Buffer.Append(chunk, offset, count);
			    offset += count;

			    // Time is checked only while appending, so a quiet stretch does not flush until
			    // the next append or the batch-end flush.
			    if (Buffer.Length >= 65536 || Environment.TickCount64 - LastFlushTicks >= 100)
			    {
				    await FlushAsync().ConfigureAwait(continueOnCapturedContext: false);
			    }
		    }
	    }

	    public async ValueTask FlushAsync()
	    {
		    if (Buffer.Length == 0)
		    {
			    return;
		    }

		    // Copying out and clearing before the await lets the same buffer be reused for the
		    // next chunks.
		    string output = Buffer.ToString();

		    Buffer.Clear();

		    await Writer.WriteAsync(output.AsMemory(), Token)
			    .ConfigureAwait(continueOnCapturedContext: false);

		    // The timer resets only after the write completes, so slow writes push back the next
		    // time-based flush.
		    LastFlushTicks = Environment.TickCount64;
	    }
    }
}

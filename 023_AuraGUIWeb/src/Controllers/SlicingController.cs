/*
 * Exposes two POST endpoints that pass a slicing request to MediatR: one returns the whole result,
 * and the other streams G-code as server-sent events. Both endpoints first take the static
 * GenerationGate, so only one generation runs in the process at a time, and release it in finally.
 * In the streaming path, the mediator handler runs on a background task. It writes G-code into a
 * SlicingSseWriter and posts progress into a shared slot. The request thread drains both and
 * writes start, progress, gcode, complete or error events. It then returns an empty result because
 * the body is already written.
 */
using System.Text.Json;
using Aura.GUI.Web.Contract.Requests.Slicing;
using Aura.GUI.Web.Services;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Microsoft.Net.Http.Headers;

namespace Aura.GUI.Web.Controllers;

[ApiController]
[Route("api/slice")]
public class SlicingController : ControllerBase
{
    // Tracks the relevant part model footprint.
    public static long CalculateTotalModelSizeInBytes(IEnumerable<Aura.Models.DTO.Project.PartDTO> parts)
    {
        if (parts == null)
            return 0;

        long totalSize = 0;
        foreach (var part in parts)
        {
            if (!string.IsNullOrEmpty(part.Model))
            {
                totalSize += part.Model.Length * 2L;
            }
        }
        return totalSize;
    }

    private readonly IMediator _mediator;

    private readonly ILogger<SlicingController> _logger;

    // Arbitrary model DLLs may reuse global mesh/path buffers; never run them concurrently.
    private static readonly SemaphoreSlim GenerationGate = new(1, 1);

    public SlicingController(IMediator mediator, ILogger<SlicingController> logger)
    {
        _mediator = mediator;
        _logger = logger;
    }

    [HttpPost("generate")]
    [RequestSizeLimit(2_097_152_000)]
    [RequestFormLimits(MultipartBodyLengthLimit = 2_097_152_000)]
    public async Task<IActionResult> Generate(RequestGenerate parts)
    {
        // Waiting with the request's abort token lets a queued client that disconnects leave the
        // queue. The wait sits outside try, so a failed wait never releases a slot it did not
        // take.
        await GenerationGate.WaitAsync(HttpContext.RequestAborted);
        try
        {
            var result = await _mediator.Send(parts, HttpContext.RequestAborted);
            if (parts.IsLargeModel)
            {
                // Force compaction of the Large Object Heap after processing large request payloads
                System.Runtime.GCSettings.LargeObjectHeapCompactionMode = System.Runtime.GCLargeObjectHeapCompactionMode.CompactOnce;
                // Runs a blocking, compacting collection of all generations. The CompactOnce
                // setting above applies to this one collection and then reverts.
                GC.Collect(2, GCCollectionMode.Forced, true);
                GC.WaitForPendingFinalizers();
            }
            return Ok(result);
        }
        finally
        {
            GenerationGate.Release();
        }
    }

    [HttpPost("generate-stream")]
    [RequestSizeLimit(2_097_152_000)]
    [RequestFormLimits(MultipartBodyLengthLimit = 2_097_152_000)]
    public async Task<IActionResult> GenerateStream(RequestGenerate parts)
    {
        await GenerationGate.WaitAsync(HttpContext.RequestAborted);
        try
        {
            // The call is awaited inside try, so the gate stays held until the whole stream,
            // including its producer task, has finished.
            return await GenerateStreamCore(parts);
        }
        finally
        {
            GenerationGate.Release();
        }
    }

    private async Task<IActionResult> GenerateStreamCore(RequestGenerate parts)
    {
        // Linked to the request abort, so the finally block can also cancel the producer itself
        // once the response ends.
        using var cancellation = CancellationTokenSource.CreateLinkedTokenSource(HttpContext.RequestAborted);
        using var writer = new SlicingSseWriter(cancellation.Token);
        var taskId = Guid.NewGuid().ToString("N");
        var timing = System.Diagnostics.Stopwatch.StartNew();
        Task<SlicingResponse>? producer = null;
        var json = new JsonSerializerOptions(JsonSerializerDefaults.Web);
        // Monotonic across G-code events. byteOffset is the exact UTF-8 offset of the data.
        long seq = 0;
        long byteOffset = 0;
        // Holds only the newest progress snapshot. The producer overwrites it and each tick takes
        // and clears it, so updates arriving between ticks are dropped.
        object? latestProgress = null;

        try
        {
            // Headers must be set before the first write starts the response. Disabling buffering
            // makes each FlushAsync reach the client.
            Response.ContentType = "text/event-stream; charset=utf-8";
            Response.Headers[HeaderNames.CacheControl] = "no-cache, no-store";
            HttpContext.Features.Get<IHttpResponseBodyFeature>()?.DisableBuffering();

            await WriteEventAsync("start", new { version = 1, taskId, format = "rs", encoding = "utf-8" });

            // Runs off the request thread. Completing the writer on success and on failure is what
            // ends the consumer loop, and a failure is passed into the channel.
            async Task<SlicingResponse> Produce()
            {
                try
                {
                    var response = await _mediator.Send(
                        new RequestGenerateStream(
                            parts,
                            writer,
                            (percent, stageCode, completedWorkUnits, totalWorkUnits) => Interlocked.Exchange(
                                ref latestProgress,
                                new
                                {
                                    taskId,
                                    phase = "slicing",
                                    percent,
                                    stageCode,
                                    completedWorkUnits,
                                    totalWorkUnits
                                }),
                            taskId),
                        cancellation.Token);
                    writer.Complete();
                    return response;
                }
                catch (Exception exception)
                {
                    writer.Complete(exception);
                    throw;
                }
            }

            producer = Task.Run(Produce, cancellation.Token);

            // Progress heartbeats must not wait for the next G-code chunk.
            using var timer = new PeriodicTimer(TimeSpan.FromMilliseconds(100));
            var tick = timer.WaitForNextTickAsync(cancellation.Token).AsTask();
            var available = writer.Chunks.WaitToReadAsync(cancellation.Token).AsTask();
            while (true)
            {
                // Wakes on whichever comes first, a timer tick or readable G-code. Both are
                // checked afterwards because both may have finished.
                await Task.WhenAny(available, tick);
                if (tick.IsCompleted)
                {
                    await tick;
                    // Takes and clears the snapshot atomically. With no new progress, an SSE
                    // comment line keeps the connection alive without raising a client event.
                    if (Interlocked.Exchange(ref latestProgress, null) is { } progress)
                    {
                        await WriteEventAsync("progress", progress);
                    }
                    else
                    {
                        await Response.WriteAsync(": heartbeat\n\n", cancellation.Token);
                        await Response.Body.FlushAsync(cancellation.Token);
                    }

                    tick = timer.WaitForNextTickAsync(cancellation.Token).AsTask();
                }

                if (available.IsCompleted)
                {
                    // False means the writer was completed and every chunk has been read. Only one
                    // chunk is sent per pass, so ticks are still checked between chunks.
                    if (!await available)
                    {
                        break;
                    }

                    if (writer.Chunks.TryRead(out var text))
                    {
                        // The ++seq in the payload is evaluated before the id argument, so the
                        // event id equals its sequence, while byteOffset is still the start of
                        // this chunk. Example: chunks of 3 and 5 ASCII characters get sequence 1
                        // offset 0, then sequence 2 offset 3.
                        await WriteEventAsync("gcode", new { taskId, sequence = ++seq, byteOffset, text }, seq);
                        if (seq == 1L)
                        {
                            _logger.LogInformation(
                                "[SlicePerf] TaskId={TaskId} Stage=first-sse-gcode-flushed ElapsedMs={ElapsedMs}",
                                taskId,
                                timing.Elapsed.TotalMilliseconds);
                        }

                        // Counted in UTF-8 bytes to match the response encoding, so a two-byte
                        // character such as é advances the offset by 2.
                        byteOffset += System.Text.Encoding.UTF8.GetByteCount(text);
                    }

                    available = writer.Chunks.WaitToReadAsync(cancellation.Token).AsTask();
                }
            }

            // Rethrows a producer failure. The token check keeps a cancelled stream from sending
            // complete.
            var completed = await producer;
            cancellation.Token.ThrowIfCancellationRequested();
            // The final sequence and byteOffset equal the number of gcode events and the total
            // G-code bytes, so a client can check it received everything.
            await WriteEventAsync("complete", new
            {
                taskId,
                sequence = seq,
                byteOffset,
                mass = completed.PartMass,
                time = completed.Time
            });
        }
        catch (Exception exception)
        {
            // Cancellation, whether from the token or a disconnected client, is logged at
            // information level. Every other failure is logged as an error with the last sent
            // sequence.
            if (exception is OperationCanceledException || HttpContext.RequestAborted.IsCancellationRequested)
            {
                _logger.LogInformation("Slicing stream cancelled. TaskId: {TaskId}; TraceId: {TraceId}",
                    taskId, HttpContext.TraceIdentifier);
            }
            else
            {
                _logger.LogError(exception,
                    "Slicing stream failed. TaskId: {TaskId}; TraceId: {TraceId}; LastSequence: {Sequence}",
                    taskId, HttpContext.TraceIdentifier, seq);
            }

            //503-style body failures are not possible after headers are flushed; send a terminal event instead.
            if (!HttpContext.RequestAborted.IsCancellationRequested)
            {
                try
                {
                    // The message comes from the innermost exception, and the code separates
                    // cancellation from other failures.
                    await WriteEventAsync("error", new
                    {
                        taskId,
                        code = exception is OperationCanceledException ? "SLICE_CANCELLED" : "SLICE_FAILED",
                        message = exception.GetBaseException().Message,
                        traceId = HttpContext.TraceIdentifier
                    });
                }
                catch
                {
                    // The client has already disconnected; closing the response is the remaining cleanup step.
                }
            }
        }
        finally
        {
            // Cancelling and completing here frees a producer waiting on a full channel. Awaiting
            // the producer keeps it from outliving the writer and token source, which are disposed
            // when this method returns.
            cancellation.Cancel();
            writer.Complete();
            try
            {
                if (producer is not null)
                {
                    await producer;
                }
            }
            catch
            {
                // The terminal event or server log already records the outcome; avoid surfacing a second fault.
            }
        }

        return new EmptyResult();

        // Writes one SSE frame: an event line, an optional id, a data line of compact Web-default
        // camelCase JSON, and a blank line. JSON escaping keeps G-code newlines from splitting the
        // frame, and flushing sends each frame immediately.
        async Task WriteEventAsync<T>(string name, T payload, long? id = null)
        {
            await Response.WriteAsync("event: " + name + "\n", cancellation.Token);
            if (id is not null)
            {
                await Response.WriteAsync($"id: {id.Value}\n", cancellation.Token);
            }

            await Response.WriteAsync("data: ", cancellation.Token);
            await JsonSerializer.SerializeAsync(Response.Body, payload, json, cancellation.Token);
            await Response.WriteAsync("\n\n", cancellation.Token);
            await Response.Body.FlushAsync(cancellation.Token);
        }
    }
}

/*
 * Runs the slicing engine for one project and delivers the G-code either as a gzip file saved
 * under the project path or into a writer supplied with the request. Both Handle methods attach
 * handlers to the generation service's events before calling RunAura2 and detach them in a finally
 * block. RunAura2 validates plastic speed limits and selects and normalizes one typed profile. It
 * maps settings and enabled parts into a SessionSet and passes it, with options from
 * BuildSlicingRuntimeOptions, to the slicing service; block regeneration skips all of that
 * preparation. The file path scales engine progress into the first 95%, sends hub updates one at a
 * time through a single continuation chain, and commits the atomic write only after compression
 * has finished and an access path exists.
 */
#pragma warning disable nullable

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

using Aura.Util;
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.GUI.Web.Contract.Requests.Slicing;
using Aura.GUI.Web.Domain.Services;
using Aura.GUI.Web.Domain.Hub;
using Aura.Util.Services.Files;
using Aura.Models.Mappers;
using Aura.Model.Compat;
using Aura.Models.DTO.Project;
using Aura.Models.DTO.Settings;
using Aura2.Aura.Models.Enums;
using Aura2.LayersStruct;
using Aura2.LM.Enums;
using NLog;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Aura2.Aura.Engine.Util.Services;
using Aura2.SettingsDB.Models;
using Aura2.SlicingEngine;
using Aura.Models.DTO.Settings.TypedProfiles;
using System.IO.Compression;
using System.Threading;

namespace Aura.GUI.Web.Domain.Handlers.Slicing
{
    /// <summary>
    /// Serves both request types through the shared RunAura2 pipeline. The dependencies arrive
    /// through the primary constructor and are exposed as protected virtual properties, so a
    /// derived class can substitute any of them.
    /// </summary>
    public class GenerateHandler(
        SlicingService slicingService,
        GenerationService generationService,
        IGUIHubService guiHubService,
        IFileService fileService,
        ProjectDataMapper projectDataMapper,
        SettingsSetTotalMapper settingsSetMapper,
        IAuraBusService auraBusService) :
        IRequestHandler<RequestGenerate, SlicingResponse>,
        IRequestHandler<RequestGenerateStream, SlicingResponse>
    {
        protected virtual SlicingService _slicingService { get; } = slicingService;
        protected virtual GenerationService _generationService { get; } = generationService;
        protected virtual IGUIHubService _guiHubService { get; } = guiHubService;
        protected virtual ProjectDataMapper _projectDataMapper { get; } = projectDataMapper;
        protected virtual SettingsSetTotalMapper _settingsSetMapper { get; } = settingsSetMapper;
        protected virtual IFileService _fileService { get; } = fileService;
        protected virtual IAuraBusService _auraBusService { get; } = auraBusService;

        /// <summary>
        /// Static logger shared by every instance. The file handler adds per-request context
        /// through CreateSliceLogger, while the stream handler logs through this logger directly
        /// and puts the task id into each message.
        /// </summary>
        private static readonly NLog.Logger
            _logger = LogManager.GetLogger("Slice.Generate");

        /// <summary>
        /// Returns, as plain strings, the names of four of the dependency properties; each value
        /// equals the name of the property it mirrors.
        /// </summary>
        public static class PrivateNames
        {
            public static string _slicingService => "_slicingService";
            public static string _generationService => "_generationService";

            public static string _projectDataMapper => "_projectDataMapper";

            public static string _settingsSetMapper => "_settingsSetMapper";
        }



        /// <summary>
        /// Slices to a gzip-compressed file under ProjectPath and pushes progress to the GUI hub.
        /// Success returns the public file URL plus part mass and time. Cancellation returns the
        /// OPERATION_CANCELLED code. Any other exception inside the try returns its message with no
        /// code, so engine and I/O failures reach the caller as a response rather than an
        /// exception.
        /// </summary>
        public async Task<SlicingResponse> Handle(RequestGenerate request, CancellationToken cancellationToken)
        {
            var logger = CreateSliceLogger(request);
            // Declared outside the try so the finally block can tell whether the subscription
            // happened; it stays null when the method fails before subscribing.
            EventHandler<GenerationProgressChangedEventArgs>? progressChangedHandler = null;
            // Guards lastOverallPercent, progressSequence and progressDeliveryTask, which are
            // touched both by this method and by the engine's progress events, possibly from other
            // threads.
            var progressSync = new object();
            long progressSequence = 0;
            // Highest percent queued so far. The catch blocks report this value again, so a cancel
            // or failure leaves the bar where it stood instead of resetting it.
            double lastOverallPercent = 0;
            // Tail of the delivery chain; it starts completed so that the first report is sent
            // straight away.
            Task progressDeliveryTask = Task.CompletedTask;
            // Queues one hub update and returns a completed task at once, so awaiting
            // ReportProgress does not wait for delivery; only WaitForProgressDeliveryAsync does.
            // Each call appends to progressDeliveryTask, so updates reach the hub one at a time,
            // in sequence order, even when events arrive concurrently.
            Task ReportProgress(double percentProgress,
                string state,
                string? message = null,
                int completedWork = 0,
                int totalWork = 0)
            {
                lock (progressSync)
                {
                    // Monotonic Clamping: keep progress between the previous value and 100%
                    var monotonicPercent = Math.Round(
                        Math.Clamp(percentProgress, lastOverallPercent, 100),
                        2,
                        MidpointRounding.AwayFromZero);
                    // Example: after 47.5 has been queued, a report of 40 is raised to 47.5, and a
                    // report of 47.567 is rounded to 47.57. Because the upper bound is 100, the
                    // stored value stays at or below 100, which keeps the clamp range valid on the
                    // next call.
                    lastOverallPercent = monotonicPercent;

                    // The sequence number is taken inside the same lock as the percent, so a
                    // higher sequence always carries a percent at least as large as any earlier
                    // one.
                    var sequence = ++progressSequence;
                    // ContinueWith runs after the previous delivery whatever its outcome. Unwrap
                    // makes the new tail complete only when PublishProgressAsync has finished, not
                    // merely when it has started.
                    progressDeliveryTask = progressDeliveryTask.ContinueWith(
                        _ => PublishProgressAsync(monotonicPercent, sequence, state, message, completedWork, totalWork),
                        CancellationToken.None,
                        TaskContinuationOptions.ExecuteSynchronously,
                        TaskScheduler.Default).Unwrap();
                    return Task.CompletedTask;
                }

                // Sends one update tagged with the run id and the sequence number. Any exception
                // is logged and swallowed, so a hub failure neither stops later updates in the
                // chain nor fails the slice.
                async Task PublishProgressAsync(
                    double publishedPercent,
                    long publishedSequence,
                    string publishedState,
                    string? publishedMessage,
                    int publishedCompletedWork,
                    int publishedTotalWork)
                {
                    try
                    {
                        await _guiHubService.OnGenerationProgress(
                            request.CompanyId,
                            request.ProjectId,
                            publishedPercent,
                            publishedMessage,
                            request.GenerationRunId,
                            publishedSequence,
                            publishedState,
                            publishedCompletedWork,
                            publishedTotalWork);
                    }
                    catch (Exception ex)
                    {
                        logger.Warn(ex, "GenerateHandler: failed to deliver slicing progress {Sequence}", publishedSequence);
                    }
                }
            }

            // Reads the current tail under the lock. Awaiting it waits for every update queued so
            // far, which lets each exit path make sure its final Completed, Cancelled or Failed
            // state is sent before the response is returned.
            Task WaitForProgressDeliveryAsync()
            {
                lock (progressSync)
                {
                    return progressDeliveryTask;
                }
            }

            try
            {
                var generateHandlerEntranceTimeStamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                logger.Info($"GenerateHandler: entrance current time {generateHandlerEntranceTimeStamp}ms");
                logger.Info("Slice input snapshot: {InputSnapshot}", BuildInputSnapshot(request));
                // Checked before subscribing and before creating any file. A missing path
                // therefore lands in the generic catch and is reported as Failed at 0%.
                if (string.IsNullOrWhiteSpace(request.ProjectPath))
                {
                    throw new InvalidOperationException("ProjectPath is required to store the slicing result.");
                }

                var total = Stopwatch.StartNew();

                // Aura2 already exposes sequential progress. Route it through the
                // existing project-scoped SignalR event path for the Web UI.
                // Track the last reported slicing progress
                var lastReportedSlicingProgress = 0.0;
                var slicingLastReported = DateTime.Now;

                // Engine states other than the three named ones are shown as Running, including
                // the engine's own completion. Completed is sent only by this method, after the
                // file has been committed.
                progressChangedHandler = (_, progress) =>
                {
                    var slicingCurrentReported = DateTime.Now;

                    // Update tracker time
                    lastReportedSlicingProgress = progress.Percent;
                    slicingLastReported = slicingCurrentReported;

                    var state = progress.State switch
                    {
                        GenerationState.Cancelling => "Cancelling",
                        GenerationState.Cancelled => "Cancelled",
                        GenerationState.Failed => "Failed",
                        _ => "Running"
                    };
                    // Engine progress fills only the first 95% of the bar, and the rest is left
                    // for compression and saving. For example, 50 becomes 47.5 and 100 becomes 95,
                    // which matches the explicit 95 reported after generation.
                    _ = ReportProgress(Math.Round(0.95 * progress.Percent, 2, MidpointRounding.AwayFromZero), state, progress.Message, progress.CompletedWork, progress.TotalWork);
                };

                // Subscribed before the engine starts, so that its earliest progress events are
                // not missed.
                _generationService.PercentProgressChanged += progressChangedHandler;

                var auraBeforeTimestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                var duration = auraBeforeTimestamp - generateHandlerEntranceTimeStamp;
                logger.Info($"GenerateHandler: auraBefore current time {auraBeforeTimestamp}ms (+{duration}ms)");

                // 执行计算逻辑
                var watch = Stopwatch.StartNew();
                // The result file name is fixed, so every run for this project writes to the same
                // path.
                string resultPath = request.ProjectPath + "/result.gcode.gz";
                // The atomic writer is committed only near the end of this method, after the
                // output is complete and an access path has been obtained.
                await using var output = await _fileService.CreateAtomicWriteAsync(resultPath, cancellationToken);
                GenerationSummary? generationSummary;
                // Both wrappers use leaveOpen, so disposing them leaves the atomic writer's stream
                // open. Leaving this block disposes the StreamWriter and then the GZipStream,
                // which writes the final compressed block; only after that does output.Length give
                // the full compressed size. UTF8Encoding(false) writes no byte-order mark.
                await using (var gzipStream = new GZipStream(output.Stream!, CompressionLevel.Optimal, leaveOpen: true))
                await using (var gCodeWriter = new StreamWriter(
                                  gzipStream,
                                  encoding: new UTF8Encoding(false),
                                  bufferSize: 64 * 1024,
                                  leaveOpen: true))
                {
                    // The engine returns its failure instead of throwing it. Rethrowing here sends
                    // a cancellation to the OperationCanceledException catch and any other failure
                    // to the generic catch.
                    Exception? ex;
                    (generationSummary, ex) = await RunAura2(request, gCodeWriter, cancellationToken);

                    if (ex != null)
                    {
                        throw ex;
                    }

                    // A missing summary counts as a failure, because the success response needs
                    // the part mass and time taken from it.
                    if (generationSummary == null)
                    {
                        throw new InvalidOperationException("The slicing engine returned no result summary.");
                    }
                    // Pushes the writer's buffer, up to 64 KB of text, into the compressor before
                    // the using block disposes it.
                    await gCodeWriter.FlushAsync(cancellationToken);
                }

                watch.Stop();
                var auraAfterTimestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                duration = auraAfterTimestamp - auraBeforeTimestamp;
                logger.Info($"GenerateHandler: auraAfter current time {auraAfterTimestamp}ms (+{duration}ms)");

                // 获取当前时间
                var slicingCurrentTime = DateTime.Now;

                // 计算 逗留时间 (ms)
                var slicingElapsedMs = slicingCurrentTime.Subtract(slicingLastReported).TotalMilliseconds;

                // The time since the last progress event shows how long the engine kept working
                // after its final report.
                logger.Info(
                    "GenerateHandler: generated and compressed G-code in {ElapsedMs}ms, time since last slicing progress report ({Progress}%): {ProgressElapsedMs}ms, compressed size: {CompressedSize}",
                    watch.ElapsedMilliseconds,
                    lastReportedSlicingProgress,
                    slicingElapsedMs,
                    output.Length);

                // Obtained before the commit, so a blank access path raises IOException and
                // returns a Failed response without the file ever being committed.
                var accessPath = await _fileService.GetAccessPathAsync(resultPath, true, cancellationToken);
                if (string.IsNullOrWhiteSpace(accessPath))
                {
                    throw new IOException("The slicing result access path could not be created.");
                }

                // Marks the end of compression with the 95% that the scaled engine progress could
                // reach at most.
                await ReportProgress(95, "Running", "正在完成切片结果");

                // The save notification goes out only after the commit succeeds, so it always
                // refers to a committed file; the timestamp is in UTC.
                await output.CommitAsync(cancellationToken);
                await _auraBusService.SendSaveSlicingResultAsync(request.ProjectPath, request.PrintMode, DateTime.UtcNow, cancellationToken);

                total.Stop();
                logger.Info($"GenerateHandler: total executions time {total.ElapsedMilliseconds}ms");

                // Converts the access path into a URL under /files; see GetFileUrl.
                string slicingResultPath = GetFileUrl(accessPath);
                await ReportProgress(100, "Completed", "切片完成");
                // Waits for the Completed update and every earlier one to reach the hub before the
                // response is returned.
                await WaitForProgressDeliveryAsync();
                return new SlicingResponse(
                   success: true,
                   slicingResultPath: slicingResultPath,
                    slicingType: request.PrintMode,
                   errorMessage: null,
                   errorCode: null,
                   partMass: generationSummary.PartMass,
                   time: generationSummary.Time);
            }
            catch (OperationCanceledException e)
            {
                // Example: a cancel arriving at 30% reports Cancelled at 30%, and the response
                // carries the OPERATION_CANCELLED code.
                await ReportProgress(lastOverallPercent, "Cancelled", "切片已取消");
                await WaitForProgressDeliveryAsync();
                logger.Warn(e, "GenerateHandler: Slicing cancelled");
                return new SlicingResponse(
                    success: false,
                    slicingResultPath: null,
                    slicingType: request.PrintMode,
                    errorMessage: "切片已取消",
                    errorCode: "OPERATION_CANCELLED",
                    partMass: null,
                    time: null);
            }
            catch (Exception e)
            {
                // Reported at the last percent with the exception's message, which is also
                // returned as errorMessage.
                await ReportProgress(lastOverallPercent, "Failed", e.Message);
                await WaitForProgressDeliveryAsync();
                logger.Error(e, "GenerateHandler: Slicing FAILED");
                return new SlicingResponse(
                    success: false,
                    slicingResultPath: null,
                    slicingType: request.PrintMode,
                    errorMessage: e.Message,
                    errorCode: null,
                    partMass: null,
                    time: null);
            }
            finally
            {
                // Detaches the handler from the generation service so it cannot report progress
                // for this request after the method returns.
                if (progressChangedHandler != null)
                {
                    _generationService.PercentProgressChanged -= progressChangedHandler;
                }
            }

        }

        /// <summary>
        /// Streams G-code straight into request.Output, without compressing or saving it, and
        /// forwards progress and timing through the request and the log. This handler has no catch,
        /// so failures propagate to the caller after the finally block detaches both handlers and
        /// logs the elapsed time.
        /// </summary>
        public async Task<SlicingResponse> Handle(
            RequestGenerateStream request,
            CancellationToken cancellationToken)
        {
            var timing = Stopwatch.StartNew();
            // The module version id identifies which compiled build of the engine assembly is
            // loaded, so the performance logs of different runs can be told apart.
            _logger.Info(
                "[SlicePerf] TaskId={TaskId}; Stage=handler-start; AlgorithmModuleId={AlgorithmModuleId}",
                request.TaskId,
                typeof(SlicingEngine).Assembly.ManifestModule.ModuleVersionId);
            // Logs each timing event with the request's total elapsed time. Stages prefixed with
            // stream- label their elapsed value as output time, and all other stages label it as
            // algorithm time.
            Action<string, double, double> reportTiming = (stage, durationMs, elapsedMs) =>
            {
                if (stage.StartsWith("stream-", StringComparison.Ordinal))
                {
                    _logger.Info(
                        "[SlicePerf] TaskId={TaskId}; Stage={Stage}; DurationMs={DurationMs}; OutputElapsedMs={OutputElapsedMs}; RequestElapsedMs={RequestElapsedMs}",
                        request.TaskId,
                        stage,
                        durationMs,
                        elapsedMs,
                        timing.Elapsed.TotalMilliseconds);
                    return;
                }

                _logger.Info(
                    "[SlicePerf] TaskId={TaskId}; Stage={Stage}; DurationMs={DurationMs}; AlgorithmElapsedMs={AlgorithmElapsedMs}; RequestElapsedMs={RequestElapsedMs}",
                    request.TaskId,
                    stage,
                    durationMs,
                    elapsedMs,
                    timing.Elapsed.TotalMilliseconds);
            };
            _generationService.TimingReported += reportTiming;
            // Forwards engine progress without scaling or clamping, passing the stage code as text
            // together with the work-unit counts.
            EventHandler<GenerationProgressChangedEventArgs> progress = (_, value) =>
                request.ReportProgress(
                    value.Percent,
                    value.StageCode.ToString(),
                    value.CompletedWorkUnits,
                    value.TotalWorkUnits);
            _generationService.PercentProgressChanged += progress;

            try
            {
                // During input preparation, progress is reported at 0% with the preparation stage
                // and its completed and total counts, because no engine percent exists yet.
                var (generationSummary, ex) = await RunAura2(
                    request.Input,
                    request.Output,
                    cancellationToken,
                    (stage, completed, total) =>
                        request.ReportProgress(0, stage.ToString(), completed, total));

                if (ex != null)
                {
                    throw ex;
                }
                if (generationSummary == null)
                {
                    throw new InvalidOperationException("The slicing engine returned no result summary.");
                }

                // The output is flushed but not disposed; the request that supplied it keeps
                // ownership of its lifetime.
                await request.Output.FlushAsync(cancellationToken);

                return new SlicingResponse(
                    success: true,
                    slicingResultPath: null,
                    slicingType: request.Input.PrintMode,
                    errorMessage: null,
                    errorCode: null,
                    partMass: generationSummary.PartMass,
                    time: generationSummary.Time);
            }
            finally
            {
                _generationService.PercentProgressChanged -= progress;
                _generationService.TimingReported -= reportTiming;
                _logger.Info(
                    "[SlicePerf] TaskId={TaskId}; Stage=handler-finished; RequestElapsedMs={RequestElapsedMs}",
                    request.TaskId,
                    timing.Elapsed.TotalMilliseconds);
            }
        }

        /// <summary>
        /// Turns backslashes into slashes and adds the prefix; for example, a\b\result.gcode.gz
        /// becomes /files/a/b/result.gcode.gz.
        /// </summary>
        public string GetFileUrl(string relativePath)
        {
            return $"/files/{relativePath.Replace('\\','/')}";
        }

        /// <summary>
        /// Prepares the engine inputs from the request and runs generation into gCodeWriter.
        /// Failures during input preparation are thrown, while the engine's own outcome comes back
        /// as the summary-exception pair. inputProgress is optional, and only the stream handler
        /// supplies it.
        /// </summary>
        private async Task<(GenerationSummary? generationSummary, Exception? ex)> RunAura2(
            RequestGenerate request,
            TextWriter gCodeWriter,
            CancellationToken cancellationToken,
            Action<GenerationStageCode, int, int>? inputProgress = null)
        {
            // Stops a cancelled request before any validation or mapping work starts.
            cancellationToken.ThrowIfCancellationRequested();

            // Block regeneration uses only the project id and bypasses parts, profiles and plastic
            // validation. It passes a null session, so the SK3 postprocessor check for print
            // pauses is skipped here.
            if (request.RegenerateBlocksOnly)
            {
                return await _slicingService.RegenerateBlocksToAsync(
                    request.ProjectId,
                    gCodeWriter,
                    cancellationToken,
                    BuildSlicingRuntimeOptions(request, null));
            }

            var logger = CreateSliceLogger(request);
            // Disabled parts are kept in allParts only so they show up in the logs; only enabled
            // parts are sliced.
            var allParts = request.Parts.ToList();
            var parts = allParts.Where(a => a.IsEnabled).ToList();

            // The parts summary covers at most the first five parts, so the log line stays short
            // on large projects.
            logger.Info(
                "Building SessionSet. PrintModeRaw={PrintModeRaw}; TotalParts={TotalParts}; EnabledParts={EnabledParts}; PartsSummary={PartsSummary}; SlotExtruderMaterials={SlotExtruderMaterials}; Plastics={Plastics}; Composites={Composites}; ExtruderPs={ExtruderPs}; ExtruderCs={ExtruderCs}; Slots={Slots}; PrinterType={PrinterType}; ProfileType={ProfileType}",
                request.PrintMode ?? string.Empty,
                allParts.Count,
                parts.Count,
                string.Join("; ", allParts.Select(p => $"{(p.Name ?? p.Id.ToString())}|enabled={p.IsEnabled}|modelLen={p.Model?.Length ?? 0}").Take(5)),
                request.SlotExtruderMaterials.Count(),
                request.Plastics.Count(),
                request.Composites.Count(),
                request.ExtruderPs.Count(),
                request.ExtruderCs.Count(),
                request.Slots.Count(),
                request.Printer.GetType().FullName,
                GetProfileTypeName(request));

            SessionSet? sessionSet;
            List<Aura2.SlicingEngine.Part> slicedParts;
            try
            {
                // Input preparation is reported as a single unit: 0 of 1 here, then 1 of 1 once
                // the session model has been mapped.
                inputProgress?.Invoke(GenerationStageCode.PreparingSliceInputs, 0, 1);

                // Each plastic's maximum volumetric speed is validated, and its Over value is
                // validated only when one is set.
                foreach (PlasticDTO plastic in request.Plastics)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    Aura.Models.Limits.PlasticLimits.ValidateMaxVolumetricSpeed(plastic.MaxVolumetricSpeed, nameof(plastic.MaxVolumetricSpeed));
                    if (plastic.MaxVolumetricSpeedOver.HasValue)
                    {
                        Aura.Models.Limits.PlasticLimits.ValidateMaxVolumetricSpeed(plastic.MaxVolumetricSpeedOver.Value, nameof(plastic.MaxVolumetricSpeedOver));
                    }
                }

                cancellationToken.ThrowIfCancellationRequested();

                // Over fields are cleared on the request here and again on the normalized profile,
                // so neither source passes Over values to the session model.
                request.ResetOverFields();
                var normalizedProfile = NormalizeProfileForSlicing(request);
                logger.Info(
                    "Sparse infill path settings selected for slicing. MultiLineCount={MultiLineCount}; AnchorLengthMM={AnchorLengthMM}; AnchorMaximumLengthMM={AnchorMaximumLengthMM}",
                    normalizedProfile.InfillPCellularMultiLineCount,
                    normalizedProfile.InfillPCellularAnchorLengthMM,
                    normalizedProfile.InfillPCellularAnchorMaximumLengthMM);

                // Create `sessionModel` according to request type.
                var sessionModel = Aura.Model.Compat.SessionModelMapper.Map(
                    request.SettingsSet,
                    request.Printer,
                    normalizedProfile,
                    request.SlotExtruderMaterials,
                    request.Slots,
                    request.Plastics,
                    request.Composites,
                    request.ExtruderPs,
                    request.ExtruderCs);

                cancellationToken.ThrowIfCancellationRequested();
                inputProgress?.Invoke(GenerationStageCode.PreparingSliceInputs, 1, 1);

                // Each enabled part counts as one mesh plus its mask parts; for example, two parts
                // with 3 and 0 masks give 5. No decoding progress is reported when the count is 0.
                var meshCount = parts.Sum(part => 1 + part.MaskParts.Count);
                var decodedMeshCount = 0;
                if (meshCount > 0)
                {
                    inputProgress?.Invoke(GenerationStageCode.DecodingSliceMeshes, decodedMeshCount, meshCount);
                }
                slicedParts = new List<Aura2.SlicingEngine.Part>(parts.Count);
                foreach (var part in parts)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // The callback increments the shared counter, so if the mapper calls it once
                    // per decoded mesh, the last report reads meshCount of meshCount.
                    var mapper = new Aura.Model.Compat.PartMapper(sessionModel.Profile, part, cancellationToken, () =>
                    {
                        inputProgress?.Invoke(GenerationStageCode.DecodingSliceMeshes, ++decodedMeshCount, meshCount);
                    });
                    slicedParts.Add(mapper);
                }
                cancellationToken.ThrowIfCancellationRequested();

                // The print mode string decides the slice type, and a blank or unknown value falls
                // back to FORTIFIED.
                var sliceType = ParseSliceType(request.PrintMode);
                // The edition is always AURAONE, whatever the request contains.
                sessionSet = new SessionSet(
                    sessionModel,
                    Aura2.LM.Enums.Edition.AURAONE,
                    sliceType);

                logger.Info(
                    "SessionSet built. SessionModelType={SessionModelType}; SessionSetType={SessionSetType}; Edition={Edition}; PrintMode={PrintMode}; SlicedParts={SlicedParts}",
                    sessionModel.GetType().FullName,
                    sessionSet.GetType().FullName,
                    Aura2.LM.Enums.Edition.AURAONE,
                    sliceType,
                    slicedParts.Count);
            }
            catch (Exception ex)
            {
                logger.Error(
                    ex,
                    "Failed to build SessionSet or prepare Aura2 inputs. PrintModeRaw={PrintModeRaw}; TotalParts={TotalParts}; EnabledParts={EnabledParts}; ProjectPath={ProjectPath}",
                    request.PrintMode ?? string.Empty,
                    allParts.Count,
                    parts.Count,
                    request.ProjectPath ?? string.Empty);
                // Rethrown with its original stack after logging, so Handle reports it through its
                // own catch blocks.
                throw;
            }

            // The session set is also passed to BuildSlicingRuntimeOptions, which lets it check
            // the postprocessor type before any print pause is accepted.
            return await _slicingService.GenerateToAsync(
                request.ProjectId,
                slicedParts,
                sessionSet,
                gCodeWriter,
                cancellationToken,
                BuildSlicingRuntimeOptions(request, sessionSet));
        }

        /// <summary>
        /// Returns null when no print pauses are requested, so the engine then receives no runtime
        /// options. Otherwise every pause is validated and converted, and the first invalid one
        /// raises ArgumentException, before generation starts.
        /// </summary>
        private static SlicingRuntimeOptions? BuildSlicingRuntimeOptions(
            RequestGenerate request,
            SessionSet? sessionSet)
        {
            var requests = request.PrintPauses?.ToList() ??
                Enumerable.Empty<Aura.GUI.Web.Contract.Requests.Slicing.PrintPauseRequest>().ToList();
            if (requests.Count == 0)
            {
                return null;
            }

            // The postprocessor check only runs when a session set exists, which is not the case
            // for block regeneration.
            if (sessionSet is not null && sessionSet.PPType != PostprocessorType.SK3)
            {
                throw new ArgumentException("Print pauses are supported only for the SK3 postprocessor.");
            }

            // One trimmed PauseGCode is shared by every pause in the list, so it is checked once,
            // before the pauses are converted.
            var pauseGCode = request.PauseGCode?.Trim();
            if (string.IsNullOrWhiteSpace(pauseGCode))
            {
                throw new ArgumentException("PauseGCode must not be empty.");
            }

            // ToList runs the conversion at once, so any validation error is raised here rather
            // than later inside the engine.
            var convertedRequests = requests.Select(pause =>
            {
                if (pause is null)
                {
                    throw new ArgumentException("Print pause request cannot be null.");
                }

                // The comparison is ordinal and case-sensitive: MagnetInsertion is accepted, while
                // magnetinsertion is rejected.
                if (!string.Equals(pause.Reason, "MagnetInsertion", StringComparison.Ordinal))
                {
                    throw new ArgumentException($"Unsupported print pause reason: {pause.Reason}");
                }

                return new Aura2.LayersStruct.PrintPauseRequest
                {
                    PrintZUM = pause.PrintZUM,
                    Reason = Aura2.LayersStruct.PrintPauseReason.MagnetInsertion,
                    Message = pause.Message,
                    GCode = pauseGCode
                };
            }).ToList();

            return new SlicingRuntimeOptions
            {
                PrintPauses = convertedRequests
            };
        }

        /// <summary>
        /// Returns the type name of the first non-null profile, in the order Speedy, ReinForced,
        /// Fortified, or the text null when none is set; it is used only for logging.
        /// </summary>
        private static string GetProfileTypeName(RequestGenerate request)
        {
            object profile = request.SpeedyProfile ?? (object?)request.ReinForcedProfile ?? request.FortifiedProfile;
            return profile?.GetType().FullName ?? "null";
        }

        /// <summary>
        /// Chooses one typed profile and converts it, through entity and legacy mappers, into the
        /// ProfileDTO the session model mapper accepts. Priming-line settings are then copied from
        /// the typed DTO, and all Over properties are cleared.
        /// </summary>
        private static ProfileDTO NormalizeProfileForSlicing(RequestGenerate request)
        {
            var typedProfileDtoToEntityMapper = new TypedProfileDtoToEntityMapper();
            var profileEntityMapper = new TypedProfileToLegacyProfileMapper();
            var profileDtoMapper = new Aura.Models.Mappers.ProfileMapper(new ProfileMaterialMapper());

            var typedCandidates = new[]
                {
                    (PrintMode: "Speedy", Profile: (Aura.Models.DTO.Settings.TypedProfiles.ProfileBaseDTO?)request.SpeedyProfile),
                    (PrintMode: "ReinForced", Profile: (Aura.Models.DTO.Settings.TypedProfiles.ProfileBaseDTO?)request.ReinForcedProfile),
                    (PrintMode: "Fortified", Profile: (Aura.Models.DTO.Settings.TypedProfiles.ProfileBaseDTO?)request.FortifiedProfile),
                }
                .Where(item => item.Profile is not null)
                .ToList();

            if (typedCandidates.Count == 0)
            {
                throw new InvalidOperationException("A SpeedyProfile, ReinForcedProfile, or FortifiedProfile is required for slicing.");
            }

            // The match against PrintMode ignores case. Examples: PrintMode speedy with Speedy and
            // Fortified profiles present picks Speedy. An unmatched or null PrintMode with only a
            // Fortified profile picks Fortified. An unmatched mode with two profiles present
            // throws.
            var selectedTypedProfile = typedCandidates.FirstOrDefault(item => string.Equals(item.PrintMode, request.PrintMode, StringComparison.OrdinalIgnoreCase));
            if (selectedTypedProfile.Profile is null)
            {
                if (typedCandidates.Count != 1)
                {
                    throw new InvalidOperationException($"No typed profile matches PrintMode '{request.PrintMode}'.");
                }

                selectedTypedProfile = typedCandidates[0];
            }

            // Each DTO type is mapped through its own overload; any other ProfileBaseDTO subtype
            // is rejected.
            Aura.Models.Entities.TypedProfiles.ProfileBaseEntity profileEntity = selectedTypedProfile.Profile switch
            {
                SpeedyProfileDTO speedyProfileDTO => typedProfileDtoToEntityMapper.Map(speedyProfileDTO),
                ReinForcedProfileDTO reinForcedProfileDTO => typedProfileDtoToEntityMapper.Map(reinForcedProfileDTO),
                FortifiedProfileDTO fortifiedProfileDTO => typedProfileDtoToEntityMapper.Map(fortifiedProfileDTO),
                _ => throw new InvalidOperationException("Unsupported typed profile for slicing.")
            };

            // The entity is first turned into a legacy entity and then into a ProfileDTO.
            var normalizedProfile = profileDtoMapper.Map(profileEntityMapper.Map(profileEntity));
            // Priming-line values are taken straight from the typed DTO and override whatever the
            // mapping chain produced.
            normalizedProfile = CopyPrimingLineSettings(selectedTypedProfile.Profile, normalizedProfile);
            ResetOverProperties(normalizedProfile);

            return normalizedProfile;
        }

        /// <summary>
        /// Uses with expressions, so the result is a new record and target is left unchanged. Only
        /// Speedy and ReinForced profiles supply priming-line values; any other source returns
        /// target as it is.
        /// </summary>
        private static ProfileDTO CopyPrimingLineSettings(Aura.Models.DTO.Settings.TypedProfiles.ProfileBaseDTO source, ProfileDTO target)
        {
            return source switch
            {
                SpeedyProfileDTO speedyProfile => target with
                {
                    PrimingLineLength = speedyProfile.PrimingLineLength,
                    PrimingLineLengthOver = speedyProfile.PrimingLineLengthOver,
                    PrimingLineCenterPosX = speedyProfile.PrimingLineCenterPosX,
                    PrimingLineCenterPosXOver = speedyProfile.PrimingLineCenterPosXOver,
                    PrimingLineCenterPosY = speedyProfile.PrimingLineCenterPosY,
                    PrimingLineCenterPosYOver = speedyProfile.PrimingLineCenterPosYOver,
                    PrimingLineWidth = speedyProfile.PrimingLineWidth,
                    PrimingLineWidthOver = speedyProfile.PrimingLineWidthOver,
                    PrimingLineHeight = speedyProfile.PrimingLineHeight,
                    PrimingLineHeightOver = speedyProfile.PrimingLineHeightOver,
                },
                ReinForcedProfileDTO reinForcedProfile => target with
                {
                    PrimingLineLength = reinForcedProfile.PrimingLineLength,
                    PrimingLineLengthOver = reinForcedProfile.PrimingLineLengthOver,
                    PrimingLineCenterPosX = reinForcedProfile.PrimingLineCenterPosX,
                    PrimingLineCenterPosXOver = reinForcedProfile.PrimingLineCenterPosXOver,
                    PrimingLineCenterPosY = reinForcedProfile.PrimingLineCenterPosY,
                    PrimingLineCenterPosYOver = reinForcedProfile.PrimingLineCenterPosYOver,
                    PrimingLineWidth = reinForcedProfile.PrimingLineWidth,
                    PrimingLineWidthOver = reinForcedProfile.PrimingLineWidthOver,
                    PrimingLineHeight = reinForcedProfile.PrimingLineHeight,
                    PrimingLineHeightOver = reinForcedProfile.PrimingLineHeightOver,
                },
                _ => target
            };
        }

        /// <summary>
        /// Uses reflection to set every public, writable instance property whose name ends in Over
        /// to null, so no Over value set in the profile is passed on.
        /// </summary>
        private static void ResetOverProperties(object obj)
        {
            Type type = obj.GetType();
            PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);

            foreach (PropertyInfo property in properties)
            {
                // 检查属性名是否以"Over"结尾且属性可写
                if (property.Name.EndsWith("Over") && property.CanWrite)
                {
                    // 设置属性值为null
                    property.SetValue(obj, null);
                }
            }
        }

        /// <summary>
        /// Blank input returns FORTIFIED at once. Otherwise the trimmed, upper-cased text is parsed
        /// ignoring case, and a failed parse is logged and also falls back to FORTIFIED.
        /// </summary>
        private PrintModes ParseSliceType(string sliceTypeStr)
        {
            if (string.IsNullOrWhiteSpace(sliceTypeStr))
            {
                // 默认返回 FORTIFIED
                return PrintModes.FORTIFIED;
            }
            // Enum.TryParse also accepts numeric text, so a value such as 1 parses successfully as
            // the enum value 1.
            var ok= Enum.TryParse(sliceTypeStr.Trim().ToUpperInvariant(), true, out PrintModes result);
            if (ok)
            {
                return result;
            }
            _logger.Warn("Warning: Unable to parse PrintModes '{SliceType}', defaulting to FORTIFIED", sliceTypeStr);
            return PrintModes.FORTIFIED;
        }

        /// <summary>
        /// Attaches company, user, project and path properties to every event logged through the
        /// returned logger; a null path is logged as an empty string.
        /// </summary>
        private NLog.Logger CreateSliceLogger(RequestGenerate request)
            => _logger
                 .WithProperty("companyId", request.CompanyId)
                 .WithProperty("userId", request.UserId)
                 .WithProperty("projectId", request.ProjectId)
                 .WithProperty("projectPath", request.ProjectPath ?? string.Empty);

        /// <summary>
        /// Serializes the request's inputs to JSON for the entry log. Each part's model is replaced
        /// by its length and SHA-256 hash, so runs with identical models can be matched without
        /// logging the model content.
        /// </summary>
        private static string BuildInputSnapshot(RequestGenerate request)
        {
            var partSummaries = request.Parts
                .Select(p => new
                {
                    p.Id,
                    p.Name,
                    p.Type,
                    p.IsEnabled,
                    p.IsLayupsEnabled,
                    p.IsMasksEnabled,
                    ModelLength = p.Model?.Length ?? 0,
                    ModelSha256 = ComputeSha256(p.Model ?? string.Empty),
                    LayupRules = p.LayupRules?.Count ?? 0,
                    MaskParts = p.MaskParts?.Count ?? 0,
                    MarkerDatas = p.MarkerDatas?.Count ?? 0
                })
                .ToList();

            var snapshot = new
            {
                request.CompanyId,
                request.UserId,
                request.ProjectId,
                request.ProjectPath,
                request.PrintMode,
                request.RegenerateBlocksOnly,
                request.IsLargeModel,
                PartsCount = partSummaries.Count,
                Parts = partSummaries,
                SlotExtruderMaterials = request.SlotExtruderMaterials,
                SettingsSet = request.SettingsSet,
                Plastics = request.Plastics,
                Composites = request.Composites,
                ExtruderPs = request.ExtruderPs,
                ExtruderCs = request.ExtruderCs,
                Slots = request.Slots,
                Printer = request.Printer,
                SpeedyProfile = request.SpeedyProfile,
                ReinForcedProfile = request.ReinForcedProfile,
                FortifiedProfile = request.FortifiedProfile,
            };

            // With AllowNamedFloatingPointLiterals, NaN and Infinity values in the settings are
            // written as named strings, so the serializer does not throw on them.
            return JsonSerializer.Serialize(snapshot, new JsonSerializerOptions
            {
                PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
                NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals
            });
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of the content and returns 64 upper-case hex characters; a null
        /// model reaches this method as an empty string.
        /// </summary>
        private static string ComputeSha256(string content)
        {
            var bytes = Encoding.UTF8.GetBytes(content);
            var hash = SHA256.HashData(bytes);
            return Convert.ToHexString(hash);
        }
    }
}

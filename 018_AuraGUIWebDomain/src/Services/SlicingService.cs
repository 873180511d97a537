/*
 * Runs the slicing engine to write G-code and keeps each engine from a successful pass in a
 * process-wide map, keyed by a prepared-slice id. RegenerateBlocksToAsync can reuse that engine to
 * rewrite blocks only after GenerateToAsync has succeeded for the same id. If it has not, the
 * second call returns an error instead of throwing. Both calls combine the caller's token with the
 * shared cancellation service's token, log failures and cancellations, and rethrow exceptions.
 */
using Aura.Util.Services;
using Aura.Util.Services.Files;
using Aura2.Aura.Engine.Util.Services;
using Aura2.LayersStruct;
using Aura2.SettingsDB.Models;
using Aura2.SlicingEngine;
using NLog;
using System.Collections.Concurrent;
using System.Text.Json;

namespace Aura.GUI.Web.Domain.Services;

public class SlicingService
{
    private static readonly Logger _logger = LogManager.GetLogger("Slice.SlicingService");

    /// <summary>
    /// The map is static, so cached engines outlive service instances and are shared across
    /// threads. Entries are only added or replaced; this class never removes them.
    /// </summary>
    private static readonly ConcurrentDictionary<Guid, SlicingEngine> PreparedSliceEngines = new();

    private readonly CancellationService _cancellationService;
    private readonly GenerationService _generationServiceAura2;
    private readonly IAuraBusService _auraBusService;
    private readonly IFileService _fileService;

    /// <summary>
    /// Leaves all dependencies null, so only a subclass that overrides both virtual methods can use
    /// an instance built this way.
    /// </summary>
    protected SlicingService()
    {
    }

    public SlicingService(CancellationService cancellationService,
        GenerationService generationServiceAura2,
        IAuraBusService auraBusService,
        IFileService fileService)
    {
        _cancellationService = cancellationService;
        _generationServiceAura2 = generationServiceAura2;
        _auraBusService = auraBusService;
        _fileService = fileService;
    }

    public virtual async Task<(GenerationSummary, Exception?)> GenerateToAsync(Guid preparedSliceId, List<Part> parts, SessionSet sessionSet,
        TextWriter gCodeWriter, CancellationToken cancellationToken,
        SlicingRuntimeOptions? runtimeOptions = null)
    {
        var logger = _logger
            .WithProperty("externalDll", typeof(SlicingEngine).Assembly.GetName().Name ?? string.Empty)
            .WithProperty("externalDllVersion", typeof(SlicingEngine).Assembly.GetName().Version?.ToString() ?? string.Empty)
            .WithProperty("partsCount", parts?.Count ?? 0)
            .WithProperty("sessionSetType", sessionSet?.GetType().FullName ?? string.Empty);

        try
        {
            // Cancelling either the service-wide token or the caller's token stops the engine.
            // Disposing the linked source when the method ends releases its registrations.
            using var linkedCancellation = CancellationTokenSource.CreateLinkedTokenSource(_cancellationService.Token, cancellationToken);
            var slicingEngine = new SlicingEngine();
            var result = await slicingEngine.GenerateToAsync(
                sessionSet,
                parts,
                _generationServiceAura2,
                gCodeWriter,
                linkedCancellation.Token,
                runtimeOptions);

            // Preserve the engine state when the main production pass succeeds.
            if (result.Item2 == null && result.Item1 != null)
            {
                // Replaces any earlier engine for the same id, so regeneration works on the latest
                // successful pass. A failed pass leaves the previous entry in place.
                PreparedSliceEngines[preparedSliceId] = slicingEngine;
            }

            // Errors reported by the engine are logged but returned rather than thrown, so callers
            // must inspect Item2.
            if (result.Item2 != null)
            {
                logger.Error(result.Item2,
                    "Aura2 external slicing DLL returned an error. PartsCount={PartsCount}; SessionSetType={SessionSetType}",
                    parts?.Count ?? 0,
                    sessionSet?.GetType().FullName ?? string.Empty);
            }

            return result;
        }
        catch (OperationCanceledException)
        {
            logger.Info("Aura2 external slicing DLL was cancelled.");
            // This catch sits before the general one so that cancellations are logged at info
            // level, not as errors, and are rethrown unchanged.
            throw;
        }
        catch (Exception exception)
        {
            logger.Error(exception,
                "Aura2 external slicing DLL threw an exception. PartsCount={PartsCount}; SessionSetType={SessionSetType}",
                parts?.Count ?? 0,
                sessionSet?.GetType().FullName ?? string.Empty);
            throw;
        }
    }

    public virtual async Task<(GenerationSummary?, Exception?)> RegenerateBlocksToAsync(Guid preparedSliceId, TextWriter gCodeWriter,
        CancellationToken cancellationToken,
        SlicingRuntimeOptions? runtimeOptions = null)
    {
        // An id with no successful full pass yields (null, error) rather than an exception.
        if (!PreparedSliceEngines.TryGetValue(preparedSliceId, out var slicingEngine))
        {
            return (null, new InvalidOperationException("The prepared slice is unavailable. Run a full slice before applying pause changes."));
        }

        try
        {
            using var linkedCancellation = CancellationTokenSource.CreateLinkedTokenSource(_cancellationService.Token, cancellationToken);
            return await slicingEngine.RegenerateBlocksToAsync(
                _generationServiceAura2,
                gCodeWriter,
                linkedCancellation.Token,
                runtimeOptions);
        }
        catch (OperationCanceledException)
        {
            _logger.Info("Aura2 block regeneration was cancelled.");
            throw;
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Aura2 block regeneration failed for prepared slice {PreparedSliceId}.", preparedSliceId);
            throw;
        }
    }
}

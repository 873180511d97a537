/*
 * Declares an asynchronous, cancellable contract for loading model files as JSON with progress
 * events, plus a deviation-and-angle accuracy pair.
 */
using System.Text.Json;

namespace Eyeshot.Utils.Services;

public interface IGeometryLoadService
{
    /// <summary>
    /// Both tuple members are nullable, so callers must check each one.
    /// </summary>
    Task<(JsonElement[]? geoData, Exception? exception)> OpenModels(string[] filePaths, int accuracy,
        CancellationToken cancellationToken);

    event EventHandler<int> LoadingPartsProgressChanged;
    int TotalTicks { get; }
}

public struct StpTessellationAccuracyValues
{
    public double Deviation;
    public double Angle;
}

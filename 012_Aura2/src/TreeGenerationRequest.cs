/*
 * Captures the settings, a cancellation token and an optional progress callback for one tree
 * generation run. Settings are required, while the token and the callback fall back to default and
 * null.
 */
using Clipper2Lib;
using System;
using System.Threading;

internal sealed class TreeGenerationRequest
{
    private readonly TreeGenerationSettings _tSetts;
    private readonly CancellationToken _token;
    private readonly Action? _increaseProgressCb;

    public TreeGenerationRequest(TreeGenerationSettings settings, CancellationToken token = default, Action? increaseProgressCb = null)
    {
        // A null settings object fails here, at construction, rather than later during generation.
        _tSetts = settings ?? throw new ArgumentNullException(StringTable.GetFormatString(49839));
        _token = token;
        _increaseProgressCb = increaseProgressCb;
    }

    /// <summary>
    /// Groups Clipper paths with their bounding rectangle and a tolerance value.
    /// </summary>
    internal readonly record struct ClipArea(Paths64 Paths, Rect64 Bounds, double Tolerance);
}

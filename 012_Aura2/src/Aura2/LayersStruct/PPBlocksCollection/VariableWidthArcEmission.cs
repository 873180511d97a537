/*
 * Turns fitted path ranges into per-segment emission records that carry length, width and speed
 * corrections for variable-width output. Create walks each fitted path's segment range over
 * parallel lists of segments and points, where segment i runs from point i to point i + 1. It
 * returns one record per usable segment, in input order.
 */
using System;
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.PostProcessors.Blocks;

namespace Aura2.LayersStruct.PPBlocksCollection;

public sealed class VariableWidthArcEmission
{
    public EMovePathType PathType { get; init; }
    public ScaledPoint StartPoint { get; init; }
    public ScaledPoint EndPoint { get; init; }
    public ScaledPoint CenterPoint { get; init; }
    public double CorrectedLengthMM { get; init; }
    public double ExtrusionWidthCorrection { get; init; }
    public double PhysicalLineWidthCorrection { get; init; }
    public double? NominalLineHeightMM { get; init; }
    public double Speed { get; init; }
}

public static class VariableWidthArcEmissionPlanner
{
    /// <summary>
    /// Ranges are half-open, from SegmentsStart up to but not including SegmentsEnd. Null entries,
    /// negative starts, ends past the segment count, and empty or reversed ranges are skipped
    /// without error. Overlapping ranges emit the same segment more than once.
    /// </summary>
    public static List<VariableWidthArcEmission> Create(
        IReadOnlyList<Segment> sourceSegments,
        IReadOnlyList<ScaledPoint> sourcePoints,
        IEnumerable<PathFittingData> fittedPaths,
        int defaultSpeed)
    {
        if (sourceSegments is null) throw new ArgumentNullException(nameof(sourceSegments));
        if (sourcePoints is null) throw new ArgumentNullException(nameof(sourcePoints));
        if (fittedPaths is null) throw new ArgumentNullException(nameof(fittedPaths));
        // The point list must have exactly one more entry than the segment list, so segIndex + 1
        // always indexes a valid point.
        if (sourcePoints.Count != sourceSegments.Count + 1)
            throw new ArgumentException("Source points must contain exactly one more point than source segments.", nameof(sourcePoints));

        var result = new List<VariableWidthArcEmission>();

        foreach (var fittedPath in fittedPaths)
        {
            if (fittedPath is null || fittedPath.SegmentsStart < 0)
                continue;

            if (fittedPath.SegmentsEnd > sourceSegments.Count)
                continue;

            if (fittedPath.SegmentsStart >= fittedPath.SegmentsEnd)
                continue;

            for (var segIndex = fittedPath.SegmentsStart; segIndex < fittedPath.SegmentsEnd; segIndex++)
            {
                var sourceSegment = sourceSegments[segIndex];
                // Zero-length segments, and segments with no positive width correction, produce no
                // record.
                if (sourceSegment.Length <= 0.0)
                    continue;

                if (sourceSegment.ExtrusionWidthCorrection <= 0.0)
                    continue;

                // Example: a segment of length 2.0 with correction 1.25 gives CorrectedLengthMM
                // 2.5, and its physical width correction falls back to that same 1.25 when unset.
                // Speed prefers CorrectedSpeed, then Speed, then defaultSpeed. Without an arc
                // segment, the center is a default ScaledPoint.
                result.Add(new VariableWidthArcEmission
                {
                    PathType = fittedPath.PathType,
                    StartPoint = sourcePoints[segIndex],
                    EndPoint = sourcePoints[segIndex + 1],
                    CenterPoint = fittedPath.ArcSegment?.CenterPoint ?? new ScaledPoint(),
                    CorrectedLengthMM = sourceSegment.Length * sourceSegment.ExtrusionWidthCorrection,
                    ExtrusionWidthCorrection = sourceSegment.ExtrusionWidthCorrection,
                    PhysicalLineWidthCorrection = sourceSegment.PhysicalLineWidthCorrection ?? sourceSegment.ExtrusionWidthCorrection,
                    NominalLineHeightMM = sourceSegment.NominalLineHeightMM,
                    Speed = sourceSegment.CorrectedSpeed ?? sourceSegment.Speed ?? defaultSpeed
                });
            }
        }

        return result;
    }
}

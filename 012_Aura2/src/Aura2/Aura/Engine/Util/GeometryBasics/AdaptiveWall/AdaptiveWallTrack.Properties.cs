/*
 * Stores a track's variable-width points and the fixed data attached to the track, and estimates
 * how much material the track lays down. GetExtrusionAreaLengthUM2 sums a value from
 * GetAreaBetweenPoints for each pair of consecutive points, and adds the closing pair for closed
 * tracks.
 */
using System;
using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

public sealed partial class AdaptiveWallTrack
{
    /// <summary>
    /// The reference is readonly, but the list itself is exposed through Points, so callers fill
    /// and change it in place.
    /// </summary>
    private readonly List<AdaptiveWallVariableWidthPoint> points = new List<AdaptiveWallVariableWidthPoint>();

    public List<AdaptiveWallVariableWidthPoint> Points => points;

    public int InsetIndex { get; init; }

    public int RegionId { get; set; } = -1;

    public int BoundaryContourIndex { get; init; } = -1;

    public bool IsCenterTrack { get; init; }

    internal bool IsFlaggedForSegmentation { get; init; }

    public bool IsClosed { get; init; }

    public long NominalWidthUM { get; init; }

    public int? Speed { get; init; }

    internal BoundaryRef FirstBoundary { get; init; }

    internal BoundaryRef SecondBoundary { get; init; }

    internal long StartOffsetUM { get; init; }

    internal long EndOffsetUM { get; init; }

    internal SpanRef FirstSpan { get; init; }

    internal SpanRef SecondSpan { get; init; }

    public int StartJunctionId { get; internal init; } = -1;

    public int EndJunctionId { get; internal init; } = -1;


    /// <summary>
    /// Returns zero when there are fewer points than the minimum count from ConstantProvider. Open
    /// tracks sum only consecutive pairs.
    /// </summary>
    public double GetExtrusionAreaLengthUM2()
    {
        if (Points.Count < ConstantProvider.GetConstant(5))
        {
            return 0.0;
        }

        double num = 0.0;
        for (int i = 0; i + 1 < Points.Count; i++)
        {
            num += AdaptiveWallTrack.GetAreaBetweenPoints(Points[i], Points[i + 1]);
        }

        int num2;
        // num2 is zero for closed tracks, which then also count the span from the last point back
        // to the first.
        if (IsClosed)
        {
            num2 = 0;
        }
        else
        {
            num2 = 1;
        }
        if (num2 == 0 && Points.Count > ConstantProvider.GetConstant(5))
        {
            AdaptiveWallVariableWidthPoint last = Points[Points.Count - 1];
            AdaptiveWallVariableWidthPoint first = Points[0];
            // Skips the closing span when the track already ends on its start point, so that span
            // is not counted twice.
            if (last.Point != first.Point)
            {
                num += AdaptiveWallTrack.GetAreaBetweenPoints(last, first);
            }
        }

        return num;
    }

    /// <summary>
    /// Multiplies the straight-line distance by the sum of the two widths and a constant factor.
    /// For (0,0) with width 400 to (300,400) with width 200, the distance is 500 and the width sum
    /// is 600, giving 300000 times that factor.
    /// </summary>
    private static double GetAreaBetweenPoints(AdaptiveWallVariableWidthPoint start, AdaptiveWallVariableWidthPoint end)
    {
        double dx = (double)end.Point.X - (double)start.Point.X;
        double dy = (double)end.Point.Y - (double)start.Point.Y;
        return Math.Sqrt(dx * dx + dy * dy) * (start.WidthUM + end.WidthUM) * ConstantProvider.NumericConstants(16);
    }
}

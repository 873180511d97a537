/*
 * Converts double-precision Clipper2 points and paths to integer ScaledPoints by scaling each
 * coordinate with a provider-supplied factor.
 */
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;
using Aura2.Geometry;

internal static class ScaleConstants
{
    internal const long OffsetScale = 100L;
    internal const long SpanScaleFactor = 100000L;

    internal static List<ScaledPoint> ConvertPath(PathD path)
    {
        return path.Select(ConvertPoint).ToList();
    }

    internal static ScaledPoint ConvertPoint(PointD point)
    {
        // The cast truncates toward zero, and checked throws OverflowException rather than
        // wrapping when a scaled coordinate exceeds long range.
        return new ScaledPoint(
            checked((long)(point.x * ConstantProvider.NumericConstants(83))),
            checked((long)(point.y * ConstantProvider.NumericConstants(83))),
            0L);
    }
}

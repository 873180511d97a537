/*
 * Rounds each point's X and Y to whole values in a new list, with the third coordinate set to
 * zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

internal static class PointScaling
{
    internal const long ScaleFactor = 1_000L;
    internal const int DecimalPlaces = 6;

    internal static List<ScaledPoint> MapPoints(List<ScaledPoint> points)
    {
        // Math.Round rounds halves to even by default, so 2.5 becomes 2 and 3.5 becomes 4.
        return points.Select(p => new ScaledPoint(Math.Round((double)p.X), Math.Round((double)p.Y), 0L)).ToList();
    }
}

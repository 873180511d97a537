/*
 * Thins a polyline of scaled points with the Douglas–Peucker rule, driven by an explicit stack
 * instead of recursion. Filter asks DistPointLineSquared how far each interior point lies from the
 * current chord, and compares squared distances against the squared tolerance.
 */
using System;
using System.Collections.Generic;
using Aura2.Geometry;
using g3;

namespace Aura2.PostProcessors.Blocks;

public static partial class ArcFitter
{
    private static List<ScaledPoint> Filter(List<ScaledPoint> points, double tolerance)
    {
        // With two or fewer points there is nothing to drop, so a new list holding the same points
        // is returned.
        if (points.Count < 3)
            return new(points);

        double toleranceSq = tolerance * tolerance;
        List<ScaledPoint> result = new(points.Count);
        Stack<int> stack = new();
        int start = 0;
        result.Add(points[start]);
        int end = points.Count - 1;
        stack.Push(end);

        // The stack holds pending chord ends, and start is the last kept point. If the farthest
        // interior point is within tolerance, the chord end is kept and becomes the next start.
        // Otherwise the farthest point is pushed, so the chord from start to index is settled
        // first. E.g. with (0,0),(1,1),(2,0) and tolerance 0.5, (1,1) is 1 away squared, above
        // 0.25, so all three stay.
        while (stack.Count > 0)
        {
            end = stack.Peek();
            var max = 0.0;
            int index = start;

            for (long i = start + 1; i < end; ++i)
            {
                var distSq = DistPointLineSquared(points[(int)i], points[start], points[end]);
                if (distSq > max)
                {
                    max = distSq;
                    index = (int)i;
                }
            }

            if (max <= toleranceSq)
            {
                result.Add(points[end]);
                start = end;
                stack.Pop();
            }
            else
            {
                stack.Pop();
                stack.Push(end);
                stack.Push(index);
            }
        }

        return result;
    }

    private static double DistPointLineSquared(ScaledPoint a, ScaledPoint b, ScaledPoint c)
    {
        double x, y;
        var dX = c.X - b.X;
        var dY = c.Y - b.Y;

        // A zero-length segment falls back to plain point-to-point distance, avoiding a division
        // by zero below.
        if (dX == 0 && dY == 0)
        {
            var dX2 = a.X - b.X;
            var dY2 = a.Y - b.Y;
            return dX2 * dX2 + dY2 * dY2;
        }

        // t is the projection of a onto b→c as a fraction of the segment, clamped to its ends
        // below. E.g. a=(1,1), b=(0,0), c=(2,0) gives t=0.5, nearest point (1,0) and result 1.
        var t = ((double)(a.X - b.X) * dX + (double)(a.Y - b.Y) * dY) / (dX * dX + dY * dY);

        if (t < 0.0)
        {
            x = b.X;
            y = b.Y;
        }
        else if (t > 1.0)
        {
            x = c.X;
            y = c.Y;
        }
        else
        {
            x = b.X + t * dX;
            y = b.Y + t * dY;
        }

        var dxFinal = a.X - x;
        var dyFinal = a.Y - y;

        return dxFinal * dxFinal + dyFinal * dyFinal;
    }
}

/*
 * Splits a polyline of scaled points into index ranges, each tagged as a line or as a clockwise or
 * counterclockwise arc, and then thins the points inside each range. DoArcFitting grows a window
 * point by point and asks ArcSegment.TryFitArc whether the window still fits one arc.
 * DoArcFittingAndSimplify runs it, filters each range with the Douglas–Peucker Filter, and shifts
 * the indices to match the shortened list. Neighbouring ranges share their boundary index, and the
 * index shift relies on that.
 */
using Aura2.Geometry;
using g3;
using System;
using System.Collections.Generic;

namespace Aura2.PostProcessors.Blocks;

public static partial class ArcFitter
{
    private const double EPSILON = 1e-9;

    public static void DoArcFitting(List<ScaledPoint> points, List<PathFittingData> result, double tolerance)
    {
        result.Clear();
        if (points.Count >= 4)
            result.Capacity = points.Count / 4; // Эвристика
        // Fewer than two points yield one line range from 0 to Count-1, which is 0..-1 for an
        // empty list.
        if (points.Count < 2)
        {
            PathFittingData arc = new(0, points.Count - 1, EMovePathType.Linear_move, new ArcSegment());
            result.Add(arc);
            return;
        }
        int start = 0, end = 0;
        var len = 0.0; // совокупная длина прошлых точек
        List<ScaledPoint> temp = new(points.Count);
        // last holds the most recent successful fit, and c1 is the scratch segment TryFitArc
        // writes into. They are swapped on success, so the fit is kept without a copy.
        ArcSegment last = new(), c1 = new ArcSegment();
        Circle c2 = new();
        for (int i = 0; i < points.Count; ++i)
        {
            end = i;
            if (temp.Count > 0)
                len += Dist(temp[^1], points[end]);
            temp.Add(points[end]);
            // A fit is first tried once the window spans four steps, that is five points.
            if (end - start >= 4)
            {
                if (ArcSegment.TryFitArc(temp, c1, c2, len, ConstantProvider.NumericConstants(51), tolerance, 0.4 * Math.PI))
                {
                    (c1, last) = (last, c1);
                    // An arc still open at the final point is emitted here, and start moves to
                    // end, so no line tail follows the loop.
                    if (end == points.Count - 1)
                    {
                        result.Add(new PathFittingData(start, end, last.Direction == ArcDirection.ANTICLOCKWISE ? EMovePathType.Arc_move_ccw : EMovePathType.Arc_move_cw, last));
                        start = end;
                    }
                    continue;
                }
                // More than four steps means the window fitted at end-1, so that arc covers
                // start..end-1.
                if (end - start > 4)
                {
                    result.Add(new PathFittingData(start, end - 1, last.Direction == ArcDirection.ANTICLOCKWISE ? EMovePathType.Arc_move_ccw : EMovePathType.Arc_move_cw, last));
                    last = new ArcSegment();
                }
                else
                {
                    // A window that never fitted gives up all but its last step as a line, and it
                    // merges into a line run just before it.
                    if (result.Count == 0 || result[^1].PathType != EMovePathType.Linear_move)
                        result.Add(new PathFittingData(start, end - 1, EMovePathType.Linear_move, new ArcSegment()));
                    else if (result[^1].PathType == EMovePathType.Linear_move)
                        result[^1].EndPointIndex = end - 1;
                }
                start = end - 1;
                temp.Clear();
                temp.Add(points[start]);
                temp.Add(points[start + 1]);
                len = Dist(points[start], points[start + 1]);
            }
        }
        if (start != end)
        {
            if (result.Count == 0 || result[^1].PathType != EMovePathType.Linear_move)
                result.Add(new PathFittingData(start, end, EMovePathType.Linear_move, new ArcSegment()));
            else if (result[^1].PathType == EMovePathType.Linear_move)
                result[^1].EndPointIndex = end;
            return;
        }
    }

    public static void DoArcFittingAndSimplify(ref List<ScaledPoint> points, List<PathFittingData> result, double tolerance)
    {
        // A tolerance within EPSILON of zero skips fitting and treats the whole list as one line;
        // this branch appends without clearing result.
        if (Math.Abs(tolerance) > EPSILON)
            DoArcFitting(points, result, tolerance);
        else
            result.Add(new PathFittingData(0, points.Count - 1, EMovePathType.Linear_move, new ArcSegment()));

        // A single line range is simplified over the whole list at once, with no index shift.
        if (result.Count == 1)
        {
            if (result[0].PathType == EMovePathType.Linear_move)
            {
                points = Filter(points, tolerance);
                result[0].EndPointIndex = points.Count - 1;
                return;
            }
        }

        // Each range is filtered on its own. Filter keeps a range's first and last points, so
        // skipping temp[0] adds each shared boundary point once.
        List<ScaledPoint> filtered = new(points.Count);
        filtered.Add(points[0]);
        int[] del = new int[result.Count];
        for (int i = 0; i < result.Count; ++i)
        {
            var start = result[i].StartPointIndex;
            var end = result[i].EndPointIndex;
            List<ScaledPoint> temp = new(end - start + 1);
            for (int j = start; j <= end; ++j)
                temp.Add(points[j]);
            temp = Filter(temp, tolerance);
            // del[i] counts the points removed from range i. The prefix sums below turn it into
            // the total removed up to and including that range.
            del[i] = (end - start + 1) - temp.Count;
            for (int j = 1; j < temp.Count; ++j)
                filtered.Add(temp[j]);
        }
        points = filtered;

        for (int i = 1; i < del.Length; ++i)
            del[i] += del[i - 1];
        // вычисление сдвига
        for (int i = 0; i < result.Count; ++i)
        {
            var seg = result[i];
            // E.g. ranges 0..4 and 4..8 losing 2 and 1 points: del becomes [2,3], so they turn
            // into 0..2 and 2..5 over a six-point list.
            seg.EndPointIndex = seg.EndPointIndex - del[i];
            if (i != result.Count - 1)
                result[i + 1].StartPointIndex = result[i].EndPointIndex;
        }
    }

    private static double Dist(ScaledPoint a, ScaledPoint b)
    {
        // Differences are squared as long before the square root.
        long dx = b.X - a.X;
        long dy = b.Y - a.Y;
        return Math.Sqrt(dx * dx + dy * dy);
    }
}

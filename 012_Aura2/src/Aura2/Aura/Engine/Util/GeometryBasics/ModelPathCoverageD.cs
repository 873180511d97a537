/*
 * Turns lists of extruded path segments into coverage polygons by widening each run of connected
 * segments with Clipper offsetting, then hands all the polygons to SurfaceGeometryFactoryD as one
 * group. Build filters each path, caps every segment width at the nominal extrusion width, and
 * groups segments whose widths stay within 0.05 mm of each other. AddContourRun breaks each group
 * further wherever a segment does not start where the last one ended, and offsets each piece by
 * half its length-weighted width.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

public static class ModelPathCoverageD
{
    private const double LengthQuantumMM = 0.05;

    public static SurfaceGeometryD Build(
        IEnumerable<IEnumerable<ModelPathSegmentD>> paths,
        double nominalExtrusionWidthMM,
        bool preserveClosedPathJoins = true)
    {
        // A null sequence, or a nominal width that is NaN, infinite, zero or negative, throws
        // before any work is done.
        ArgumentNullException.ThrowIfNull(paths);
        if (!double.IsFinite(nominalExtrusionWidthMM) || nominalExtrusionWidthMM <= 0)
            throw new ArgumentOutOfRangeException(nameof(nominalExtrusionWidthMM));

        var coverage = new PathsD();

        foreach (var path in paths)
        {
            // Null segments and those with no positive extrudable length or width are dropped, so
            // they neither add polygons nor count toward any average.
            var samples = path
                .Where(sample =>
                    sample != null &&
                    sample.ExtrudeableLengthMM > 0 &&
                    sample.WidthMM > 0)
                .ToArray();

            if (samples.Length == 0)
                continue;

            double minWidth = samples.Min(EffectiveWidth);
            double maxWidth = samples.Max(EffectiveWidth);

            // When the width barely varies, the whole path shares one averaged width.
            if (maxWidth - minWidth <= 0.05)
            {
                // The length-weighted mean width is halved because Clipper inflates by this
                // distance on each side of the path.
                double? width = samples.Sum(sample =>
                    sample.ExtrudeableLengthMM * EffectiveWidth(sample))
                    / samples.Sum(sample => sample.ExtrudeableLengthMM)
                    / 2;
                AddContourRun(
                    samples,
                    0,
                    samples.Length,
                    coverage,
                    EffectiveWidth,
                    preserveClosedPathJoins,
                    width);
                continue;
            }

            int runStart = 0;
            double currentMinWidth = EffectiveWidth(samples[0]);
            double currentMaxWidth = currentMinWidth;

            for (int i = 0; i < samples.Length; i++)
            {
                double sampleWidth = EffectiveWidth(samples[i]);
                // A sample joins the run only if it is within 0.05 mm of both the run's smallest
                // and largest width so far. With widths 0.40 and 0.43, a next width of 0.46 is
                // 0.06 from 0.40, so it starts a new run. At i = 0 the sample is compared with
                // itself and always joins.
                bool sameContour =
                    Math.Max(
                        Math.Abs(currentMaxWidth - sampleWidth),
                        Math.Abs(currentMinWidth - sampleWidth)) <= 0.05;

                if (sameContour)
                {
                    currentMinWidth = Math.Min(currentMinWidth, sampleWidth);
                    currentMaxWidth = Math.Max(currentMaxWidth, sampleWidth);
                    continue;
                }

                // The run ends just before sample i, and that sample becomes the start of the next
                // run.
                AddContourRun(
                    samples,
                    runStart,
                    i,
                    coverage,
                    EffectiveWidth,
                    preserveClosedPathJoins,
                    fixedWidth: null);

                runStart = i;
                currentMinWidth = currentMaxWidth = sampleWidth;
            }

            AddContourRun(
                samples,
                runStart,
                samples.Length,
                coverage,
                EffectiveWidth,
                preserveClosedPathJoins,
                fixedWidth: null);
        }

        return SurfaceGeometryFactoryD.FromPolygons(new[] { coverage });

        // A segment wider than the nominal width counts as the nominal width, both when grouping
        // and when averaging.
        double EffectiveWidth(ModelPathSegmentD sample)
            => Math.Min(sample.WidthMM, nominalExtrusionWidthMM);
    }

    private static void AddContourRun(
        ModelPathSegmentD[] samples,
        int start,
        int end,
        PathsD coverage,
        Func<ModelPathSegmentD, double> effectiveWidth,
        bool preserveClosedJoins,
        double? fixedWidth = null)
    {
        const double widthQuantumMM = 0.001;

        var current = new PathD();
        double weightedWidthSum = 0;
        double weightSum = 0;

        for (int i = start; i < end; i++)
        {
            var sample = samples[i];
            // Points must match exactly, with no tolerance. Any gap closes the current polyline
            // and starts a new one at this segment's start.
            bool continueRun =
                current.Count > 0 &&
                current[current.Count - 1].x == (double)sample.StartPoint.X &&
                current[current.Count - 1].y == (double)sample.StartPoint.Y;

            if (!continueRun)
            {
                EmitRun();
                current = new PathD();
                current.Add(new PointD((double)sample.StartPoint.X, (double)sample.StartPoint.Y));
                weightedWidthSum = 0;
                weightSum = 0;
            }

            current.Add(new PointD((double)sample.Point.X, (double)sample.Point.Y));
            weightedWidthSum += (double)sample.ExtrudeableLengthMM * effectiveWidth(sample);
            weightSum += (double)sample.ExtrudeableLengthMM;
        }

        EmitRun();

        void EmitRun()
        {
            // A run needs at least one segment, two points, before it becomes a polygon; a lone
            // segment gets square end caps.
            if (current.Count < 2 || weightSum <= 0)
                return;

            // Widths are rounded to 0.001 mm. For example, 0.45 over 1 mm and 0.40 over 3 mm
            // average to 0.4125, which is halved to 0.20625 and rounded to 0.206.
            double width =
                Math.Round(
                    (fixedWidth ?? weightedWidthSum / weightSum / 2) / widthQuantumMM,
                    MidpointRounding.AwayFromZero) * widthQuantumMM;
            if (width <= 0)
                return;

            // A path is treated as closed only if it has at least four points and its last point
            // exactly equals its first. Otherwise it is offset as an open line with square ends.
            var isClosed =
                preserveClosedJoins &&
                current.Count > 3 &&
                current[0].x == current[current.Count - 1].x &&
                current[0].y == current[current.Count - 1].y;

            coverage.AddRange(Clipper.InflatePaths(
                new PathsD { current },
                width,
                JoinType.Square,
                isClosed ? EndType.Joined : EndType.Square,
                miterLimit: 2,
                precision: 6,
                arcTolerance: 0));
        }
    }
}

/*
 * Generates gyroid-style infill for one layer. The area outlines are shifted so the part's
 * bounding-box minimum is the origin, optionally grown by the infill extension, and rotated so the
 * pattern can be built axis-aligned. createIllusionGyroidLine builds a block of wavy open lines in
 * pattern units: findProfile samples one period of a curve from calculateEpicycloid, and
 * walkZProfile tiles that period across the length and stacks copies at offsets. The block is
 * moved to a grid-snapped start, clipped against each outer area with its holes, then rotated back
 * and shifted to world coordinates as chains of segments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

public partial class InfillHelperPlastic
{
    /// <summary>
    /// Generate gyroid infill for a given area and infill percentage
    /// </summary>
    public List<List<Segment>> GetGyroidInfill
    (
        List<List<ScaledPoint>> areaOutlines,
        BoundingBox partBoundingBox,
        long extrusionWidthUM,
        double infillPercent,
        double infillAngleDegree,
        long infillExtensionUM,
        int layerIndex,
        double infillLayerHeightMM,
        long absoluteZUM
    )
    {
        // Missing outlines, a missing bounding box, a non-positive extrusion width or a
        // non-positive percentage all give an empty list rather than an exception.
        List<List<Segment>> segments = new();
        if (areaOutlines == null || !areaOutlines.Any()
                                 || partBoundingBox == null
                                 || extrusionWidthUM <= 0 || infillPercent <= 0)
        {
            return segments;
        }

        // Coordinates are made relative to the bounding-box minimum, with Z kept. The same offset
        // is added back to every output point, so rotation and grid snapping work on part-local
        // values.
        var worldOffset = partBoundingBox.Min;
        var areas = areaOutlines.Select(x => x.Select(p => new ScaledPoint(p.X - worldOffset.X, p.Y - worldOffset.Y, p.Z)).ToList())
            .ToList()
            .ToPathsD();

        // A non-zero extension is converted from micrometres to millimetres and the outlines are
        // offset with square joins. With zero extension the areas are copied unchanged.
        var offsetAreas = infillExtensionUM != 0
            ? areas.Offset
            (
                delta: ValueConversion.UmToMm(infillExtensionUM),
                joinType: InfillJoinType.Square,
                endType: InfillEndType.Polygon,
                precision: 2,
                miterLimit: 2.0
            )
            : new PathsD(areas);
        // A half turn is added to the configured angle. The areas are rotated by the negative
        // angle and each clipped path by the positive one, so the two rotations cancel in the
        // output.
        var infillAngle = infillAngleDegree * Math.PI / 180 + Math.PI;
        var rotatedAreas = offsetAreas.Rotate(-infillAngle);

        var percentage = Math.Max(0D, Math.Min(1D, infillPercent.ConvertPercentIntoFactor())); // make sure that the percentage is within 0 and 1

        // The factor becomes a line density. For a factor of 0.2 this gives 100, so a 400 µm width
        // yields a spacing of 0.4 / 100 = 0.004 mm, which is also the scale from pattern units to
        // millimetres.
        var neededInfillLinePerimeterMM = Math.Max(0D, percentage * 500);

        if (neededInfillLinePerimeterMM <= 1e-10)
        {
            return segments;
        }

        //Calculate the spacing between the constructed lines
        var lineSpacingMM = ValueConversion.UmToMm(extrusionWidthUM) / neededInfillLinePerimeterMM;

        var (minPoint, maxPoint) = rotatedAreas.GetBounds();
        var gridSpacingMM = 2 * Math.PI * lineSpacingMM;
        // The start corner is snapped down to a multiple of one full period (2π times the
        // spacing). This makes the pattern's phase depend on position in the part frame, not on
        // where this layer's areas begin.
        var startX = Math.Floor(minPoint.X / gridSpacingMM) * gridSpacingMM;
        var startY = Math.Floor(minPoint.Y / gridSpacingMM) * gridSpacingMM;
        var start = new PointD(Math.Min(startX, minPoint.X), Math.Min(startY, minPoint.Y), ValueConversion.UmToMm(absoluteZUM));

        var diffX = maxPoint.X - start.X;
        var diffY = maxPoint.Y - start.Y;
        // These counts become the pattern's length and height in pattern units. Scaled by the
        // spacing, they reach at least one spacing past the far bounds, so the block covers the
        // whole rotated area.
        var pointCountX = Math.Ceiling(diffX / lineSpacingMM) + 1;
        var pointCountY = Math.Ceiling(diffY / lineSpacingMM) + 1;

        // create gyroid pattern
        var block1 = createIllusionGyroidLine(layerIndex * infillLayerHeightMM, neededInfillLinePerimeterMM,
            extrusionWidthUM, pointCountX, pointCountY, ValueConversion.UmToMm(absoluteZUM));

        // Clipped pieces whose first and last points lie closer than 9 % of the extrusion width
        // are dropped; for a 400 µm width that threshold is 0.036 mm.
        var infillDotDecorationMask = 9 * ValueConversion.UmToMm(extrusionWidthUM) / 100.0;

        var (outerAreas, holeAreas) = rotatedAreas.SplitOuterAndHoles();

        foreach (var outerArea in outerAreas)
        {
            // Holes are attached only to the outer area they lie inside, so the even-odd clip
            // removes them from the right region.
            var holes = new PathsD(holeAreas.Where(hole => hole.IsInside(outerArea)), PathKind.Polygon);
            var clipArea = outerArea.WithHoles(holes);

            // Open lines are kept by the clip, and every output point gets the layer Z in
            // millimetres.
            var clippedPaths = ClipperDllWrapper.ClipLinesInPath
            (
                block1.Translate(start.X, start.Y),
                clipArea,
                OutputZPolicy.Constant(start.Z),
                InfillFillRule.EvenOdd,
                2,
                InfillOpenPathMode.Keep
            );

            foreach (var offsetPaths in clippedPaths)
            {
                if (offsetPaths.Count < 2) continue;

                if (Distance(offsetPaths.First(), offsetPaths.Last()) < infillDotDecorationMask) continue;

                var rotated = offsetPaths.Rotate(infillAngle);

                if (rotated.Count < 2) continue;

                var segmentsPerCut = new List<Segment>();

                // Each consecutive pair of points becomes one segment, so a piece with n points
                // yields n − 1 segments, collected as one chain per clipped piece.
                for (var j = 0; j + 1 < rotated.Count; j += 1)
                {
                    var p0 = PointUtil.Convert(rotated[j], 0, 0);
                    var p00 = new ScaledPoint(p0.X + worldOffset.X, p0.Y + worldOffset.Y, p0.Z);

                    var p1 = PointUtil.Convert(rotated[j + 1], 0, 0);
                    var p11 = new ScaledPoint(p1.X + worldOffset.X, p1.Y + worldOffset.Y, p1.Z);

                    var line = new Segment
                    {
                        Start = p00,
                        End = p11
                    };

                    segmentsPerCut.Add(line);
                }

                segments.Add(segmentsPerCut);
            }
        }

        return segments;
    }
    private static double sqr(double a) => a * a;

    /// <summary>
    /// Returns an angle built from the arcsines of two components, both divided by the length in
    /// the x–y plane. side picks the sine or cosine form and the base phase added at the end; sideT
    /// shifts the second component by half a turn.
    /// </summary>
    private static double calculateEpicycloid(double rad, double a, double c, bool side, bool sideT)
    {
        if (side)
        {
            var rot = (c < 0 ? Math.PI : 0D) + Math.PI;

            var x = Math.Sin(rad + rot);
            var y = -c;
            var z = a * Math.Cos(rad + rot + (sideT ? Math.PI : 0D));
            var len = Math.Sqrt(sqr(x) + sqr(y));
            // A near-zero length would divide by zero, so the result is 0 in that case.
            if (len < 1e-10) return 0.0d;
            var x1 = x / len;
            var z1 = z / len;
            // Both ratios are clamped to [-1, 1] before Math.Asin, because rounding can push them
            // just outside and Asin would then return NaN.
            var q = Math.Asin(x1 < -1 ? -1 : x1 > 1 ? 1 : x1) + Math.Asin(z1 < -1 ? -1 : z1 > 1 ? 1 : z1) + Math.PI;
            return q;
        }
        else
        {
            var rot = (a < 0 ? Math.PI : 0D);
            var x = Math.Cos(rad + rot);
            var y = -a;
            var z = c * Math.Sin(rad + rot + (sideT ? 0D : Math.PI));
            var len = Math.Sqrt(sqr(x) + sqr(y));
            if (len < 1e-10) return 0.0D;
            var x1 = x / len;
            var z1 = z / len;
            var q = Math.Asin(x1 < -1 ? -1 : x1 > 1 ? 1 : x1) + Math.Asin(z1 < -1 ? -1 : z1 > 1 ? 1 : z1) + Math.PI / 2;
            return q;
        }
    }

    /// <summary>
    /// Samples at most one period adaptively: coarse points every quarter turn plus the end point,
    /// then midpoints wherever the curve bends more than the tolerance.
    /// </summary>
    private static List<(double, double)> findProfile(double max, double step, double a, double c, bool whati, bool hmmi, double maxEr)
    {
        var first = 0.0D;
        // A profile covers at most one full period. walkZProfile tiles it out to the full length.
        max = Math.Min(2 * Math.PI, max);
        var initStep = Math.PI / 2;

        var profiles = new List<(double, double)>();

        while (first < max - 1e-10)
        {
            profiles.Add((first, calculateEpicycloid(first, c, a, whati, hmmi)));
            first += initStep;
        }

        profiles.Add((max, calculateEpicycloid(max, c, a, whati, hmmi)));

        while (true)
        {
            var ps = profiles.Count;
            var toAdd = new List<(double, double)>();
            for (var i = 1; i < ps; i++)
            {
                var f0 = profiles[i - 1];
                var f1 = profiles[i];
                var f2x = f0.Item1 + (f1.Item1 - f0.Item1) / 2D;
                var f2y = calculateEpicycloid(f2x, c, a, whati, hmmi);
                // The cross product of the two chords is twice the area of the triangle formed by
                // the ends and the midpoint. A midpoint is added only when that value exceeds
                // maxEr squared, and the loop ends once no interval needs splitting.
                if (Math.Abs((f2x - f0.Item1) * (f2y - f1.Item2) - (f2y - f0.Item2) * (f2x - f1.Item1)) <= maxEr * maxEr)
                {
                    continue;
                }

                toAdd.Add((f2x, f2y));
            }

            if (toAdd.Count == 0) break;

            profiles.AddRange(toAdd);
            // Re-sorting by position keeps neighbouring entries as consecutive intervals for the
            // next pass.
            profiles.Sort((x, y) => Math.Sign(x.Item1 - y.Item1));
        }

        return profiles;
    }

    /// <summary>
    /// h is the layer's height; divided by the spacing it gives a phase whose sine and cosine shape
    /// the curve. Lines are built in pattern units and scaled by stepD to millimetres.
    /// </summary>
    private static PathsD createIllusionGyroidLine(double h, double step, double widthUM, double sizeX, double sizeY, double z)
    {
        var stepD = ValueConversion.UmToMm(widthUM) / step;
        // The flatness tolerance is half the extrusion width capped at 0.1 mm, turned into pattern
        // units by dividing by the spacing.
        var maxError = Math.Min(ValueConversion.UmToMm(widthUM) / 2D, 0.1) / stepD;

        var s = Math.Sin(h / stepD);
        var c = Math.Cos(h / stepD);

        // Which of sine and cosine dominates at this height picks the line direction. When the
        // cosine dominates or ties, length and height are swapped, and offsets run from π/2 to π/2
        // short of the original length.
        var dontSwitch = Math.Abs(s) <= Math.Abs(c);

        var side = dontSwitch == false;

        var length = sizeX;
        var height = sizeY;
        var z1 = 0D;
        var z2 = sizeY;

        if (!side)
        {
            z1 = Math.PI / 2;
            z2 = length - Math.PI / 2;

            (length, height) = (height, length);
        }

        var profiles = findProfile(length, stepD, c, s, dontSwitch, side, maxError);
        side = !side;
        var flippedProfiles = findProfile(length, stepD, c, s, dontSwitch, side, maxError);

        // Convert list of profiles to final code

        var paths = new PathsD(PathKind.Line, 0);

        // The offset grows by π in the body and again in the header, so lines sit π apart and
        // alternate between the two profiles. With z1 = 0 and z2 = 10 the offsets are 0, π
        // (flipped), 2π and 3π (flipped).
        for (var offset = z1; offset < z2 + 1e-10; offset += Math.PI)
        {
            paths.Add(walkZProfile(profiles, length, height, offset, stepD, c, s, dontSwitch, side, z));

            offset += Math.PI;
            if (offset < z2 + 1e-10)
            {
                paths.Add(walkZProfile(flippedProfiles, length, height, offset, stepD, c, s, dontSwitch, side, z));
            }
        }

        return paths;
    }

    /// <summary>
    /// Extends one sampled period to the full length, lifts it by the offset and scales it to
    /// millimetres.
    /// </summary>
    private static PathD walkZProfile(List<(double, double)> profile, double length, double height, double offset, double scale, double c, double s, bool swap, bool sideT, double z)
    {
        // Fly along Z profile of epicycloid, return path.
        // Goes along every point of every path of this profile.
        var rad = new List<(double, double)>(profile);

        // The profile's last x is its period, at most 2π; when this equals the length, the profile
        // is used as is.
        var period = rad.Last().Item1;
        if (Math.Abs(length - period) > 1e-10)
        {
            if (rad.Count > 0)
            {
                rad.RemoveAt(rad.Count - 1);
            }

            var count = profile.Count;

            var repeat = 0;
            var lastX = rad.LastOrDefault().Item1;
            // Otherwise the closing sample is dropped and shifted copies are appended one period
            // at a time. A final point computed exactly at length makes the path end on the
            // boundary.
            while (lastX + period < length - 1e-10)
            {
                for (var j = 0; j < count; j++)
                {
                    var x = profile[j].Item1 + period * (repeat + 1);
                    if (j != count - 1 || x < length - 1e-10)
                    {
                        rad.Add((x, profile[j].Item2));
                    }
                }

                lastX += period;
                repeat += 1;
            }

            rad.Add((length, calculateEpicycloid(length, s, c, swap, sideT)));
        }

        var path = new PathD(PathKind.Line, 0);
        foreach (var pair in rad)
        {
            var a = pair.Item1;
            // Adding the offset and clamping to [0, height] makes lines near the block's edge run
            // along it rather than leave the block.
            var b = Math.Clamp(pair.Item2 + offset, 0, height);
            if (swap)
            {
                (a, b) = (b, a);
            }

            path.Add(new PointD(a * scale, b * scale, z));
        }

        return path;
    }

    /// <summary>
    /// Create gyroid infill for every island of one layer
    /// </summary>
    public virtual List<List<Segment>> GetHilbertCurveInfill
    (
        List<List<List<ScaledPoint>>> areaIslands,
        BoundingBox partBoundingBox,
        long extrusionWidthUM,
        double infillPercent,
        double infillAngleDegree,
        long infillExtensionUM,
        int layerIndex,
        double infillLayerHeightMM,
        long absoluteZUM
    )
    {
        // Each island is generated separately but with the same part-wide bounding box, so all
        // islands share one pattern frame and their results are concatenated.
        if (areaIslands == null || !areaIslands.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0) // infill imposssible
        {
            return new List<List<Segment>>();
        }

        var result = new List<List<Segment>>();
        foreach (var area in areaIslands)
        {
            var per = GetGyroidInfill(area, partBoundingBox, extrusionWidthUM, infillPercent,
                infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM);

            if (per.Any())
            {
                result.AddRange(per);
            }
        }

        return result;
    }
}

/*
 * Plans classic-style walls inside a surface by turning it into scaled integer paths and insetting
 * the allowed area once for each required print of each wall family. Each pass starts from the
 * previous pass's contours. The contours are stored as path segments on that family's plan.
 * Whatever area is left after the last pass, together with slivers no wall can reach, becomes the
 * plan's gap. Generate also stores its pass counters and leftover area on the plan, so
 * ConsumeGapCoverage can recompute the gap later once other coverage is removed. The remaining
 * helpers offset, clip, group and simplify polygons in a fixed-point coordinate space, using a
 * scale from ConstantProvider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Geometry;
using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

/// <summary>
/// Classic-style internal wall generator that preserves ordered wall families.
/// </summary>
public static partial class ModelClassicWallPlanner {

    private const double DefaultSupportSourceEndSideMM = 99999.99999999999;
    private const double MillimetersPerCoordinateUnit = 1000d;
    private const double ClassicExternalPerimeterPrintExtrusionMultiplier = 0.4;
    private const double FirstInternalFamilySpacingMultiplier = 0.22;
    private const double ClassicTrailingGapPassOverlapFactor = 3d;
    private const double ClosedContourClassificationTolerance = 0.005;

    /// <summary>
    /// Extra slack added when an offset grows paths outward, so the grown band overlaps the edge it
    /// is subtracted from instead of touching it exactly.
    /// </summary>
    private static double OffsetTolerance => ConstantProvider.NumericConstants(78);

    /// <summary>
    /// Calculates the classic rounded-rectangle spacing for a region or model contour.
    /// </summary>
    public static double CalculateRoundedRectangleSpacingMM(double widthMM, double heightMM) {
        // NaN and infinities fail the IsFinite check, so only finite positive widths and heights
        // get through.
        if (!double.IsFinite(widthMM) || widthMM <= 0d) {
            throw new ArgumentOutOfRangeException(nameof(widthMM));
        }

        if (!double.IsFinite(heightMM) || heightMM <= 0d) {
            throw new ArgumentOutOfRangeException(nameof(heightMM));
        }

        // The spacing is the width minus the height times a provider constant. A zero or negative
        // result throws rather than being clamped, so a returned spacing is always positive.
        double spacingMM = widthMM - heightMM * ConstantProvider.NumericConstants(67);
        if (spacingMM <= 0d) {
            throw new ArgumentException("Classic support spacing must be greater than zero.");
        }

        return spacingMM;
    }

    /// <summary>
    /// Divides by a provider constant and casts. The cast truncates toward zero and, being checked,
    /// throws OverflowException for NaN or for results outside the long range. Family widths and
    /// the nozzle width pass through here.
    /// </summary>
    private static long GetMillimetersCeilingCoordinate(double millimeters) {
        return checked((long)(millimeters / ConstantProvider.NumericConstants(1)));
    }

    /// <summary>
    /// Same as Generate with sourceStartsAtExternalBoundary false. The first pass therefore insets
    /// the allowed area by half its own fill width instead of resolving contours against the next
    /// family.
    /// </summary>
    public static ModelClassicWallPlan GenerateInternalFamilies(
        SurfaceGeometryD source,
        IReadOnlyList<ModelClassicWallFamilyRequest> familyRequests,
        bool collectTrailingGap,
        long surfaceSimplifyResolutionUM,
        ModelClassicWallOptions options,
        CancellationToken cancellationToken = default) {
        return Generate(source, familyRequests, sourceStartsAtExternalBoundary: false, collectTrailingGap, surfaceSimplifyResolutionUM, options, cancellationToken);
    }

    /// <summary>
    /// Expands each request into one WallSample per required print, then walks those samples in
    /// order, each inset feeding the next. When collectTrailingGap is set, one extra pass after the
    /// last sample records the band beyond the final wall but emits no walls.
    /// </summary>
    public static ModelClassicWallPlan Generate(
        SurfaceGeometryD source,
        IReadOnlyList<ModelClassicWallFamilyRequest> familyRequests,
        bool sourceStartsAtExternalBoundary,
        bool collectTrailingGap,
        long surfaceSimplifyResolutionUM,
        ModelClassicWallOptions options,
        CancellationToken cancellationToken = default) {
        // The token is checked before argument validation, so an already cancelled token throws
        // even when the arguments are invalid.
        cancellationToken.ThrowIfCancellationRequested();
        ArgumentNullException.ThrowIfNull(source);
        ArgumentNullException.ThrowIfNull(familyRequests);
        ArgumentNullException.ThrowIfNull(options);
        // Zero is accepted; it makes the clip resolution zero, which skips the pre-shrink of the
        // source below.
        if (surfaceSimplifyResolutionUM < 0L) {
            throw new ArgumentOutOfRangeException(nameof(surfaceSimplifyResolutionUM));
        }

        if (options.ExternalWallNozzleExtrusionWidth <= 0d || options.NozzleExtrusionWidth <= 0d) {
            throw new ArgumentOutOfRangeException(nameof(options));
        }

        // An empty source returns the fresh plan with no families at all.
        ModelClassicWallPlan plan = new();
        if (source.IsEmpty) {
            return plan;
        }

        // Null requests and those with a non-positive print count are dropped. Family indices
        // below are positions in this filtered array, so plan.Families lines up with it, not with
        // familyRequests. If nothing survives, the whole source is gap.
        ModelClassicWallFamilyRequest[] positiveFamilies = familyRequests.Where(request => request is not null && request.RequiredPrintCount > 0).ToArray();
        if (positiveFamilies.Length == 0) {
            plan.Gap = source;
            return plan;
        }

        var families = new List<WallSample>();
        for (int familyIndex = 0; familyIndex < positiveFamilies.Length; familyIndex++) {
            cancellationToken.ThrowIfCancellationRequested();

            ModelClassicWallFamilyRequest request = positiveFamilies[familyIndex];
            // Widths are checked only on kept requests; a dropped request with bad widths is
            // ignored.
            if (request.ExtremeExtrusionWidth <= 0d || request.FillExtrusionWidth <= 0d) {
                throw new ArgumentOutOfRangeException(nameof(familyRequests));
            }

            // One family plan per request but one sample per print. A request printed three times
            // yields three consecutive samples sharing the same Index, which is how the main loop
            // detects the last print of a family.
            plan.Families.Add(new ModelClassicWallFamilyPlan { Attributes = request.Attributes });
            for (int printIndex = 0; printIndex < request.RequiredPrintCount; printIndex++) {
                families.Add(new WallSample(
                    familyIndex,
                    GetMillimetersCeilingCoordinate(request.ExtremeExtrusionWidth),
                    GetMillimetersCeilingCoordinate(request.FillExtrusionWidth)));
            }
        }

        long clipSimplifyResolution = ScaleMicrons(surfaceSimplifyResolutionUM);
        SurfaceGeometryD extremitySource = source;
        // With perimeter offsets enabled and a positive resolution, the source is pulled inward by
        // the resolution plus tolerance before cleaning. The intersection with the original source
        // below keeps the cleaned area inside its outline.
        if (options.UsePerimeterOffsets && clipSimplifyResolution > 0L) {
            extremitySource = PathsToSurface(OffsetPaths(SurfaceToPaths(source), -clipSimplifyResolution - OffsetTolerance));
        }

        List<List<ScaledPoint>> allowedArea = SimplifiedSourcePaths(extremitySource, clipSimplifyResolution);
        if (options.UsePerimeterOffsets) {
            allowedArea = ClipPaths(allowedArea, SurfaceToPaths(source), GeometryClipType.Intersection, GeometryFillRule.NonZero);
        }
        cancellationToken.ThrowIfCancellationRequested();

        // Holds area the walls can never reach. With perimeter offsets this starts as the source
        // minus the allowed area (UnionPaths performs a difference). It is later added to the gap
        // and published as ClosedGapArea.
        var remaining = new List<List<ScaledPoint>>();
        if (options.UsePerimeterOffsets) {
            remaining.AddRange(UnionPaths(SurfaceToPaths(source), allowedArea, GeometryFillRule.EvenOdd));
        }

        // Collects the bands between consecutive walls; these are published as OverlapArea.
        var actualContours = new List<List<ScaledPoint>>();
        // Stays zero until the first pass emits walls. The centre-distance rule treats zero as
        // having no previous width.
        long previousStartUnits = 0L;
        WallSample nextFamily = families[0];
        // Seeded from the first sample so the gap calculation has a width even if no pass emits
        // walls.
        long lastStartUnits = nextFamily.StartUnits;
        int passCount = 0;

        // Runs one step past the last sample. The index equal to families.Count is the trailing
        // gap sink, which is skipped unless collectTrailingGap is set.
        for (int familyIndex = 0; familyIndex <= families.Count; familyIndex++) {
            cancellationToken.ThrowIfCancellationRequested();

            bool isTrailingGapSink = familyIndex == families.Count;
            if (isTrailingGapSink && !collectTrailingGap) {
                break;
            }

            // The sink reuses the last sample's widths to size its final band.
            WallSample currentFamily = isTrailingGapSink ? families[^1] : families[familyIndex];
            // Only the very first pass of a source that starts at the external boundary goes
            // through ResolveFamilyContours; every other pass insets allowedArea directly.
            bool useNextExtremityBoundary = sourceStartsAtExternalBoundary && familyIndex == 0;

            long currentCenterCoordinate;
            // Distance between wall centres. For the second pass of a boundary source it is
            // FamilySpacing of the first two samples. When the width changes it is the rounded
            // midpoint, for example 450 then 400 gives 425; otherwise it is the current
            // StartUnits. The first pass uses half of EndUnits, for example 451 gives 225.5,
            // rounded away from zero to 226.
            if (familyIndex != 0) {
                currentCenterCoordinate = sourceStartsAtExternalBoundary && familyIndex == 1
                    ? FamilySpacing(families[0], currentFamily, options)
                    : previousStartUnits > 0L && previousStartUnits != currentFamily.StartUnits
                        ? RoundCoordinate((previousStartUnits + currentFamily.StartUnits) / 2d)
                        : currentFamily.StartUnits;
            } else {
                currentCenterCoordinate = HalfCoordinate(currentFamily.EndUnits);
            }

            // Overlap is half of the StartUnits-scaled product, which is floored at 1, so overlap
            // is at least 0.5. For instance, if the product truncates to 20, overlap is 10 and a
            // centre distance of 425 insets by 434. A first pass without an external boundary
            // insets from half EndUnits instead.
            double overlap = Math.Max(1L, (long)(currentFamily.StartUnits * ConstantProvider.NumericConstants(55))) / 2d;
            double innerOffset = sourceStartsAtExternalBoundary || familyIndex > 0
                ? currentCenterCoordinate + overlap - 1d
                : currentFamily.EndUnits / 2d + overlap - 1d;

            var extremityContours = new List<List<ScaledPoint>>();
            var centerlineSources = new List<PolygonHelper.PolylineWithWidth>();
            List<List<ScaledPoint>> familyContours = useNextExtremityBoundary
                ? ResolveFamilyContours(allowedArea, currentFamily, families.Count > 1 ? families[1] : currentFamily, options, out extremityContours, out centerlineSources)
                : InsetPaths(allowedArea, innerOffset, overlap - 1d);

            // Strokes the new contours at the family width and tests whether any of the stroke
            // falls outside the source. If it does, the contours are clipped to the source inset
            // by half the square diagonal of that width, for example width 0.4 gives about 0.283,
            // plus a provider margin. The final sink pass is exempt.
            if (options.UsePerimeterOffsets && !useNextExtremityBoundary && !isTrailingGapSink) {
                double widthMM = currentFamily.EndUnits / ConstantProvider.NumericConstants(79);
                SurfaceGeometryD spill = SurfaceGeometryD.FromPathSegments(familyContours.Select(path => ToPathSegments(path, 1d)), widthMM, true).Difference(source);
                if (!spill.IsEmpty) {
                    double halfDiagonal = widthMM / 2d * Math.Sqrt(2d);
                    SurfaceGeometryD insetSource = source.Offset(
                        -halfDiagonal - ConstantProvider.NumericConstants(10),
                        JoinType.Round,
                        ConstantProvider.NumericConstants(17),
                        ConstantProvider.NumericConstants(1));
                    familyContours = ClipPaths(familyContours, SurfaceToPaths(insetSource), GeometryClipType.Intersection, GeometryFillRule.NonZero);
                }
            }
            cancellationToken.ThrowIfCancellationRequested();

            // On a first pass without boundary resolution, the ring between the allowed area and
            // the wall's outer edge joins the closed gap. Later passes record the strip between
            // the previous outline and the new contours as overlap area.
            if (!useNextExtremityBoundary && familyIndex == 0) {
                List<List<ScaledPoint>> outerBand = OffsetPaths(familyContours, currentFamily.EndUnits / 2d + OffsetTolerance);
                remaining.AddRange(UnionPaths(allowedArea, outerBand, GeometryFillRule.EvenOdd));
            } else if (!useNextExtremityBoundary) {
                actualContours.AddRange(GapBetween(allowedArea, familyContours, currentCenterCoordinate));
                cancellationToken.ThrowIfCancellationRequested();
            }

            // Nothing fits any more, so the allowed area is cleared and the loop ends. Later
            // samples emit nothing, and ResolveGapPaths returns no paths for the empty area.
            if (familyContours.Count == 0 && extremityContours.Count == 0 && centerlineSources.Count == 0) {
                allowedArea = new List<List<ScaledPoint>>();
                break;
            }

            // The sink ends here after recording its band; it changes no counters and emits no
            // paths.
            if (isTrailingGapSink) {
                break;
            }

            // Regular contours keep full width. Extremity contours are scaled by EffectiveWidth
            // over EndUnits and appended to the group just added, as are centerline polylines.
            ModelClassicWallFamilyPlan familyPlan = plan.Families[currentFamily.Index];
            AddWallPaths(familyContours, familyPlan, 1d, false);
            AddWallPaths(extremityContours, familyPlan, (double)EffectiveWidth(currentFamily) / currentFamily.EndUnits, true);
            AddPolylinePaths(centerlineSources, familyPlan);
            // The next pass insets from these contours, which are wall centrelines, not inner
            // edges; the centre distance accounts for that.
            allowedArea = familyContours;
            previousStartUnits = currentFamily.StartUnits;
            lastStartUnits = currentFamily.StartUnits;
            passCount++;

            // While the next sample belongs to the same family, InnerRegion is left unset. Only a
            // family's last print records it, as its contours shrunk by half the fill width.
            if (familyIndex + 1 != families.Count) {
                nextFamily = families[familyIndex + 1];
                if (nextFamily.Index == currentFamily.Index) {
                    continue;
                }
            }

            plan.Families[currentFamily.Index].InnerRegion = ShrinkToSurface(allowedArea, currentFamily.EndUnits);
            cancellationToken.ThrowIfCancellationRequested();
        }

        cancellationToken.ThrowIfCancellationRequested();

        // The gap is whatever the last allowed area still holds after the final inset, plus the
        // closed-gap slivers, merged into one surface.
        List<List<ScaledPoint>> gapPaths = ResolveGapPaths(
            allowedArea,
            passCount,
            families[0].StartUnits,
            lastStartUnits,
            GetMillimetersCeilingCoordinate(options.NozzleExtrusionWidth),
            options.GapOverlapRatio,
            ScaleMicrons(GeometryDefaults.CleanDistanceUM));
        gapPaths.AddRange(remaining);
        plan.Gap = PathsToSurface(UnionAll(gapPaths));
        cancellationToken.ThrowIfCancellationRequested();
        // The last family's inner region is replaced by the gap. Earlier families keep the shrunk
        // contour area set in the loop.
        plan.Families[^1].InnerRegion = plan.Gap;
        // These fields are what ConsumeGapCoverage reads to rebuild the gap without rerunning the
        // passes.
        plan.OverlapArea = PathsToSurface(actualContours);
        plan.ClosedGapArea = PathsToSurface(remaining);
        plan.RemainingArea = PathsToSurface(allowedArea);
        plan.PassCount = passCount;
        plan.FirstStartUnits = families[0].StartUnits;
        plan.PreviousStartUnits = lastStartUnits;
        return plan;
    }

    /// <summary>
    /// Shrinks by delta, then drops near-collinear points within cleanDistance.
    /// </summary>
    private static List<List<ScaledPoint>> InsetPaths(List<List<ScaledPoint>> paths, double delta, double cleanDistance) {
        return OffsetPathsWithClean(paths, -delta, cleanDistance);
    }

    /// <summary>
    /// Subtracts the inner contours, grown by half the centre distance plus tolerance, from the
    /// outer area shrunk by half the centre distance. What remains is the strip between two
    /// neighbouring walls.
    /// </summary>
    private static List<List<ScaledPoint>> GapBetween(List<List<ScaledPoint>> outer, List<List<ScaledPoint>> inner, double centerDistance) {
        return UnionPaths(
            OffsetPaths(outer, -centerDistance / 2d),
            OffsetPaths(inner, centerDistance / 2d + OffsetTolerance),
            GeometryFillRule.EvenOdd);
    }

    /// <summary>
    /// Converts wall centrelines to the area inside their inner edge by shrinking half the wall
    /// width.
    /// </summary>
    private static SurfaceGeometryD ShrinkToSurface(List<List<ScaledPoint>> paths, long width) {
        return PathsToSurface(OffsetPaths(paths, -width / 2d));
    }

    /// <summary>
    /// Removes coverage from the stored remaining area and rebuilds the gap with the counters
    /// Generate saved. The closed-gap slivers are added back untouched. The plan is updated in
    /// place. Empty coverage returns the current gap with no changes.
    /// </summary>
    public static SurfaceGeometryD ConsumeGapCoverage(ModelClassicWallPlan plan, SurfaceGeometryD coverage, ModelClassicWallOptions options) {
        ArgumentNullException.ThrowIfNull(plan);
        ArgumentNullException.ThrowIfNull(coverage);
        if (coverage.IsEmpty) {
            return plan.Gap;
        }

        SurfaceGeometryD remainingArea = plan.RemainingArea.Difference(coverage);
        List<List<ScaledPoint>> gapPaths = ResolveGapPaths(
            SurfaceToPaths(remainingArea),
            plan.PassCount,
            plan.FirstStartUnits,
            plan.PreviousStartUnits,
            GetMillimetersCeilingCoordinate(options.NozzleExtrusionWidth),
            options.GapOverlapRatio,
            ScaleMicrons(GeometryDefaults.CleanDistanceUM));
        gapPaths.AddRange(SurfaceToPaths(plan.ClosedGapArea));
        plan.RemainingArea = remainingArea;
        plan.Gap = PathsToSurface(UnionAll(gapPaths));
        // Guards plans that ended before any family was created, such as one from an empty source.
        if (plan.Families.Count > 0) {
            plan.Families[^1].InnerRegion = plan.Gap;
        }

        return plan.Gap;
    }

    /// <summary>
    /// Rewrites every path of each outer and inner group in place. The micron tolerance is
    /// converted to coordinate units, and zero is allowed.
    /// </summary>
    public static void SimplifyEmittedWallPaths(ModelClassicWallFamilyPlan family, long toleranceUM) {
        ArgumentNullException.ThrowIfNull(family);
        if (toleranceUM < 0L) {
            throw new ArgumentOutOfRangeException(nameof(toleranceUM));
        }

        foreach (List<List<ModelPathSegmentD>> group in family.OuterPaths.Concat(family.InnerPaths)) {
            for (int index = 0; index < group.Count; index++) {
                group[index] = SimplifyPathSegments(group[index], ScaleMicrons(toleranceUM));
            }
        }
    }

    /// <summary>
    /// Two segments match only when every listed property is equal. Nullable.Equals treats two
    /// nulls as equal and treats a null against a value as different.
    /// </summary>
    private static bool HaveSameAttributes(ModelPathSegmentD first, ModelPathSegmentD second) {
        return first.Role.Equals(second.Role)
            && Nullable.Equals(first.Speed, second.Speed)
            && Nullable.Equals(first.Flow, second.Flow)
            && Nullable.Equals(first.ToolIndex, second.ToolIndex)
            && Nullable.Equals(first.LayerHeight, second.LayerHeight)
            && first.IsRetraction == second.IsRetraction
            && first.IsTravel == second.IsTravel
            && first.FeatureType == second.FeatureType
            && first.IsExtruding == second.IsExtruding;
    }

    /// <summary>
    /// Scales all three axes and rounds each one; Math.Round rounds midpoints to even here. The
    /// checked context makes an out-of-range value throw instead of wrapping.
    /// </summary>
    private static ScaledPoint ToScaledPoint(ModelPathPointD point) {
        double scale = ConstantProvider.NumericConstants(79);
        return checked(new ScaledPoint(
            (long)Math.Round(point.X * scale),
            (long)Math.Round(point.Y * scale),
            (long)Math.Round(point.Z * scale)));
    }

    /// <summary>
    /// Inverse of ToScaledPoint; detail finer than one coordinate unit is lost on the round trip.
    /// </summary>
    private static ModelPathPointD ToModelPoint(ScaledPoint point) {
        double scale = ConstantProvider.NumericConstants(79);
        return new ModelPathPointD(point.X / scale, point.Y / scale, point.Z / scale);
    }

    /// <summary>
    /// Converts microns to coordinate units through two provider constants, rounding halves away
    /// from zero and throwing on overflow.
    /// </summary>
    private static long ScaleMicrons(long value) {
        return checked((long)Math.Round(value / ConstantProvider.NumericConstants(9) * ConstantProvider.NumericConstants(79), MidpointRounding.AwayFromZero));
    }

    private static long HalfCoordinate(long value) {
        return RoundCoordinate(value / 2d);
    }

    /// <summary>
    /// Results are never below 1, so zero or negative inputs become 1; for example 225.5 becomes
    /// 226 and -3 becomes 1.
    /// </summary>
    private static long RoundCoordinate(double value) {
        return Math.Max(1L, checked((long)Math.Round(value, MidpointRounding.AwayFromZero)));
    }

    /// <summary>
    /// Cleans vertices within cleanDistance, resolves self-intersections with the non-zero rule,
    /// then merges overlaps.
    /// </summary>
    private static List<List<ScaledPoint>> SimplifiedSourcePaths(SurfaceGeometryD source, double cleanDistance) {
        return UnionAll(PolygonClipper.SimplifyPolygons(PolygonClipper.CleanPolygons(SurfaceToPaths(source), cleanDistance), GeometryFillRule.NonZero));
    }

    /// <summary>
    /// Flattens the surface to scaled integer rings with Z set to 0; midpoint values round to even.
    /// </summary>
    internal static List<List<ScaledPoint>> SurfaceToPaths(SurfaceGeometryD surface) {
        double scale = ConstantProvider.NumericConstants(79);
        PathsD paths = surface.ToPathsD();
        return new List<List<ScaledPoint>>(paths.Select(path => new List<ScaledPoint>(path.Select(point => checked(new ScaledPoint(
            (long)Math.Round(point.x * scale),
            (long)Math.Round(point.y * scale),
            0L))))));
    }

    /// <summary>
    /// Inverse scaling back to a surface; the Z coordinate is dropped.
    /// </summary>
    internal static SurfaceGeometryD PathsToSurface(List<List<ScaledPoint>> paths) {
        double scale = ConstantProvider.NumericConstants(79);
        return new SurfaceGeometryD(new PathsD(paths.Select(path => new PathD(path.Select(point => new PointD(point.X / scale, point.Y / scale))))));
    }

    private static List<List<ScaledPoint>> ResolveGapPaths(
        List<List<ScaledPoint>> allowedArea,
        int passCount,
        long firstStartUnits,
        long previousStartUnits,
        long lineWidth,
        double overlapRatio,
        double cleanDistance) {
        if (allowedArea.Count == 0) {
            return new List<List<ScaledPoint>>();
        }

        // Inset depth for the gap. No passes means 0, one pass means half the first width, and
        // more means half the last width. It is then reduced by overlapRatio times (delta plus
        // half the line width). For example, delta 200, line width 400 and ratio 0.15 give 200 -
        // 0.15 * 400 = 140.
        double resolvedDelta = passCount <= 0 ? 0d : passCount == 1 ? firstStartUnits / 2d : previousStartUnits / 2d;
        if (resolvedDelta > 0d) {
            resolvedDelta -= overlapRatio * (resolvedDelta + lineWidth / 2d);
        }

        List<List<ScaledPoint>> cleaned = UnionAll(PolygonClipper.CleanPolygons(allowedArea, cleanDistance));
        // Same overlap rule as the wall passes but based on the line width. It deepens the inset
        // and serves as the clean distance.
        double overlap = Math.Max(1L, (long)(lineWidth * ConstantProvider.NumericConstants(55))) / 2d;
        return OffsetPathsWithClean(cleaned, -resolvedDelta - overlap, overlap);
    }

    /// <summary>
    /// Resolves the first contours of a source that starts at the external boundary. It either
    /// returns insets plus centreline fill polylines, or splits polygon groups into regular and
    /// extremity contours. The out lists are always assigned, empty when unused.
    /// </summary>
    private static List<List<ScaledPoint>> ResolveFamilyContours(
        List<List<ScaledPoint>> allowedArea,
        WallSample currentFamily,
        WallSample nextFamily,
        ModelClassicWallOptions options,
        out List<List<ScaledPoint>> extremityContours,
        out List<PolygonHelper.PolylineWithWidth> centerlineSources) {
        extremityContours = new List<List<ScaledPoint>>();
        centerlineSources = new List<PolygonHelper.PolylineWithWidth>();

        // Centreline mode insets the whole area once, grows the result back by half the width plus
        // tolerance, and treats what is still uncovered as narrow regions to fill with
        // variable-width polylines.
        if (options.UseCenterlineGapFill) {
            double overlap = Math.Max(1L, (long)(currentFamily.StartUnits * ConstantProvider.NumericConstants(55))) / 2d;
            List<List<ScaledPoint>> familyContours = OffsetPathsWithClean(allowedArea, -(currentFamily.EndUnits / 2d + overlap - 1d), overlap - 1d);
            List<List<ScaledPoint>> coveredArea = OffsetPaths(familyContours, currentFamily.EndUnits / 2d + OffsetTolerance);
            List<List<ScaledPoint>> uncoveredArea = UnionPaths(allowedArea, coveredArea, GeometryFillRule.EvenOdd);
            // A third of the external wall width, truncated and floored at 1, for example 400
            // gives 133. Shrinking by half of it removes uncovered regions thinner than this
            // before decomposition.
            long minimumWidth = Math.Max(1L, GetMillimetersCeilingCoordinate(options.ExternalWallNozzleExtrusionWidth) / 3);
            foreach (List<List<ScaledPoint>> group in BuildPolygonHierarchy(OffsetPathsWithClean(uncoveredArea, -minimumWidth / 2d, minimumWidth / 2d))) {
                centerlineSources.AddRange(ClosedPolygonWallDecomposer.Decompose(
                    group,
                    minimumWidth,
                    currentFamily.EndUnits + FamilySpacing(currentFamily, nextFamily, options),
                    currentFamily.EndUnits,
                    ConstantProvider.NumericConstants(77),
                    false,
                    out _));
            }

            return familyContours;
        }

        var contours = new List<List<ScaledPoint>>();
        // Groups are tested one at a time, so one narrow island does not change how its neighbours
        // are handled.
        long collisionDelta = Math.Max(1L, (long)(currentFamily.StartUnits * ConstantProvider.NumericConstants(68)));
        foreach (List<List<ScaledPoint>> group in BuildPolygonHierarchy(allowedArea)) {
            List<List<ScaledPoint>> remainingOffsetContours = OffsetPathsWithClean(group, -(currentFamily.EndUnits / 2d + collisionDelta / 2d), collisionDelta / 2d);
            // Net area: the absolute value of the summed signed areas of the outline and its
            // holes.
            double groupArea = Math.Abs(group.Sum(PolygonClipper.Area));
            // A group that disappears under the deeper inset and is also below the area threshold
            // is too narrow for a full wall. It gets an extremity contour at half the effective
            // width; every other group gets a regular contour at half the fill width.
            if (remainingOffsetContours.Count == 0 && groupArea < (double)(currentFamily.EndUnits + collisionDelta) * (double)ScaleMicrons(ConstantProvider.GetConstant(196))) {
                extremityContours.AddRange(OffsetPaths(group, -EffectiveWidth(currentFamily) / 2d));
            } else {
                contours.AddRange(OffsetPaths(group, -currentFamily.EndUnits / 2d));
            }
        }

        return contours;
    }

    /// <summary>
    /// Fill width reduced by a provider multiple of the start width, rounded and kept at least 1.
    /// </summary>
    private static long EffectiveWidth(WallSample family) {
        return RoundCoordinate(family.EndUnits - ConstantProvider.NumericConstants(69) * family.StartUnits);
    }

    /// <summary>
    /// Averages either the fill widths or the start widths of the two samples, for example 450 and
    /// 400 give 425.
    /// </summary>
    private static long FamilySpacing(WallSample leading, WallSample trailing, ModelClassicWallOptions options) {
        return RoundCoordinate(options.UseExternalAndInternalExtrusionWidth
            ? (leading.EndUnits + trailing.EndUnits) / 2d
            : (leading.StartUnits + trailing.StartUnits) / 2d);
    }

    /// <summary>
    /// Converts decomposed polylines to segments, keeping each segment's own width correction.
    /// </summary>
    private static void AddPolylinePaths(List<PolygonHelper.PolylineWithWidth> source, ModelClassicWallFamilyPlan family) {
        double scale = ConstantProvider.NumericConstants(79);
        List<List<ModelPathSegmentD>> paths = source
            .Select(polyline => PolygonHelper.ToSegments(polyline, 0d))
            .Where(segments => segments.Count > 0)
            .Select(segments => segments.Select(segment => {
                var pathSegment = new ModelPathSegmentD(
                    new ModelPathPointD(segment.Start.X / scale, segment.Start.Y / scale, 0d),
                    new ModelPathPointD(segment.End.X / scale, segment.End.Y / scale, 0d));
                pathSegment.ExtrusionWidthCorrection = segment.ExtrusionWidthCorrection;
                return pathSegment;
            }).ToList())
            .ToList();
        if (paths.Count == 0) {
            return;
        }

        // Appends to the latest outer group when one exists. Otherwise it opens a new outer group
        // with an empty inner group, so OuterPaths and InnerPaths keep matching indices.
        if (family.OuterPaths.Count > 0) {
            family.OuterPaths[^1].AddRange(paths);
            return;
        }

        family.OuterPaths.Add(paths);
        family.InnerPaths.Add(new List<List<ModelPathSegmentD>>());
    }

    /// <summary>
    /// The first path of each hierarchy group is an outline and the rest are its holes. Each call
    /// opens a new matching outer/inner group pair unless appendToLast is set and a group already
    /// exists.
    /// </summary>
    private static void AddWallPaths(List<List<ScaledPoint>> source, ModelClassicWallFamilyPlan family, double extrusionWidthCorrection = 1d, bool appendToLast = false) {
        if (source.Count == 0) {
            return;
        }

        var outer = new List<List<ModelPathSegmentD>>();
        var holes = new List<List<ModelPathSegmentD>>();
        foreach (List<List<ScaledPoint>> group in BuildPolygonHierarchy(source)) {
            outer.Add(ToPathSegments(group[0], extrusionWidthCorrection));
            for (int index = 1; index < group.Count; index++) {
                holes.Add(ToPathSegments(group[index], extrusionWidthCorrection));
            }
        }

        if (appendToLast && family.OuterPaths.Count > 0) {
            family.OuterPaths[^1].AddRange(outer);
            family.InnerPaths[^1].AddRange(holes);
            return;
        }

        family.OuterPaths.Add(outer);
        family.InnerPaths.Add(holes);
    }

    /// <summary>
    /// Treats the ring as closed, so the last segment wraps back to the first point. One point
    /// yields a single zero-length segment; no points yield an empty list.
    /// </summary>
    private static List<ModelPathSegmentD> ToPathSegments(List<ScaledPoint> source, double extrusionWidth) {
        double scale = ConstantProvider.NumericConstants(79);
        var segments = new List<ModelPathSegmentD>(source.Count);
        for (int index = 0; index < source.Count; index++) {
            ScaledPoint start = source[index];
            ScaledPoint end = source[(index + 1) % source.Count];
            var pathSegment = new ModelPathSegmentD(
                new ModelPathPointD(start.X / scale, start.Y / scale, 0d),
                new ModelPathPointD(end.X / scale, end.Y / scale, 0d));
            pathSegment.ExtrusionWidthCorrection = extrusionWidth;
            segments.Add(pathSegment);
        }

        return segments;
    }

    /// <summary>
    /// Offsets each outline with its holes separately, then unions the results so grown groups that
    /// now overlap merge.
    /// </summary>
    internal static List<List<ScaledPoint>> OffsetPaths(List<List<ScaledPoint>> source, double delta) {
        var results = new List<List<ScaledPoint>>();
        foreach (List<List<ScaledPoint>> group in BuildPolygonHierarchy(source)) {
            results.AddRange(OffsetGroup(group, delta));
        }

        return UnionAll(results);
    }

    /// <summary>
    /// Groups whose offset vanishes are not counted. A union runs only when paths grow and more
    /// than one group survives, since shrunk results stay inside their own source group.
    /// </summary>
    internal static List<List<ScaledPoint>> OffsetPathsWithClean(List<List<ScaledPoint>> source, double delta, double cleanDistance) {
        var results = new List<List<ScaledPoint>>();
        int groupCount = 0;
        foreach (List<List<ScaledPoint>> group in BuildPolygonHierarchy(source)) {
            List<List<ScaledPoint>> offsetGroup = OffsetGroup(group, delta);
            if (offsetGroup.Count != 0) {
                results.AddRange(offsetGroup);
                groupCount++;
            }
        }

        if (groupCount > 1 && delta > 0d) {
            results = UnionAll(results);
        }

        return CullCollinearPoints(results, cleanDistance);
    }

    /// <summary>
    /// Simplifies the outline, then each hole with the tolerance negated. Because SimplifyPath
    /// squares the tolerance, the sign does not change how far points may move. A negative
    /// tolerance subtracts the holes; otherwise the holes are reversed and appended after the
    /// outline.
    /// </summary>
    private static List<List<ScaledPoint>> SimplifyOuterAndHoles(List<List<ScaledPoint>> paths, double tolerance) {
        if (paths.Count == 0) {
            return new List<List<ScaledPoint>>();
        }

        List<List<ScaledPoint>> outer = CullCollinearPoints(new List<List<ScaledPoint>> { paths[0] }, tolerance);
        if (outer.Count == 0 || paths.Count == 1) {
            return outer;
        }

        var holes = new List<List<ScaledPoint>>();
        for (int index = 1; index < paths.Count; index++) {
            holes.AddRange(CullCollinearPoints(new List<List<ScaledPoint>> { paths[index] }, -tolerance));
        }

        if (tolerance < 0d) {
            return ClipPaths(outer, holes, GeometryClipType.Difference, GeometryFillRule.NonZero);
        }

        foreach (List<ScaledPoint> hole in holes) {
            hole.Reverse();
        }

        outer.AddRange(holes);
        return outer;
    }

    /// <summary>
    /// Round joins on closed polygons; the third setting is derived from the absolute offset
    /// distance and a provider constant.
    /// </summary>
    private static List<List<ScaledPoint>> OffsetGroup(List<List<ScaledPoint>> source, double delta) {
        if (source.Count == 0) {
            return new List<List<ScaledPoint>>();
        }

        PolygonOffset polygonOffset = new(
            ConstantProvider.NumericConstants(17),
            ConstantProvider.NumericConstants(41),
            Math.Abs(delta * ConstantProvider.NumericConstants(80)));
        polygonOffset.AddPaths(source, GeometryJoinType.Round, GeometryEndType.Polygon);
        var results = new List<List<ScaledPoint>>();
        polygonOffset.Execute(ref results, delta);
        return results;
    }

    /// <summary>
    /// Returns the source minus the clip, using the given fill rule for both.
    /// </summary>
    internal static List<List<ScaledPoint>> UnionPaths(List<List<ScaledPoint>> source, List<List<ScaledPoint>> clip, GeometryFillRule subjectFillRule = GeometryFillRule.EvenOdd) {
        return ClipPaths(source, clip, GeometryClipType.Difference, subjectFillRule);
    }

    /// <summary>
    /// Merges overlapping and self-intersecting paths under the non-zero rule.
    /// </summary>
    private static List<List<ScaledPoint>> UnionAll(List<List<ScaledPoint>> source) {
        return ClipPaths(source, new List<List<ScaledPoint>>(), GeometryClipType.Union, GeometryFillRule.NonZero);
    }

    private static List<List<ScaledPoint>> ClipPaths(List<List<ScaledPoint>> source, List<List<ScaledPoint>> clip, GeometryClipType operation, GeometryFillRule fillRule) {
        var results = new List<List<ScaledPoint>>();
        // An empty subject short-circuits, so differences and intersections of nothing are empty.
        if (source.Count == 0) {
            return results;
        }

        PolygonClipper polygonClipper = new();
        polygonClipper.AddPaths(source, GeometryPathRole.Subject, true);
        polygonClipper.AddPaths(clip, GeometryPathRole.Clip, true);
        polygonClipper.Execute(operation, results, fillRule, fillRule);
        return results;
    }

    /// <summary>
    /// Unions the paths into a tree and flattens it into groups, each holding an outline followed
    /// by its direct holes.
    /// </summary>
    internal static List<List<List<ScaledPoint>>> BuildPolygonHierarchy(List<List<ScaledPoint>> source) {
        PolygonClipper polygonClipper = new();
        polygonClipper.AddPaths(source, GeometryPathRole.Subject, true);
        PolygonTree polygonTree = new();
        polygonClipper.Execute(GeometryClipType.Union, polygonTree, GeometryFillRule.NonZero, GeometryFillRule.NonZero);
        var results = new List<List<List<ScaledPoint>>>();
        AddPolygonGroups(polygonTree, results);
        return results;
    }

    /// <summary>
    /// Islands nested inside a hole are recursed into and become groups of their own. A node with
    /// no points is skipped together with everything nested under it.
    /// </summary>
    private static void AddPolygonGroups(PolygonNode node, List<List<List<ScaledPoint>>> results) {
        foreach (PolygonNode child in node.Children) {
            if (child.Points.Count == 0) {
                continue;
            }

            var polygonGroup = new List<List<ScaledPoint>> { child.Points };
            polygonGroup.AddRange(child.Children.Where(hole => hole.Points.Count > 0).Select(hole => hole.Points));
            results.Add(polygonGroup);
            foreach (PolygonNode grandChild in child.Children) {
                AddPolygonGroups(grandChild, results);
            }
        }
    }

    internal static List<List<ScaledPoint>> CullCollinearPoints(List<List<ScaledPoint>> paths, double tolerance) {
        var results = new List<List<ScaledPoint>>();
        foreach (List<ScaledPoint> path in paths) {
            // Rings with fewer than three points are dropped outright.
            if (path.Count < 3) {
                continue;
            }

            // The first point is appended so the closing edge is simplified too; the duplicate end
            // point is then removed.
            List<ScaledPoint> simplified = SimplifyPath(new List<ScaledPoint>(path) { path[0] }, tolerance);
            if (simplified.Count > 1 && simplified[^1].Equals(simplified[0])) {
                simplified.RemoveAt(simplified.Count - 1);
            }

            if (simplified.Count >= 3) {
                results.Add(simplified);
            }
        }

        return results;
    }

    /// <summary>
    /// Iterative split-and-keep simplification using a stack of pending end indices. For example,
    /// with (0,0), (5,1), (10,0) and tolerance 2, the squared distance 1 is not above 4, so only
    /// (0,0) and (10,0) remain.
    /// </summary>
    private static List<ScaledPoint> SimplifyPath(List<ScaledPoint> points, double tolerance) {
        var result = new List<ScaledPoint> { points[0] };
        int startIndex = 0;
        int endIndex = points.Count - 1;
        var pending = new Stack<int>();
        pending.Push(endIndex);
        while (true) {
            double maxDistance = 0d;
            int farthestIndex = startIndex;
            for (int index = startIndex + 1; index < endIndex; index++) {
                double distance = SquaredDistanceToSegment(points[index], points[startIndex], points[endIndex]);
                if (distance > maxDistance) {
                    maxDistance = distance;
                    farthestIndex = index;
                }
            }

            // Every point between start and end lies within tolerance, so end is kept and becomes
            // the next start.
            if (maxDistance <= tolerance * tolerance) {
                result.Add(points[endIndex]);
                startIndex = endIndex;
                pending.Pop();
                if (pending.Count == 0) {
                    return result;
                }

                endIndex = pending.Peek();
            } else {
                // The farthest point is outside tolerance, so the span is split there and the left
                // half is tested first.
                endIndex = farthestIndex;
                pending.Push(endIndex);
            }
        }
    }

    private static double SquaredDistanceToSegment(ScaledPoint point, ScaledPoint segmentStart, ScaledPoint segmentEnd) {
        double segmentX = (double)segmentEnd.X - (double)segmentStart.X;
        double segmentY = (double)segmentEnd.Y - (double)segmentStart.Y;
        double offsetX = (double)point.X - (double)segmentStart.X;
        double offsetY = (double)point.Y - (double)segmentStart.Y;
        double lengthSquared = segmentX * segmentX + segmentY * segmentY;
        // A zero-length segment falls back to the plain squared distance to its start point.
        if (lengthSquared <= 0d) {
            return offsetX * offsetX + offsetY * offsetY;
        }

        // Clamping the projection to 0..1 measures distance to the segment, not the infinite line.
        // For segment (0,0)-(10,0) and point (15,3), 1.5 clamps to 1, giving 5² + 3² = 34.
        double projection = Math.Max(0d, Math.Min(1d, (offsetX * segmentX + offsetY * segmentY) / lengthSquared));
        double deltaX = offsetX - projection * segmentX;
        double deltaY = offsetY - projection * segmentY;
        return deltaX * deltaX + deltaY * deltaY;
    }

    /// <summary>
    /// Index points into plan.Families; StartUnits comes from ExtremeExtrusionWidth and EndUnits
    /// from FillExtrusionWidth, both in coordinate units.
    /// </summary>
    internal readonly record struct WallSample(int Index, long StartUnits, long EndUnits);
}

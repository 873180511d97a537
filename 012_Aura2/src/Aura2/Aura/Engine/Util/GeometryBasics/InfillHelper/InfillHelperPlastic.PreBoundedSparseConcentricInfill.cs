/*
 * Plans and generates concentric infill inside regions that are already bounded by a permitted
 * area. GetPreBoundedConcentricComponentPlan intersects a centerline component with its permitted
 * region, splits the result into groups, plans each group through CreateConcentricPlan and merges
 * the per-group plans into one. GetPreBoundedSparseConcentricInfill works on whole surfaces
 * instead: it repeatedly offsets a unioned outline to place concentric bands, whose spacing is set
 * by the infill density, and converts the clipped bands to segments. The remaining helpers close
 * paths, rotate a closed path's start, scale a spacing and chain segments per layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
        public partial class InfillHelperPlastic
        {
                public AdaptiveConcentricComponentPlan GetPreBoundedConcentricComponentPlan(
                    List<List<ScaledPoint>> centerlineComponent,
                    List<List<ScaledPoint>> permittedGenerationComponent,
                    long extrusionWidthUM,
                    long layerHeightUM,
                    long nozzleDiameterUM)
                {
                        // All three dimensions must be strictly positive and both components
                        // non-empty; otherwise a plan with only the invalid_input outcome is
                        // returned, with no paths and zero counts.
                        if (extrusionWidthUM <= 0L || layerHeightUM <= 0L || nozzleDiameterUM <= 0L || !centerlineComponent.TrueAny() || !permittedGenerationComponent.TrueAny())
                        {
                                AdaptiveConcentricComponentPlan invalidPlan = new();
                                invalidPlan.Outcome = AdaptiveConcentricComponentOutcome.invalid_input;
                                return invalidPlan;
                        }

                        // clipOffsetUM is computed once here and shared by every group, so all
                        // groups use the same layer pitch in CreateConcentricPlan.
                        long clipOffsetUM = ExtentCalculator.Calculate(extrusionWidthUM, layerHeightUM);
                        List<List<List<ScaledPoint>>> sourceSurfaces = new() {
                    centerlineComponent
                };
                        List<List<List<ScaledPoint>>> permittedSurfaces = new() {
                    permittedGenerationComponent
                };
                        // Each intersected surface is split into separate groups and empty groups
                        // are dropped, so each remaining group is planned on its own.
                        List<List<List<ScaledPoint>>> candidateGroups = Holder1972.IntersectArea(sourceSurfaces, permittedSurfaces)
                            .SelectMany(surface => DelegateCache.Instance.SplitScaledGroupsSecond(surface))
                            .Where(group => group.TrueAny())
                            .ToList();
                        // An intersection with no usable group is reported as invalid_input, the
                        // same as bad arguments.
                        if (!candidateGroups.TrueAny())
                        {
                                AdaptiveConcentricComponentPlan emptyPlan = new();
                                emptyPlan.Outcome = AdaptiveConcentricComponentOutcome.invalid_input;
                                return emptyPlan;
                        }

                        List<AdaptiveConcentricComponentPlan> groupPlans = candidateGroups
                            .Select(group => CreateConcentricPlan(group, extrusionWidthUM, layerHeightUM, nozzleDiameterUM, clipOffsetUM))
                            .ToList();
                        // Max is safe here because candidateGroups is non-empty, so groupPlans has
                        // at least one entry.
                        int maxConcentricLayers = groupPlans.Max(plan => plan.ConcentricLayers);
                        long maxOutJumpUM = groupPlans.Max(plan => plan.MaxOutJumpUM);
                        List<List<Segment>> allConcentricPaths = groupPlans.SelectMany(plan => plan.ConcentricPaths).ToList();
                        // Outcome precedence: any child_merge_failed wins, then any invalid_input;
                        // all_empty only when every group is empty; otherwise calculated. For
                        // example, one all_empty group and one calculated group give calculated.
                        AdaptiveConcentricComponentOutcome outcome = groupPlans.Any(plan => plan.Outcome == AdaptiveConcentricComponentOutcome.child_merge_failed)
                            ? AdaptiveConcentricComponentOutcome.child_merge_failed
                            : groupPlans.Any(plan => plan.Outcome == AdaptiveConcentricComponentOutcome.invalid_input) ? AdaptiveConcentricComponentOutcome.invalid_input
                                : groupPlans.All(plan => plan.Outcome == AdaptiveConcentricComponentOutcome.all_empty) ? AdaptiveConcentricComponentOutcome.all_empty
                                    : AdaptiveConcentricComponentOutcome.calculated;
                        AdaptiveConcentricComponentPlan result = new();
                        result.Outcome = outcome;
                        result.ConcentricPaths = allConcentricPaths;
                        result.ConcentricLayers = maxConcentricLayers;
                        result.MaxOutJumpUM = maxOutJumpUM;
                        return result;
                }

                public virtual List<List<Segment>> GetPreBoundedSparseConcentricInfill(
                    IReadOnlyList<List<List<ScaledPoint>>> centerlineSurface,
                    long lineSpacingUM,
                    double infillPercent,
                    int lineCount,
                    long nozzleDiameterUM)
                {
                        // A null or empty surface, a non-positive spacing or a non-positive
                        // percent yields an empty result before any geometry work.
                        if (centerlineSurface == null || centerlineSurface.Count == 0 || lineSpacingUM <= 0L || infillPercent <= 0.0)
                        {
                                return new List<List<Segment>>();
                        }

                        // The fraction is clamped to [0, 1], so a percent above the full value
                        // behaves like full density.
                        double densityRatio = System.Math.Clamp(PercentScaler.ToFraction(infillPercent), 0.0, 1.0);
                        if (densityRatio <= 0.0)
                        {
                                return new List<List<Segment>>();
                        }

                        // The number of lines per band is forced into the range from 1 up to a
                        // configured maximum.
                        int concentricLineCount = System.Math.Clamp(lineCount, 1, ConstantProvider.GetConstant(2));
                        PathsD centerlineUnion = new();
                        foreach (List<List<ScaledPoint>> component in centerlineSurface)
                        {
                                // Null or empty components are skipped, and if every component is
                                // skipped the union stays empty and the method returns early
                                // below.
                                if (component == null || component.Count == 0)
                                {
                                        continue;
                                }

                                HoleAppender.Append(centerlineUnion, PathCopier2.Copy(PathsConverter.Convert(component)));
                        }

                        if (centerlineUnion.Count == 0)
                        {
                                return new List<List<Segment>>();
                        }

                        // lineArea is the width of one band of concentricLineCount lines.
                        // baseConcentricDepth insets the first band so that its lines are centered
                        // on the outline. For example, with f = 0.4 and 3 lines, lineArea = 1.2
                        // and baseDepth = 0.4; at density 0.5, targetVerticalAxis = 1.2 / 0.5 =
                        // 2.4.
                        double f = UnitConverter.ToUnits(lineSpacingUM);
                        double lineArea = f * concentricLineCount;
                        double baseConcentricDepth = 0.5 * (concentricLineCount - 1) * f;
                        double targetVerticalAxis = lineArea / densityRatio;
                        // With a single line the depth is 0, so the union is copied unchanged
                        // instead of being offset.
                        PathsD outermost = baseConcentricDepth > 0.0
                            ? PathInflater.Inflate(
                                centerlineUnion,
                                -baseConcentricDepth,
                                InfillJoinType.Miter,
                                DefaultJoinSettings.Create(),
                                ConstantProvider.GetConstant(18),
                                ConstantProvider.NumericConstants(3))
                            : new PathsD(centerlineUnion);
                        PathsD finalConcentricPlane = new();
                        // Each pass keeps the current ring set, then offsets inward by
                        // targetVerticalAxis plus half a band and outward again by half a band.
                        // The net step is targetVerticalAxis (2.4 in the example, twice the 1.2
                        // band, which matches 50 % coverage). The loop stops only when an offset
                        // leaves no paths.
                        while (outermost.Count > 0)
                        {
                                finalConcentricPlane.AddRange(outermost);
                                double nextDepth = targetVerticalAxis + lineArea * 0.5;
                                PathsD nextOutermost = PathInflater.Inflate(outermost, -nextDepth, InfillJoinType.Miter, DefaultJoinSettings.Create(), ConstantProvider.GetConstant(18), ConstantProvider.NumericConstants(3));
                                outermost = nextOutermost.Count > 0
                                    ? PathInflater.Inflate(nextOutermost, lineArea * 0.5, InfillJoinType.Miter, DefaultJoinSettings.Create(), ConstantProvider.GetConstant(18), ConstantProvider.NumericConstants(3))
                                    : new PathsD();
                        }

                        // The band paths built around every kept ring are clipped against the
                        // original union with the even-odd rule, so no band extends outside the
                        // centerline outline.
                        PathsD sparseRegion = ClipExecutor.Execute(
                            InfillPathBuilder.Build(finalConcentricPlane, lineSpacingUM, concentricLineCount),
                            centerlineUnion,
                            DefaultJoinSettings.Create(),
                            InfillFillRule.EvenOdd,
                            ConstantProvider.GetConstant(18),
                            InfillOpenPathMode.None);
                        return ConvertPathsDToSegments(sparseRegion, AnchorNozzleDiameterToUM(nozzleDiameterUM));
                }

                private static void CollectClosedPaths(PathsD closedPaths, PathsD sourcePaths)
                {
                        // Paths with fewer points than the configured minimum are dropped. The
                        // rest are copied, so sourcePaths is not modified, and closed by repeating
                        // the first point when it differs from the last.
                        foreach (PathD currentPath in sourcePaths)
                        {
                                if (currentPath.Count < ConstantProvider.GetConstant(8))
                                {
                                        continue;
                                }

                                PathD closedPath = new PathD(currentPath);
                                if (closedPath[0] != closedPath[closedPath.Count - 1])
                                {
                                        closedPath.Add(closedPath[0]);
                                }

                                closedPaths.Add(closedPath);
                        }
                }

                private static PathD RotatePathToNearestVertex(PathD path, ScaledPoint anchor)
                {
                        // The path is expected to be closed, with its last point equal to its
                        // first, so only the first Count - 1 points are treated as distinct
                        // vertices.
                        int vertexCount = path.Count - 1;
                        int closestIndex = 0;
                        double closestDistanceSquared = double.MaxValue;

                        for (int n = 0; n < vertexCount; n++)
                        {
                                var p = path[n];
                                var dx = p.x - anchor.X;
                                var dy = p.y - anchor.Y;
                                var distanceSquared = dx * dx + dy * dy;
                                // The strict comparison keeps the earliest vertex on ties. An
                                // empty path gives a negative vertexCount, skips both loops and is
                                // returned as is.
                                if (distanceSquared < closestDistanceSquared)
                                {
                                        closestDistanceSquared = distanceSquared;
                                        closestIndex = n;
                                }
                        }

                        // When the nearest vertex is already first, the same instance is returned
                        // rather than a copy.
                        if (closestIndex == 0)
                        {
                                return path;
                        }

                        var rotated = new PathD();
                        // The vertices are re-emitted starting at closestIndex and wrapping with
                        // modulo. For example, A,B,C,D,A with C nearest becomes C,D,A,B,C, and the
                        // path is closed again below.
                        for (int r = 0; r < vertexCount; r++)
                        {
                                rotated.Add(path[(closestIndex + r) % vertexCount]);
                        }

                        rotated.Add(rotated[0]);
                        return rotated;
                }

                private static long ScaleToPositiveLength(long spacingUM)
                {
                        // Non-positive spacing maps to 0. Otherwise the scaled value is rounded
                        // away from zero and floored at 1, so any positive input gives a positive
                        // length.
                        return spacingUM <= 0L ? 0L : System.Math.Max(1L, (long)System.Math.Round(spacingUM * ConstantProvider.NumericConstants(39), MidpointRounding.AwayFromZero));
                }

                private List<List<List<Segment>>> BuildSegmentLayers(List<List<List<ScaledPoint>>> realignedPaths, long extrusionWidthUM, long layerHeightUM, long nozzleRadiusUM, long lineSpacingUM)
                {
                        if (!realignedPaths.TrueAny())
                        {
                                return new List<List<List<Segment>>>();
                        }

                        List<List<Segment>> aggregated = new();
                        // Each realigned path is split into groups lazily; every non-empty group
                        // is converted to filled segments using the given widths and spacing.
                        var groups = realignedPaths.SelectMany(path => DelegateCache.Instance.SplitScaledGroupsThird(path));

                        foreach (var group in groups)
                        {
                                if (!group.TrueAny())
                                {
                                        continue;
                                }

                                var segments = PlanSegmentExtractor.Extract(InfillOperatePlastic.ConvertPath2SegmentListFilled(group, extrusionWidthUM, layerHeightUM, nozzleRadiusUM, lineSpacingUM));
                                if (!segments.TrueAny())
                                {
                                        continue;
                                }

                                aggregated.AddRange(segments);
                                // The aggregate is re-chained after each group is added, so
                                // segments from later groups can join chains formed by earlier
                                // ones.
                                aggregated = SegmentChainer.Chain(aggregated);
                        }

                        if (!aggregated.TrueAny())
                        {
                                return new List<List<List<Segment>>>();
                        }

                        // All chains are returned as a single layer, or as no layers when nothing
                        // was produced.
                        return new List<List<List<Segment>>> { aggregated };
                }

                private static AdaptiveConcentricComponentPlan CreateConcentricPlan(
                    List<List<ScaledPoint>> candidateGroup,
                    long extrusionWidthUM,
                    long layerHeightUM,
                    long nozzleDiameterUM,
                    long clipOffsetUM)
                {
                        var componentBounds = candidateGroup.CalculateSurfaceBoundsUM();
                        // The larger of the bounding-box width and height decides how many
                        // concentric layers the group may need.
                        long maxComponentSpanUM = Math.Max(componentBounds.MaxX - componentBounds.MinX, componentBounds.MaxY - componentBounds.MinY);
                        // The reconstruction tolerance is a fixed fraction of clipOffsetUM. Both
                        // this division and the layer count divide by clipOffsetUM, so it must be
                        // non-zero.
                        var normalizedComponent = PolygonInsetter.TryReconstructToClosedPolyline(candidateGroup, clipOffsetUM / ConstantProvider.GetConstant(5));
                        // Integer division plus one, at least 1. For example, span 10000 and
                        // offset 450 give 22 + 1 = 23 layers; the checked cast throws
                        // OverflowException if the count exceeds int.
                        int concentricLayers = Math.Max(1, checked((int)(maxComponentSpanUM / clipOffsetUM + 1)));
                        // If reconstruction yields nothing, the group is marked invalid_input,
                        // which the caller's outcome precedence will surface.
                        if (!normalizedComponent.TrueAny())
                        {
                                AdaptiveConcentricComponentPlan normalizedEmptyPlan = new();
                                normalizedEmptyPlan.Outcome = AdaptiveConcentricComponentOutcome.invalid_input;
                                return normalizedEmptyPlan;
                        }

                        return FiberReplacementPlanner.Initialized(normalizedComponent, extrusionWidthUM, layerHeightUM, nozzleDiameterUM, concentricLayers, false);
                }
        }
}

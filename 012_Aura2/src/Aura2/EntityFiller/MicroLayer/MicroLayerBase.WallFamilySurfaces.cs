/*
 * Turns a layer's island surface into classic wall families and the surfaces that go with them. It
 * runs the wall splitter, then gives each family an infill-eligible area and registers it as solid
 * infill. When gap fill applies, it fills the reserved borders and hangs the variable-width
 * branches on the walls. It then processes each family's reserved region and builds the infill
 * pairs. Helpers convert a model wall plan into a plan of integer-scaled segments, and one method
 * spreads solid skin surfaces across shell-layer heights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;

namespace Aura2.EntityFiller.MicroLayer
{
    public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, Aura2.LayersStruct.IExtrusionPathProvider
    {
        /// <summary>
        /// Both return paths end in BuildInfillPairsFromPlan. The early path passes no eligible
        /// areas and an empty gap fill; the full path passes one eligible area per planned family.
        /// </summary>
        private WallPlanSnapshot BuildWallFamilySurfaces(SurfaceGeometryD islands, IReadOnlyList<ModelClassicWallFamilyRequest> classicWallFamilyRequests, SessionSet s, bool config, CancellationToken ct, bool isSlowLayer = false)
        {
            ct.ThrowIfCancellationRequested();
            // The options are kept in a local because the same instance is used again when
            // variable-width branches are attached to the planned walls.
            ModelClassicWallOptions classicWallOptions = CreateClassicWallOptions(this, s, isSlowLayer);
            ModelClassicWallPlan classicWallPlan = ClassicWallSplitter.Split(islands, classicWallFamilyRequests, config, GetOptimizeBorderPath(s), GetPreferInfill(s), classicWallOptions, ct);
            // An empty gap-fill result is the default, so the early return and a skipped gap-fill
            // step still hand a valid, empty result onward.
            ModelClassicGapFillResult gapFill = new ModelClassicGapFillResult(new SurfaceGeometryD(), new List<ModelPath>(), new List<ModelPlannedTraversal>());
            ModelClassicWallFamilyRequest[] gapRequests = classicWallFamilyRequests.Where((ModelClassicWallFamilyRequest request) => request.EnableGapFill).ToArray();
            // Skips all per-family work when no request enables gap fill or when the splitter
            // produced no families.
            if (gapRequests.Length == 0 || classicWallPlan.Count == 0)
            {
                return BuildInfillPairsFromPlan(classicWallPlan, gapFill, Array.Empty<SurfaceGeometryD>(), s, config);
            }

            // Indexed by family, in the same order as the plan; the second loop reads entry
            // familyIndex to learn whether that family had any eligible area.
            List<SurfaceGeometryD> classicWallInfillEligibleAreas = new List<SurfaceGeometryD>();
            for (int familyIndex = 0; familyIndex < classicWallPlan.Count; familyIndex++)
            {
                ct.ThrowIfCancellationRequested();
                ModelClassicWallFamilyPlan wallFamily = classicWallPlan[familyIndex];
                // Forward and reverse wall paths are joined so the eligible area covers both
                // directions.
                IEnumerable<List<List<ModelPathSegmentD>>> classicWallPaths = wallFamily.ClassicWallPaths.Concat(wallFamily.ReverseClassicWallPaths);
                // The wall width comes from the family request at the same index as the family,
                // so the requests are taken to line up one-to-one with the planned families.
                SurfaceGeometryD infillEligibleArea = SlicingEngine.BuildInfillEligibleAreaFromClassicPaths(classicWallPaths.SelectMany((List<List<ModelPathSegmentD>> path) => path), ClassicWallFamilyMath.GetWallWidthMicrons(classicWallFamilyRequests[familyIndex]), true);
                classicWallInfillEligibleAreas.Add(infillEligibleArea);
                // When config is true, the first family gets false and every later one gets true;
                // when config is false, all get true. Example with config true and three families:
                // false, true, true.
                AddSolidInfill(this, infillEligibleArea, config == false || familyIndex > 0);
            }

            // Gap fill runs only if the plan has non-empty reserved borders and the
            // optimize-border-path setting is on; otherwise gapFill stays the empty default.
            if (BotUtilities.IsEmpty(GetReservedBorders(classicWallPlan)) == false && GetOptimizeBorderPath(s))
            {
                ct.ThrowIfCancellationRequested();
                // Widths for the gap options come from the last request that enables gap fill.
                ModelClassicWallFamilyRequest outerClassicWallRequest = gapRequests[gapRequests.Length - 1];
                ModelClassicGapOptions gapOptions = new ModelClassicGapOptions
                {
                    BoundingBoxSizeMinimum = GetClassicInfillMinExtrusionSkin(s, this) / ConstantProvider.NumericConstants(9),
                    PreferredMinimumClassicArea = OffsetHelper.GetClassicInfillArea(this, s) / ConstantProvider.NumericConstants(9),
                };
                // Math.Max keeps the base band width from falling below that floor constant,
                // whatever the request's wall width.
                double baseWallWidth = Math.Max(ConstantProvider.NumericConstants(1), ConstantProvider.NumericConstants(29) * ClassicWallFamilyMath.GetWallWidthMicrons(outerClassicWallRequest) * ConstantProvider.NumericConstants(55));
                gapOptions.PreferredLiteralStepBandWidth = baseWallWidth;
                // The maximum band width is never smaller than the preferred width set just above.
                gapOptions.MaximumLiteralStepBandWidth = Math.Max(baseWallWidth, ConstantProvider.NumericConstants(3) * ClassicWallFamilyMath.GetWallSpacingMicrons(outerClassicWallRequest));
                gapOptions.MergeRegionStitchDistance = ConstantProvider.NumericConstants(47);
                gapOptions.MinimumLiteralStepWidth = ConstantProvider.NumericConstants(7);
                // The extra bridge width never falls below the thin-section removal threshold from
                // settings.
                gapOptions.MinimumExtraBridgeWidth = Math.Max(ConstantProvider.NumericConstants(7), Fill3DSurface.GetThinSectionRemovalThreshold(s));
                gapOptions.GeneratorDebugMinimumBoundingBoxSize = ConstantProvider.NumericConstants(7);
                gapFill = ClassicGapFillGenerator.Fill(GetReservedBorders(classicWallPlan), gapOptions, GetPreferInfill(s), false, true, true);
                ct.ThrowIfCancellationRequested();
                // Branches are first attached to the planned walls using the options from the
                // split, then registered on this layer; both steps use the same branch list.
                AttachVariableWidthBranchesToPlannedWall(classicWallPlan, gapFill.VariableWidthBranches, classicWallOptions);
                RegisterVariableWidthBranches(this, gapFill.VariableWidthBranches);
            }

            // infillSurface starts as the islands. After each family it becomes that family's
            // reserved region, so family 0 is processed against the islands and family i against
            // the region of family i-1.
            SurfaceGeometryD infillSurface = islands;
            for (int familyIndex = 0; familyIndex < classicWallPlan.Count; familyIndex++)
            {
                ct.ThrowIfCancellationRequested();
                ModelClassicWallFamilyPlan wallFamily = classicWallPlan[familyIndex];
                SurfaceGeometryD wallRegion = wallFamily.GetReservedRegion();
                // The last argument tells the processor whether this family's eligible area from
                // the first loop was non-empty.
                RulesetPathProcessor.ProcessInfillWallPath(this, infillSurface, wallRegion, config == false || familyIndex > 0, BotUtilities.IsEmpty(classicWallInfillEligibleAreas[familyIndex]) == false);
                infillSurface = wallFamily.GetReservedRegion();
                // Slow layers keep whatever processing modifier they already have; only normal
                // layers get the infill modifier.
                if (!isSlowLayer)
                {
                    AssignLayerProcessingModifier(wallFamily, s.GetLayerProcessingModifierForInfill());
                }
            }

            ct.ThrowIfCancellationRequested();
            return BuildInfillPairsFromPlan(classicWallPlan, gapFill, classicWallInfillEligibleAreas, s, config);
        }

        /// <summary>
        /// Copies the debug interface, the reserved region as integer loops, and both path
        /// directions into a new plan. A null plan throws at once.
        /// </summary>
        private static ClassicWallFamilyPlan ToClassicWallFamilyPlan(ModelClassicWallFamilyPlan plan)
        {
            ArgumentNullException.ThrowIfNull(plan);

            var classicWallPlan = new ClassicWallFamilyPlan();
            classicWallPlan.SetOpaqueDebugInterface(plan.GetOpaqueDebugInterface());
            classicWallPlan.SetVariableWidthLoops(plan.GetReservedRegion().ToIntLoops());
            classicWallPlan.ClassicWallPaths.AddRange(ConvertSegmentGroups(plan.ClassicWallPaths));
            classicWallPlan.ReverseClassicWallPaths.AddRange(ConvertSegmentGroups(plan.ReverseClassicWallPaths));
            return classicWallPlan;
        }

        private static List<List<List<Segment>>> ConvertSegmentGroups(IEnumerable<IEnumerable<List<ModelPathSegmentD>>> paths)
        {
            return paths.Select(ConvertSegmentLists).ToList();
        }

        private static List<List<Segment>> ConvertSegmentLists(IEnumerable<List<ModelPathSegmentD>> path)
        {
            var segmentList = path.Select(ConvertPathSegments);
            // Keeps only segment lists with at least two segments. Lists that shrank because
            // zero-length segments were dropped are removed here too.
            return segmentList.Where(pathList => pathList.Count >= 2).ToList();
        }

        private static List<Segment> ConvertPathSegments(IEnumerable<ModelPathSegmentD> path)
        {
            var segments = new List<Segment>();
            foreach (ModelPathSegmentD pathPoint in path)
            {
                ScaledPoint start = ToScaledPoint(pathPoint.Start);
                ScaledPoint end = ToScaledPoint(pathPoint.End);

                // Zero-length segments are dropped. After rounding, points less than half a scaled
                // unit apart can collapse to the same point and vanish.
                if (start != end)
                {
                    Segment seg = CreateSegment(start, end);
                    seg.ExtrusionWidthCorrection = pathPoint.SegmentExtrusionCorrectionMultiplier;
                    seg.SetFlags(pathPoint.Flags);
                    seg.SetVolumetricFlow(pathPoint.VolumetricFlow);
                    // The feature type is carried over by a numeric cast, so the model's values
                    // must line up with FeatureType.
                    seg.SetFeatureType((FeatureType)pathPoint.FeatureType);
                    seg.SetExtrusionCorrection(pathPoint.ExtrusionCorrection);
                    seg.SetGradualOverhangFactor(pathPoint.GradualOverhangFactor);
                    seg.SetRemovedSharpness(pathPoint.RemovedSharpness);
                    seg.SetSpeedFactor(pathPoint.SpeedFactor);
                    seg.SetCoolingFactor(pathPoint.CoolingFactor);
                    // Line widths are copied only when present, so absent values leave the
                    // segment's own defaults in place.
                    var lineWidth = pathPoint.LineWidthNanons;
                    if (lineWidth.HasValue)
                    {
                        seg.LineWidthNanons = lineWidth.Value;
                    }

                    var maxLineWidth = pathPoint.MaxLineWidthNanons;
                    if (maxLineWidth.HasValue)
                    {
                        seg.MaxLineWidthNanons = maxLineWidth.Value;
                    }

                    segments.Add(seg);
                }
            }

            return segments;
        }

        private static ScaledPoint ToScaledPoint(ModelPathPointD point)
        {
            // Coordinates are scaled and rounded away from zero, so 2.5 becomes 3 and -2.5 becomes
            // -3. The checked context makes an out-of-range double-to-long conversion throw
            // instead of wrapping.
            return checked(new ScaledPoint(
                (long)Math.Round(point.X * ConstantProvider.NumericConstants(9), MidpointRounding.AwayFromZero),
                (long)Math.Round(point.Y * ConstantProvider.NumericConstants(9), MidpointRounding.AwayFromZero),
                (long)Math.Round(point.Z * ConstantProvider.NumericConstants(9), MidpointRounding.AwayFromZero)));
        }

        /// <summary>
        /// Splits the actual fill surface into skin regions keyed by shell-layer height, then adds
        /// one solid skin surface per key, each with a copy of wallConfig.
        /// </summary>
        private void ApplySolidSkinLayers(SessionSet settings, SolidSkinConfig wallConfig)
        {
            SurfaceGeometryD remainingInfillFace = GetFillSurface(this, FillSurfaceRole.Actual);
            Dictionary<double, SurfaceGeometryD> cumulativeSkinSurface;
            {
                cumulativeSkinSurface = new Dictionary<double, SurfaceGeometryD>();

                // Sort the surfaces from highest to lowest for accumulation
                var inGroups = GetBetweenLayerAffectors(this).Where(u => u.Sides == SurfaceSidesAffected.In).GroupBy(g => g.Height).OrderByDescending(o => o.Key);
                foreach (var groupIn in inGroups)
                {
                    // All paths in one height group are merged into a single surface.
                    var inSurface = groupIn.Select(g => g.Paths).Aggregate(SurfaceGeometryD.OR);

                    SurfaceGeometryD resultSurface = SurfaceGeometryD.AND(remainingInfillFace, inSurface);

                    // When the wall config's shell layers exceed the threshold constant, that
                    // value is the key; otherwise the group's height is.
                    AddOrAppendSkin(wallConfig.GetShellLayers() > ConstantProvider.NumericConstants(7) ? wallConfig.GetShellLayers() : groupIn.Key, resultSurface, cumulativeSkinSurface);

                    // The claimed area is removed from the remainder, so lower groups can only
                    // take area the higher groups left.
                    remainingInfillFace = SurfaceGeometryD.AND_NOT(remainingInfillFace, inSurface);
                }
            }

            // Whatever no In group claimed is added under the wall config's shell-layer key, which
            // can match a key already filled above.
            AddOrAppendSkin(wallConfig.GetShellLayers(), remainingInfillFace, cumulativeSkinSurface);
            foreach ((double height, SurfaceGeometryD skinSurface) in cumulativeSkinSurface)
            {
                // Each skin gets a fresh config that copies every wallConfig setting except shell
                // layers, which is set to the dictionary key.
                var layerConfig = new SolidSkinConfig();
                layerConfig.SetInfillType(wallConfig.GetInfillType());
                layerConfig.SetLineWidth(wallConfig.GetLineWidth());
                layerConfig.SetDensity(wallConfig.GetDensity());
                layerConfig.SetExtrusionConfig(wallConfig.GetExtrusionConfig());
                layerConfig.SetInfillSpacing(wallConfig.GetInfillSpacing());
                layerConfig.SetShellLayers(height);
                layerConfig.SetThickness(wallConfig.GetThickness());
                layerConfig.SetOffset(wallConfig.GetOffset());
                // The surface is passed both as integer loops and in its double form.
                AddSolidSkinSurface(this, skinSurface.ToIntLoops(), layerConfig, settings, skinSurface);
            }
        }
    }
}

/*
 * Splits one layer's polygons into support regions and prepares per-layer support records, using
 * Clipper2 polygon unions, intersections, differences and offsets. ComputeSupportAreas is the core
 * step. It expands each group of overhang or region outlines through ExpandSupportPaths, then
 * carves the layer polygons into main, left, right and removed sets one after another.
 * ExpandSupportPaths unions a group's contours and inflates them, either by a Z-expanded offset
 * built from the nozzle diameter or by a fixed miter offset. BuildSupportLayers copies and
 * renumbers layer records in layer order. MergeNearbyMicroLayers folds contours of close
 * micro-layers into an earlier one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Aura.Engine.Util;
using Aura2.EntityFiller;
using Aura2.Geometry;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;
using Clipper2Lib;
using Aura2.Aura.Models.Enums;

namespace Aura2.EntityFiller {
    public static partial class SupportHelper {

        /// <summary>
        /// The three Z-expand values apply only to the NORMAL_OVERHANG_Z_EXPANDED branch of
        /// ExpandSupportPaths. The scale multiplies both the configured expand distance and the
        /// tangential step.
        /// </summary>
        private static readonly double ZExpandScale = ConstantProvider.NumericConstants(9);
        private static readonly double ZExpandTangentialCoefficient = ConstantProvider.NumericConstants(59);
        private static readonly int ZExpandVerticalFactor = ConstantProvider.GetConstant(9);
        /// <summary>
        /// These three values go unchanged to Clipper.InflatePaths for every style other than
        /// Z-expanded.
        /// </summary>
        private static readonly double FlatExpandDelta = ConstantProvider.NumericConstants(18);
        private static readonly double FlatExpandMiterLimit = ConstantProvider.NumericConstants(17);
        private static readonly double FlatExpandArcTolerance = ConstantProvider.NumericConstants(7);

        /// <summary>
        /// Each set is taken from what the previous step left, so the sets do not overlap, and the
        /// order decides who claims a shared area. First, normal overhangs intersected with pl
        /// become left. Small overhangs inside the remainder become right. The union of expanded
        /// inside and outside regions inside what is still left becomes removed. Whatever survives
        /// is main.
        /// </summary>
        private static PathSet ComputeSupportAreas(
    List<List<List<ScaledPoint>>> pl, IEnumerable<PathLayout> overhang2Ds, IEnumerable<PathLayout> overhang2DSmalls, IEnumerable<PathLayout> regionsInside,
    IEnumerable<PathLayout> regionsOutside,
    Func<PathLayout, List<List<List<ScaledPoint>>>> prefilterTransform,
    ProfilePP profilePP, NormalSupportStyle style, CancellationToken token) {
            // An empty layer returns an empty PathSet before any overhang or region is expanded.
            Paths64 pathsPl = pl.GetPaths64();
            if (pathsPl.Count == 0)
                return new PathSet();

            Paths64 pathsOverhangNormal = ExpandSupportPaths(overhang2Ds, prefilterTransform, profilePP, style, false, token);
            // Clipper calls are skipped when an operand is empty. With no normal overhang, the
            // whole layer goes on to the later steps unchanged.
            Paths64 pathsPlFilteredNormal = pathsOverhangNormal.Count == 0
                ? []
                    : Clipper.Intersect(pathsOverhangNormal, pathsPl, FillRule.NonZero);
            Paths64 pathsInsideRemoved = pathsPlFilteredNormal.Count == 0
                ? pathsPl
                : Clipper.Difference(pathsPl, pathsPlFilteredNormal, FillRule.NonZero);
            Paths64 pathsOverhangSmall = ExpandSupportPaths(overhang2DSmalls, prefilterTransform, profilePP, style, true, token);
            Paths64 pathsOverhangSmallInside = pathsOverhangSmall.Count == 0
                ? []
                : Clipper.Intersect(pathsOverhangSmall, pathsInsideRemoved, FillRule.NonZero);
            if (pathsOverhangSmallInside.Count > 0)
                pathsInsideRemoved = Clipper.Difference(pathsInsideRemoved, pathsOverhangSmallInside, FillRule.NonZero);

            // Inside regions use the normal expand distance and outside regions the small one.
            // That difference only matters for the Z-expanded style, because the flat offset
            // ignores expandSmall.
            Paths64 regionsMask = Clipper.Union(
                ExpandSupportPaths(regionsInside, prefilterTransform, profilePP, style, false, token),
                ExpandSupportPaths(regionsOutside, prefilterTransform, profilePP, style, true, token),
                FillRule.NonZero);
            Paths64 clippedRemovals = regionsMask.Count == 0
          ? []
          : Clipper.Intersect(regionsMask, pathsInsideRemoved, FillRule.NonZero);
            pathsInsideRemoved = Clipper.Difference(pathsInsideRemoved, clippedRemovals, FillRule.NonZero);

            // Main gets the leftover area, left the normal-overhang part, right the small-overhang
            // part, and removed the region part.
            PathSet result = new();
            result.SetMain(pathsInsideRemoved);
            result.SetLeft(pathsPlFilteredNormal);
            result.SetRight(pathsOverhangSmallInside);
            result.SetRemoved(clippedRemovals);
            return result;
        }

        /// <summary>
        /// When either input is empty, the first argument comes back as the same object with no
        /// Clipper call.
        /// </summary>
        private static Paths64 SubtractNonEmpty(Paths64 expandedOverhang, Paths64 clippedPlatform) {
            if (expandedOverhang.Count == 0 || clippedPlatform.Count == 0)
                return expandedOverhang;

            return Clipper.Difference(expandedOverhang, clippedPlatform, FillRule.NonZero);
        }

        /// <summary>
        /// Each tuple's Item2 is enumerated as PathLayout items; nulls are dropped. OrderBy is
        /// stable, so entries with equal AffectedLayer keep their input order.
        /// </summary>
        private static List<PathLayout> FlattenSortedAreas(IEnumerable<(SupportLayerData, SupportMicroLayerAreas)> microAreaTuples) {
            return microAreaTuples.SelectMany(l => l.Item2)
                .Where(m => m != null)
                .OrderBy(l => l.AffectedLayer)
                .ToList()!;
        }

        /// <summary>
        /// Uses raw Contours and the flat style, so profilePP is never read and null is acceptable.
        /// The operation cannot be cancelled.
        /// </summary>
        private static Paths64 BuildPathsFromLayers(IEnumerable<PathLayout> overhangs) {
            return ExpandSupportPaths(overhangs, r => r.Contours, null, NormalSupportStyle.NORMAL_OVERHANG_2D_EXPANDED, false, CancellationToken.None);
        }

        /// <summary>
        /// Null overhangs count as empty. Each layout goes through prefilterTransform, and layouts
        /// with no contours are skipped. The rest are unioned one at a time into maskUnion, with a
        /// cancellation check before each. An empty union is returned without inflation.
        /// </summary>
        private static Paths64 ExpandSupportPaths(IEnumerable<PathLayout> overhangs, Func<PathLayout, List<List<List<ScaledPoint>>>> prefilterTransform, ProfilePP? profilePP, NormalSupportStyle style, bool expandSmall, CancellationToken token) {
            // Build and union masks as Paths64
            Paths64 maskUnion = [];
            foreach (PathLayout overhang in overhangs ?? Array.Empty<PathLayout>()) {
                token.ThrowIfCancellationRequested();
                List<List<List<ScaledPoint>>> contours = prefilterTransform(overhang);
                if (!contours.TrueAny())
                    continue;
                maskUnion = Clipper.Union(maskUnion, contours.GetPaths64(), FillRule.NonZero);
            }

            if (maskUnion.Count == 0)
                return maskUnion;

            // Worked steps: nozzleStep 400 and expandStep 100 give horizontalStep 500.
            // verticalStep is 500 times ZExpandVerticalFactor, and the offset delta is
            // tangentialStep plus verticalStep. A negative expand distance clamps to 0. Rounding
            // is banker's rounding, and checked arithmetic throws OverflowException instead of
            // wrapping.
            if (style == NormalSupportStyle.NORMAL_OVERHANG_Z_EXPANDED) {
                // profilePP is required only in this branch, which is why BuildPathsFromLayers can
                // pass null.
                ArgumentNullException.ThrowIfNull(profilePP);
                long nozzleStep = profilePP.PrintingNozzle.GetDiameterInScaledUnits(profilePP.PrintExtruders);
                long expandStep = Math.Max(0L, (long)Math.Round(profilePP.GetZExpandDistance(expandSmall) * ZExpandScale, MidpointRounding.ToEven));
                long horizontalStep = checked(nozzleStep + expandStep);
                long tangentialStep = checked((long)Math.Round(nozzleStep * ZExpandTangentialCoefficient * ZExpandScale, MidpointRounding.ToEven));
                long verticalStep = checked(horizontalStep * ZExpandVerticalFactor);
                return maskUnion.InflateZExpanded(checked(tangentialStep + verticalStep), tangentialStep, tangentialStep, token);
            }

            // The flat offset ignores profilePP and expandSmall, and no cancellation check happens
            // after the union.
            return Clipper.InflatePaths(maskUnion, FlatExpandDelta, JoinType.Miter, EndType.Polygon, FlatExpandMiterLimit, FlatExpandArcTolerance);
        }

        /// <summary>
        /// Same incremental union as in ExpandSupportPaths, but with no transform, inflation or
        /// cancellation. Null layouts and null or empty contours are skipped.
        /// </summary>
        private static Paths64 UnionLayerPaths(IEnumerable<PathLayout> microAreaTuples) {
            Paths64 maskUnion = [];
            foreach (PathLayout overhang in microAreaTuples ?? Array.Empty<PathLayout>()) {
                if (overhang?.Contours is null || !overhang.Contours.TrueAny())
                    continue;
                maskUnion = Clipper.Union(maskUnion, overhang.Contours.GetPaths64(), FillRule.NonZero);
            }
            return maskUnion;
        }

        /// <summary>
        /// Removes the mask area from the layer contours. If either side is empty, the input list
        /// object is returned as is. Otherwise a new nested list is rebuilt from the Clipper result
        /// by GetBranches.
        /// </summary>
        private static List<List<List<ScaledPoint>>> SubtractFromLayers(List<List<List<ScaledPoint>>> layerContours, Paths64 maskUnion) {
            Paths64 layerPaths = layerContours.GetPaths64();
            if (layerPaths.Count == 0 || maskUnion.Count == 0)
                return layerContours ?? [];

            Paths64 filteredPaths = Clipper.Difference(layerPaths, maskUnion, FillRule.NonZero);

            return filteredPaths.GetBranches();
        }

        /// <summary>
        /// The filler region is the union of roof, middle laminate and the canonical layer's save
        /// contours. Both Add calls receive the same list object.
        /// </summary>
        private static void ApplyMicroLayerAreas(SupportLayerData canonicalLayer, SupportMicroLayerAreas area) {
            Paths64 aggregatedMaskPaths = Clipper.Union(area.Roof.Contours.GetPaths64(), area.MiddleLaminate.Contours.GetPaths64(), FillRule.NonZero);

            // Retrieve save contours
            Paths64 fillerSaveContoursPaths = canonicalLayer.SaveContours.GetPaths64();

            // Combine with mask contours to get filler regions
            List<List<List<ScaledPoint>>> fillerRegionContours = Clipper.Union(aggregatedMaskPaths, fillerSaveContoursPaths, FillRule.NonZero).GetBranches();

            area.AddMainSaveContours(fillerRegionContours);
            area.AddLeftSaveContours(fillerRegionContours);
        }

        /// <summary>
        /// Negative AffectedLayer records are dropped and the rest sorted. Each record is copied
        /// into a new SupportLayerData carrying its sorted position i and its step from the
        /// previous layer. Optional collections that are null or empty become fresh empty lists;
        /// SupportParts stays null when null.
        /// </summary>
        internal static List<SupportLayerData> BuildSupportLayers(IEnumerable<SupportLayerData> layers) {
            ArgumentNullException.ThrowIfNull(layers);
            List<SupportLayerData> convertedLayers = [.. layers.Where(l => l.AffectedLayer >= 0).OrderBy(l => l.AffectedLayer)];

            int previousAffectedLayer = 0;

            List<SupportLayerData> algResult = new(convertedLayers.Count);
            for (int i = 0; i < convertedLayers.Count; i++) {
                SupportLayerData supportLayer = convertedLayers[i];

                // The records are sorted by AffectedLayer and previousAffectedLayer starts at 0. After
                // the first record a zero or negative difference therefore means a duplicate layer,
                // which throws; a first layer at index 0 gets 0. For example, layers 3, 5, 9 give
                // relative values 3, 2, 4.
                int relativeAffectedLayer = checked(supportLayer.AffectedLayer - previousAffectedLayer);
                if (i > 0 && relativeAffectedLayer <= 0)
                    throw new InvalidOperationException($"Found gap in support layer to layer association: {supportLayer.AffectedLayer} to {previousAffectedLayer}");

                int affectedLayer = supportLayer.AffectedLayer;
                LayerEntity layerEntity = supportLayer.LayerEntity;
                // ToList copies only the outer list, so the inner contour lists are still shared
                // with the input record.
                List<List<List<ScaledPoint>>> saveContours = supportLayer.SaveContours.ToList();
                List<List<List<ScaledPoint>>> smallRedContours = supportLayer.SmallRedContours.ToList();
                List<List<List<ScaledPoint>>> redContours = supportLayer.RedContours.ToList();
                List<List<List<ScaledPoint>>> yellowContours = supportLayer.YellowContours.ToList();
                List<SupportPartData>? supportParts = supportLayer.SupportParts?.ToList();

                var filtered = supportLayer.OverhangZ?.ToList();
                SupportLayerData converted = new(i, affectedLayer, layerEntity, saveContours, smallRedContours, redContours, yellowContours, supportParts, i, false, affectedLayer) {
                    RelativeAffectedLayer = relativeAffectedLayer,
                    LowestPoint = supportLayer.LowestPoint,
                    OverhangZ = filtered ?? [],
                    OverhangTup = supportLayer.OverhangTup?.ToList() is { Count: > 0 } wrapped ? wrapped : [],
                    Overhang2D = supportLayer.Overhang2D?.ToList() is { Count: > 0 } wrapped1 ? wrapped1 : [],
                    Overhang2DSmall = supportLayer.Overhang2DSmall?.ToList() is { Count: > 0 } wrapped2 ? wrapped2 : [],
                    RegionsInside = supportLayer.RegionsInside?.ToList() is { Count: > 0 } wrapped3 ? wrapped3 : [],
                    RegionsOutside = supportLayer.RegionsOutside?.ToList() is { Count: > 0 } wrapped4 ? wrapped4 : [],
                    MaskContours = supportLayer.MaskContours?.ToList() is { Count: > 0 } wrapped5 ? wrapped5 : [],
                    ModelContours = supportLayer.ModelContours?.ToList() is {Count: > 0 } wrapped6 ? wrapped6 : [],
                    SliceZProcessedContours = supportLayer.SliceZProcessedContours?.ToList() is { Count: > 0 } wrapped7 ? wrapped7 : [],
                    StepZLayerContours = supportLayer.StepZLayerContours?.ToList() is { Count: > 0 } wrapped8 ? wrapped8 : [],
                };

                algResult.Add(converted);
                // Updated after the add so the next record's relative value is measured from this
                // layer.
                previousAffectedLayer = supportLayer.AffectedLayer;
            }

            return algResult;
        }

        /// <summary>
        /// Greedy merge in layer order: each area with save contours absorbs every later qualifying
        /// area whose AffectedLayer is at most its own plus overlapThreshold. Absorbed areas have
        /// their contours cleared, but they keep their save contours. They still qualify as the
        /// current area later, so merges can chain. For example, layers 10, 12 and 15 with
        /// threshold 3: 10 absorbs 12, then 12 absorbs 15.
        /// </summary>
        internal static void MergeNearbyMicroLayers(List<(SupportLayerData canonical, SupportMicroLayerAreas area)> canonicalAreas, int overlapThreshold, CancellationToken token) {

            ArgumentNullException.ThrowIfNull(canonicalAreas);
            // A zero or negative window is rejected before any work.
            if (overlapThreshold <= 0)
                throw new ArgumentOutOfRangeException(nameof(overlapThreshold), "Overlap threshold must be positive.");

            // Order by affected layer so we process in stack progression
            List<(SupportLayerData canonical, SupportMicroLayerAreas area)> ordered = [.. canonicalAreas.OrderBy(x => x.canonical.AffectedLayer)];

            for (int i = 0; i < ordered.Count; i++) {
                token.ThrowIfCancellationRequested();
                SupportMicroLayerAreas canonicalArea = ordered[i].Item2;
                if (!HasOverhangRegions(canonicalArea)) {
                    continue;
                }

                // Widening to long keeps the sum of layer and threshold from overflowing int.
                long lookahead = ordered[i].canonical.AffectedLayer + (long)overlapThreshold;

                for (int j = i + 1; j < ordered.Count && ordered[j].canonical.AffectedLayer <= lookahead; j++) {
                    token.ThrowIfCancellationRequested();
                    SupportMicroLayerAreas nextArea = ordered[j].Item2;
                    if (!HasOverhangRegions(nextArea)) {
                        continue;
                    }

                    if (canonicalArea.MiddleLaminate?.Contours == null && canonicalArea.Roof?.Contours == null && nextArea.MiddleLaminate?.Contours == null && nextArea.Roof?.Contours == null) {
                        // Without laminates or roofs, move the next layer's contours into the current one
                        canonicalArea.Contours = SupportLayerData.Union(canonicalArea.Contours.ToList(), nextArea.Contours, false);
                        nextArea.Contours = [];
                    } else {
                        // Merge middle laminate and roof of the next layer into the current one, then rebuild its contours
                        canonicalArea.MiddleLaminate.Contours = SupportLayerData.Union(canonicalArea.MiddleLaminate.Contours.ToList(), nextArea.MiddleLaminate.Contours, false);
                        canonicalArea.Roof.Contours = SupportLayerData.Union(canonicalArea.Roof.Contours.ToList(), nextArea.Roof.Contours, false);
                        // The current area's Contours are rebuilt from laminate and roof only, so
                        // earlier contours outside those two are replaced.
                        canonicalArea.Contours = SupportLayerData.Union(canonicalArea.MiddleLaminate.Contours, canonicalArea.Roof.Contours, false);
                        nextArea.MiddleLaminate.Contours = [];
                        nextArea.Roof.Contours = [];
                        nextArea.Contours = [];
                    }
                }
            }
            return;
        }

        /// <summary>
        /// True only for a non-null area with at least one non-empty save contour list. The merged
        /// Contours play no part in this check.
        /// </summary>
        private static bool HasOverhangRegions(SupportMicroLayerAreas? microLayerAreas) {
            return microLayerAreas is not null && (microLayerAreas.MainSaveContours?.Count > 0 || microLayerAreas.LeftSaveContours?.Count > 0 || microLayerAreas.RightSaveContours?.Count > 0);
        }


    }
}

/*
 * Static helpers that turn sliced layer geometry into print paths and the areas they depend on.
 * They build line, grid and zig-zag infill and merge or split loops. They split areas into regular
 * and overhang parts and gather per-height support layer data into macro groups. They also build
 * the first-layer brim, skirt and priming line. Every method works on the data it is given plus
 * settings read from the session set, and keeps no state between calls. The one order that matters
 * is inside a call: brim and skirt rings are grown outward one after another, each from the ring
 * before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using InfillHelper = Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.EntityFiller.MicroLayer;
using Aura2.EntityFiller.TreeGeometry;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using Aura2.LayersStruct.PrintLayerFirst;
using Aura2.Slicer;
using int64 = System.Int64;
using int32 = System.Int32;

namespace Aura2.EntityFiller
{
    public static partial class EntityFillerHelper
    {
        #region Constants for support generation

        private const long
            MinimalLengthPath = 90000,
            MinimalLengthPathCutMask = 10000,
            MaxPrimingLineOffsetProjection = 80000,
            MinimalPrimingLineLength = 2000;

        private const double SmallAreaTreeCoefficient = 1.4;

        /// <summary>
        /// Negative input is clamped to zero before scaling, so the result is never negative. The
        /// product is rounded half-to-even: a product of 2.5 becomes 2 and 3.5 becomes 4, so .5
        /// ties go to the even neighbour, not always up.
        /// </summary>
        internal static int ScaleAndRound(int a)
        {
            return (int)Math.Round(Math.Max(0, a) * ConstantProvider.NumericConstants(16), MidpointRounding.ToEven);
        }
        #endregion
        
        #region GenerateLineInfill
        /// <summary>
        /// Hatches each area on its own at one angle and returns every hatch segment as its own
        /// one-segment path. The output is flat, with no link back to the area it came from. Areas
        /// that are null or empty are skipped, and so are areas whose hatching comes back null or
        /// empty. The result is then an empty list, never null.
        /// </summary>
        public static List<List<Segment>> GenerateLineInfill(List<List<List<ScaledPoint>>> areasForInfill, int64 ewum, double angle, int infillExtendIntoPerimeter, InfillHelper.InfillHelperUtil infillHelper)
        {
            var originInfill = new List<List<Segment>>();

            foreach (var contour in areasForInfill)
            {
                if (!contour.TrueAny())
                {
                    continue;
                }

                // ewum is passed both as the hatch value and, cast to int, as a later argument.
                // The last two arguments are fixed at zero for plain line infill.
                var hatching = infillHelper.TrimmingBridgingPolygon(contour, ewum, angle, infillExtendIntoPerimeter, (int)ewum, 0, 0);

                if (hatching != null && hatching.Any())
                {
                    // Wrapping each segment in its own list keeps the same List<List<Segment>>
                    // shape as the grid and zig-zag generators, so callers can treat all three
                    // alike.
                    hatching.ForEach(segment => originInfill.Add([segment]));
                }
            }

            return originInfill;
        }

        #endregion


        /// <summary>
        /// Works like GenerateLineInfill but hatches each area twice. The output holds all segments
        /// of the first angle for an area, then all of the second, each as a one-segment path.
        /// </summary>
        public static List<List<Segment>> GenerateGridInfill(List<List<List<ScaledPoint>>> areasForInfill, int64 ewum, double angle, int infillExtendIntoPerimeter, InfillHelper.InfillHelperUtil infillHelper)
        {
            var originInfill = new List<List<Segment>>();

            foreach (var contour in areasForInfill)
            {
                if (!contour.TrueAny())
                {
                    continue;
                }

                // A grid is two line passes, the second turned by 90 degrees to cross the first.
                foreach (var passAngle in new[] { angle, angle + 90 })
                {
                    var hatching = infillHelper.TrimmingBridgingPolygon(contour, ewum, passAngle, infillExtendIntoPerimeter, (int)ewum, 0, 0);

                    // A pass with nothing to hatch is skipped, so an area can give one pass, both
                    // passes or none.
                    if (hatching == null || hatching.Count == 0) continue;

                    hatching.ForEach(segment => originInfill.Add([segment]));
                }
            }

            return originInfill;
        }


        /// <summary>
        /// Unlike the line and grid generators, all areas are hatched in one call that is given a
        /// single bounding box covering every point of every area. The result comes straight from
        /// Optimize.TrimmingBridgingPolygon, which may join segments into longer paths.
        /// </summary>
        public static List<List<Segment>> GenerateZigZagInfill(List<List<List<ScaledPoint>>>? areasForInfill, int64 ewum, double angle, int infillExtendIntoPerimeter, InfillHelper.InfillHelperUtil infillHelper)
        {
            // Null input and areas that fail TrueAny are both reduced to an empty list here, so
            // the guard below handles both cases the same way.
            var areas = (areasForInfill == null)
                ? null
                : areasForInfill.Where(a => a.TrueAny()).ToList();

            areas ??= [];

            // A non-positive ewum would give zero or negative line spacing, so it returns empty
            // before any geometry is touched.
            if (areas.Count == 0 || ewum <= 0) return [];

            var points = areas.SelectMany(c => c).SelectMany(a => a).ToList();

            // The box is built from the minimum and maximum X and Y of all points at Z = 0. For
            // two squares spanning (0,0)-(10,10) and (20,5)-(30,15), the box is (0,0)-(30,15).
            var bb = new BoundingBox(
                new ScaledPoint(points.Min(c => c.X), points.Min(c => c.Y), 0),
                new ScaledPoint(points.Max(c => c.X), points.Max(c => c.Y), 0)
            );

            var polygon = Optimize.TrimmingBridgingPolygon(
                infillHelper.InfillContours,
                areas,
                bb,
                ewum,
                ConstantProvider.GetConstant(45),
                angle,
                infillExtendIntoPerimeter,
                0,
                ConstantProvider.NumericConstants(7),
                0);
            return polygon;
        }


        /// <summary>
        /// Returns true as soon as the running length of the polyline's segments goes above ewum *
        /// 2 * GetConstant(12), and false for a shorter or empty polyline. It stops reading
        /// segments at the first overshoot, so the cost depends on where the threshold is crossed,
        /// not on the loop size.
        /// </summary>
        public static bool CheckForMerge(List<Segment> polygon, int ewum)
        {
            bool result = false;
            int32 lengthPolygon = 0;
            // The threshold grows linearly with ewum: doubling the extrusion width doubles the
            // length a loop must exceed before MergeCloseLoops reworks it.
            int32 minValueMerge = ewum * 2 * ConstantProvider.GetConstant(12);
            foreach (var current in polygon)
            {
                lengthPolygon += current.LengthSegment();

                if (lengthPolygon <= minValueMerge)
                {
                    continue;
                }

                result = true;
                return result;
            }

            return false;
        }

        /// <summary>
        /// Rewrites each group of loops in place. Loops at or under the CheckForMerge threshold are
        /// kept unchanged. Longer loops are replaced by whatever MergeClosePointsInLoop returns,
        /// which may be any number of loops, so group sizes can change. Groups that end up empty
        /// are then removed from the outer list.
        /// </summary>
        public static void MergeCloseLoops(List<List<List<Segment>>> loops, int32 ewum)
        {
            for (int32 i = 0; i < loops.Count; i++)
            {
                var setOfLoops = new List<List<Segment>>();

                for (int32 j = 0; j < loops[i].Count; j++)
                {
                    if (!CheckForMerge(loops[i][j], ewum))
                    {
                        setOfLoops.Add(loops[i][j]);
                        continue;
                    }

                    var generateMergedPoints = loops[i][j].MergeClosePointsInLoop(ewum);

                    setOfLoops.AddRange(generateMergedPoints);
                }
                // The rebuilt group is assigned after the inner loop finishes, so the indexes read
                // during the loop always refer to the original group.
                loops[i] = setOfLoops;
            }

            // Removing from the end toward the front keeps the not-yet-visited indexes valid after
            // each RemoveAt.
            var index = loops.Count - 1;
            while (index >= 0)
            {
                if (!loops[index].TrueAny())
                {
                    loops.RemoveAt(index);
                }

                index--;
            }
        }

        /// <summary>
        /// Splits each area into two lists by clipping against the previous layer's border grown by
        /// selfSupportLength. Null areas give (null, null). When there is no previous border, every
        /// area is returned as the first item and the second item is null, not empty. Callers must
        /// handle both nulls.
        /// </summary>
        public static (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>) GetRegularAndOverhangAreas(List<List<List<ScaledPoint>>> areas, IReadOnlyList<List<List<ScaledPoint>>> prevLayerBorder, int64 overhangOffset, int64 selfSupportLength)
        {
            if (areas == null)
            {
                return (null, null);
            }

            if (!prevLayerBorder.TrueAny())
            {
                return (areas, null);
            }

            var regularAreas = new List<List<List<ScaledPoint>>>();
            var overhangAreas = new List<List<List<ScaledPoint>>>();
            // The previous-layer border is offset once, outside the loop, and the result is reused
            // for every area.
            var supportedBorder = Optimize.MyOffset(prevLayerBorder, selfSupportLength, ConstantProvider.GetConstant(2), true);

            foreach (var area in areas)
            {
                // When this clip is empty, the whole area goes into the first list untouched, with
                // no further clipping or offsetting.
                var unsupported = Optimize.ClipArea(area, supportedBorder, ConstantProvider.GetConstant(2), true);
                if (!unsupported.TrueAny())
                {
                    regularAreas.Add(area);
                    continue;
                }

                // The clipped part is grown by overhangOffset + selfSupportLength. For
                // overhangOffset 500 and selfSupportLength 300 the growth is 800, so the second
                // list takes in a band around the clipped region, not just the region itself.
                var expanded = Optimize.MyOffset(unsupported, overhangOffset + selfSupportLength, ConstantProvider.GetConstant(2), false);
                var overhang = Optimize.ClipArea(area, expanded, ConstantProvider.GetConstant(2), true);
                // The first list is what remains of the area after clipping by the second-list
                // part, so the two pieces come from the same area and together cover it.
                var regular = Optimize.ClipArea(area, overhang, ConstantProvider.GetConstant(2), true);

                if (overhang.TrueAny())
                {
                    overhangAreas.AddRange(overhang);
                }

                if (regular.TrueAny())
                {
                    regularAreas.AddRange(regular);
                }
            }

            return (regularAreas, overhangAreas);
        }

        /// <summary>
        /// Cuts every polyline against the border and gives pieces whose Item2 flag is false the
        /// given speed. It also multiplies their width correction by perimeterFlowMultiplier.
        /// Pieces flagged true are kept unchanged. Each inner list is replaced in place with the
        /// cut pieces in their original order. Because the correction is multiplied, running this
        /// twice on the same segments applies the multiplier twice.
        /// </summary>
        public static void MarkSegmentsAsOverhang(List<List<List<Segment>>> segmentPolygonList,
            List<List<List<ScaledPoint>>> border,
            int speed,
            double perimeterFlowMultiplier)
        {
            if (!segmentPolygonList.TrueAny())
            {
                return;
            }

            // All contours of all border areas are flattened into one contour list, so
            // SlicePolyline sees outer contours and holes together. An empty or missing border
            // gives an empty list and the slicing runs against nothing.
            var borderPoints = border.TrueAny() switch
            {
                true => new List<List<ScaledPoint>>(border.SelectMany(a => a)),
                false => [],
            };

            foreach (var segmentPolygons in segmentPolygonList)
            {
                List<List<Segment>> newPolygons = [];

                foreach (var overhang in segmentPolygons.SelectMany(p => p.SlicePolyline(borderPoints)))
                {
                    if (!overhang.Item2)
                    {
                        foreach (var segment in overhang.Item1)
                        {
                            segment.SetExtrusionSpeed(speed);
                            segment.ExtrusionWidthCorrection *= perimeterFlowMultiplier;
                        }
                    }
                    newPolygons.Add(overhang.Item1);
                }

                // The list is cleared and refilled instead of replaced, so callers that hold a
                // reference to this inner list see the new pieces.
                segmentPolygons.Clear();
                segmentPolygons.AddRange(newPolygons);
            }
        }

        /// <summary>
        /// Returns the polyline with the greatest total segment length, or null for an empty input.
        /// secondLength is only updated when a new maximum is found, so it holds the maximum that
        /// was replaced. For lengths 10, 30, 20 the result is the 30 loop and the compared value is
        /// 10. An exception is thrown when that value exceeds maxInnerLength.
        /// </summary>
        private static List<Segment> FindOuterTrueOldWay(List<List<Segment>> polygon, int64 maxInnerLength)
        {
            int64 secondLength = 0;
            int64 maxLength = 0;
            List<Segment> result = null;

            foreach (var points in polygon)
            {
                // Lengths are summed as long so that large loops cannot overflow the int that
                // LengthSegment returns.
                var len = points.Sum(p => (long)p.LengthSegment());

                if (maxLength < len)
                {
                    secondLength = maxLength;
                    maxLength = len;
                    result = points;
                }
            }

            if (secondLength > maxInnerLength)
            {
                throw new Exception(StringTable.GetFormatString(41252));
            }

            return result;
        }

        /// <summary>
        /// Reverses the loop in place when its winding, as reported by PolygonHelper.GetClockWise,
        /// differs from that of the reference contour. After the call both have the same
        /// orientation.
        /// </summary>
        private static void AlignOrientation(List<Segment> loop, List<ScaledPoint> reference)
        {
            var points = loop.ToScaledPoints();
            var referenceOrientation = PolygonHelper.GetClockWise(reference);
            var loopOrientation = PolygonHelper.GetClockWise(points);
            if (referenceOrientation != loopOrientation)
            {
                loop.ReverseLoop();
            }
        }

        /// <summary>
        /// Builds an axis-aligned square whose lower corner comes from GetConstant(242) and upper
        /// corner from GetConstant(243), at Z = 0. The corners are listed max/max, min/max,
        /// min/min, max/min, which is one consistent winding around the square.
        /// </summary>
        private static List<ScaledPoint> CreateDefaultSquare()
        {
            int minX = ConstantProvider.GetConstant(242);
            int minY = ConstantProvider.GetConstant(242);
            int maxX = ConstantProvider.GetConstant(243);
            int maxY = ConstantProvider.GetConstant(243);

            return
            [
                new ScaledPoint(maxX, maxY, 0),
                new ScaledPoint(minX, maxY, 0),
                new ScaledPoint(minX, minY, 0),
                new ScaledPoint(maxX, minY, 0),
            ];
        }

        /// <summary>
        /// Convenience overload with no cancellation and no progress callback.
        /// </summary>
        public static List<List<List<ScaledPoint>>> GenerateAreaRes(List<List<List<List<ScaledPoint>>>> areasAfterInset0, int32 LayerIndex)
            => GenerateAreaRes(areasAfterInset0, LayerIndex, System.Threading.CancellationToken.None, workUnitCompleted: null);

        /// <summary>
        /// Intersects all layer parts into the area they all share, starting from the first and
        /// folding in each later one. First throws when the list is empty. Cancellation is checked
        /// before each step. The callback runs once per intersection and once after the final
        /// filter, so for three parts it runs three times, which is the part count.
        /// </summary>
        public static List<List<List<ScaledPoint>>> GenerateAreaRes(
            List<List<List<List<ScaledPoint>>>> areasAfterInset0,
            int LayerIndex,
            System.Threading.CancellationToken cancellationToken,
            Action workUnitCompleted)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var result = areasAfterInset0.First();

            for (var layerPart = 1; layerPart < areasAfterInset0.Count; layerPart++)
            {
                cancellationToken.ThrowIfCancellationRequested();

                result = Holder1972.IntersectArea(result, areasAfterInset0[layerPart]);

                if (workUnitCompleted is not null) workUnitCompleted();
            }

            cancellationToken.ThrowIfCancellationRequested();

            // Areas with no contours, or whose first contour has two points or fewer, are dropped,
            // since such a contour cannot enclose any area.
            result = result.Where(area => area.TrueAny() && area.First().Count > 2).ToList();

            if (workUnitCompleted is not null) workUnitCompleted();

            return result;
        }

        /// <summary>
        /// Shrinks the outline by half the extrusion width and grows it back by the same amount.
        /// This removes parts narrower than about one width. For ewum 400 both offsets are 200, so
        /// a strip 300 wide vanishes on the shrink and does not return. Odd widths lose a unit to
        /// integer division, so 401 gives 200. Null or empty input returns null.
        /// </summary>
        public static List<List<List<ScaledPoint>>>? GetInsetOuter(List<List<List<ScaledPoint>>> areaOutline, int32 ewum, int32 cleanDistance)
        {
            if (areaOutline == null || !areaOutline.Any())
            {
                return null;
            }

            return Optimize.MyOffset(
                Optimize.MyOffset(areaOutline, -ewum / 2, cleanDistance, false),
                ewum / 2, cleanDistance, false);
        }

        /// <summary>
        /// Builds one SupportLayerData per requested absolute height from every micro layer of
        /// every model at that height. The first layer becomes a group of its own. The rest are
        /// split by GetMacroGroups on whether the layer carries the Support flag. First throws if a
        /// height has no micro layer or the height list is empty.
        /// </summary>
        public static List<List<SupportLayerData>> GetMacroGroupsForSupports(List<ISlicedModel> slicedModels, List<int32> zUMs)
        {
            List<List<SupportLayerData>> dataGroups = [];

            var dataOld = new List<SupportLayerData>();
            var microLayers = slicedModels.SelectMany(model => model.MicroLayers).ToList();

            foreach (var zUM in zUMs)
            {
                var microLayersForZ = microLayers.Where(m => m.absoluteZUM == zUM).ToList();
                // The first micro layer at this height supplies the relative and absolute Z values
                // for the whole height, so all models are assumed to share them here.
                var firstMicroLayerForZ = microLayersForZ.First();

                var layerAreas = microLayersForZ
                    .Where(m => m.Areas.TrueAny())
                    .SelectMany(m => m.Areas)
                    .ToList();

                var borders = new List<List<List<ScaledPoint>>>();
                foreach (var microLayer in microLayersForZ.Where(m => m.Borders.TrueAny()))
                {
                    // Borders of all micro layers at this height are unioned one by one, then
                    // simplified once. The running union starts empty.
                    borders = Optimize.UnionAreas(borders, microLayer.Borders, true);
                }
                borders = Optimize.Simplify(borders, ConstantProvider.GetConstant(2), false, ConstantProvider.GetConstant(194), ConstantProvider.GetConstant(195));

                var blockingContours = new List<List<List<ScaledPoint>>>();
                var enforcingContours = new List<List<List<ScaledPoint>>>();

                foreach (var microLayer in microLayersForZ)
                {
                    // Micro layers with neither enforce nor block masks add nothing to the mask
                    // contours and skip the offset work below.
                    if (microLayer.EnforceSupportMasks.Count == 0 && microLayer.BlockSupportMasks.Count == 0)
                    {
                        continue;
                    }

                    // Only this micro layer's own areas are offset, so a mask on one model is
                    // intersected only with that model's areas, not with a neighbour's at the same
                    // height.
                    var overhangs = Optimize.MyOffset(
                        microLayersForZ.Where(m => m == microLayer).SelectMany(m => m.Areas).ToList(),
                        ConstantProvider.GetConstant(2),
                        ConstantProvider.GetConstant(2),
                        false);

                    if (microLayer.BlockSupportMasks.Count > 0)
                    {
                        blockingContours.AddRange(microLayer.BlockSupportMasks
                            .SelectMany(mask => Holder1972.IntersectArea(MaskAreaAccess.GetMaskArea(mask), overhangs))
                            .Where(a => a.TrueAny())
                            .ToList());
                    }

                    if (microLayer.EnforceSupportMasks.Count > 0)
                    {
                        enforcingContours.AddRange(microLayer.EnforceSupportMasks
                            .SelectMany(mask => Holder1972.IntersectArea(MaskAreaAccess.GetMaskArea(mask), overhangs))
                            .Where(a => a.TrueAny())
                            .ToList());
                    }
                }

                // Builds one support part per model present at this height, merges parts that
                // share a ModelIndex, and orders them by that index. Unlike the mask contours
                // above, these carry the full mask areas, not areas intersected with the model.
                var supportPartData = slicedModels
                    .Select(model => model.MicroLayers.Where(m => m.absoluteZUM == zUM).ToList())
                    .Where(listMicroLayers => listMicroLayers.Count > 0)
                    .Select(listMicroLayers => new SupportPartData(
                        listMicroLayers[0].ModelIndex,
                        listMicroLayers.Where(m => m.Borders.TrueAny()).SelectMany(m => m.Borders).ToList(),
                        listMicroLayers.SelectMany(m => m.BlockSupportMasks).SelectMany(mask => MaskAreaAccess.GetMaskArea(mask)).ToList(),
                        listMicroLayers.SelectMany(m => m.EnforceSupportMasks).SelectMany(mask => MaskAreaAccess.GetMaskArea(mask)).ToList(),
                        listMicroLayers[0].SlicedModel))
                    .GroupBy(part => part.ModelIndex)
                    .Select(group => MergeSupportParts(group, zUM))
                    .OrderBy(part => part.ModelIndex)
                    .ToList();

                // LayerEntity flags of all micro layers at this height are combined with OR, so
                // the layer counts as support if any model's micro layer does.
                var microLayerData = microLayersForZ.Aggregate(default(LayerEntity), (e, b) => e | b.EntityType);

                var supportLayerDataByMicroLayer = SupportLayerData.New(
                    firstMicroLayerForZ.zUM,
                    firstMicroLayerForZ.absoluteZUM,
                    microLayerData,
                    layerAreas,
                    borders,
                    blockingContours,
                    enforcingContours,
                    supportPartData,
                    null,
                    false,
                    null);

                // zUMCurrent is the step from the previous entry's zUM, and the first entry uses
                // its own zUM. For zUM values 200, 400 and 650 the steps are 200, 200 and 250.
                int zUMCurrent;
                if (dataOld.Count == 0)
                {
                    zUMCurrent = 0;
                }
                else
                {
                    zUMCurrent = dataOld[^1].zUM;
                }

                supportLayerDataByMicroLayer.zUMCurrent = supportLayerDataByMicroLayer.zUM - zUMCurrent;
                dataOld.Add(supportLayerDataByMicroLayer);
            }

            var first = dataOld.First();
            dataGroups.Add([first]);
            List<SupportLayerData> dataNew = dataOld.Skip(1).ToList();
            List<List<SupportLayerData>> dataOldGroup = dataNew.GetMacroGroups(p => p.LayerEntity.HasFlag(LayerEntity.Support));
            dataGroups.AddRange(dataOldGroup);

            return dataGroups;
        }

        /// <summary>
        /// Merges all parts that share one ModelIndex into a single part whose borders, block areas
        /// and enforce areas are each unioned. Parts that share an index but point at different
        /// sliced models are treated as inconsistent, and an exception is thrown naming the index
        /// and height.
        /// </summary>
        private static SupportPartData MergeSupportParts(IEnumerable<SupportPartData> parts, int zUM)
        {
            var partList = parts.ToList();
            var firstPart = partList.First();

            if (partList.Any(p => !Equals(p.SlicedModel, firstPart.SlicedModel)))
            {
                throw new InvalidOperationException(
                    $"{StringTable.GetFormatString(41216)}{firstPart.ModelIndex}{StringTable.GetFormatString(41339)}{zUM}{StringTable.GetFormatString(41313)}");
            }

            return new SupportPartData(
                firstPart.ModelIndex,
                MergeAreaSets(partList.Select(p => p.Borders)),
                MergeAreaSets(partList.Select(p => p.BlockSupportAreas)),
                MergeAreaSets(partList.Select(p => p.EnforceSupportAreas)),
                firstPart.SlicedModel);
        }

        /// <summary>
        /// Null or empty sets and empty areas are dropped first, so UnionAll only receives areas
        /// with content. An input with nothing left yields whatever UnionAll returns for an empty
        /// list.
        /// </summary>
        private static List<List<List<ScaledPoint>>> MergeAreaSets(IEnumerable<List<List<List<ScaledPoint>>>> areaSets)
        {
            var areas = areaSets
                .Where(set => set.TrueAny())
                .SelectMany(set => set)
                .Where(area => area.TrueAny())
                .ToList();

            return Optimize.UnionAll(areas);
        }

        /// <summary>
        /// Two nulls, or the same instance, compare equal. A single null compares unequal.
        /// Otherwise only the X and Y of both corners are compared, so boxes that differ only in Z
        /// are treated as equal.
        /// </summary>
        private static bool AreBoundingBoxesEqual(BoundingBox first, BoundingBox second)
        {
            if (ReferenceEquals(first, second))
            {
                return true;
            }

            if (first == null || second == null)
            {
                return false;
            }

            return first.Start.X == second.Start.X
                && first.End.X == second.End.X
                && first.Start.Y == second.Start.Y
                && first.End.Y == second.End.Y;
        }

        /// <summary>
        /// Forwards to the full overload with null extra-wall areas, moving the wall flag to the
        /// end. Note that hybridNormalSupportAreas comes before supportPathLayerIndex in the
        /// forwarded call.
        /// </summary>
        public static List<ISupportIsland> GetSupportIslands(
                    SettingsDB.Models.SessionSet sessionSet,
                    PolygonOptimizer polygonOptimizer,
                    ISupportHelperWrapper supportHelper,
                    ILayerStructFactory layerStructFactory,
                    List<List<List<ScaledPoint>>> supportIslandsInLayer,
                    int64 absoluteZUM,
                    int32 layerIndex,
                    SupportIslandType supportType,
                    BoundingBox globalBoundingBox,
                    int64 treeSupportLayerHeightUM,
                    bool needExtraTreeSupportWall = false,
                    List<List<List<ScaledPoint>>> hybridNormalSupportAreas = null,
                    int32? supportPathLayerIndex = null)
            => GetSupportIslands(
                sessionSet,
                polygonOptimizer,
                supportHelper,
                layerStructFactory,
                supportIslandsInLayer,
                absoluteZUM,
                layerIndex,
                supportType,
                globalBoundingBox,
                treeSupportLayerHeightUM,
                hybridNormalSupportAreas,
                null,
                supportPathLayerIndex,
                needExtraTreeSupportWall);

        /// <summary>
        /// Forwards to the full overload with the given extra-wall areas and the wall flag fixed to
        /// false.
        /// </summary>
        public static List<ISupportIsland> GetSupportIslands(
                    SettingsDB.Models.SessionSet sessionSet,
                    PolygonOptimizer polygonOptimizer,
                    ISupportHelperWrapper supportHelper,
                    ILayerStructFactory layerStructFactory,
                    List<List<List<ScaledPoint>>> supportIslandsInLayer,
                    int64 absoluteZUM,
                    int32 layerIndex,
                    SupportIslandType supportType,
                    BoundingBox globalBoundingBox,
                    int64 treeSupportLayerHeightUM,
                    List<List<List<ScaledPoint>>> hybridNormalSupportAreas,
                    List<List<List<ScaledPoint>>> extraTreeSupportWallAreas,
                    int32? supportPathLayerIndex = null)
            => GetSupportIslands(
                sessionSet,
                polygonOptimizer,
                supportHelper,
                layerStructFactory,
                supportIslandsInLayer,
                absoluteZUM,
                layerIndex,
                supportType,
                globalBoundingBox,
                treeSupportLayerHeightUM,
                hybridNormalSupportAreas,
                extraTreeSupportWallAreas,
                supportPathLayerIndex,
                false);

        /// <summary>
        /// Generates perimeters from every area, cuts each one against the border, and keeps only
        /// the pieces flagged true by SlicePolyline. MarkSegmentsAsOverhang reworks the
        /// false-flagged pieces instead.
        /// </summary>
        private static List<List<Segment>> GetInnerPerimeters(List<List<List<ScaledPoint>>> areas, List<List<ScaledPoint>> border)
        {
            return areas
                .SelectMany(area => SupportHelper.GeneratePerimetersFromContour(area))
                .SelectMany(perimeter => perimeter.SlicePolyline(border))
                .Where(part => part.Item2)
                .Select(part => part.Item1)
                .ToList();
        }

        internal static bool AreContoursEqual(List<List<ScaledPoint>> first, List<List<ScaledPoint>> second)
        {
            return Optimize.AreEqual(first, second);
        }

        /// <summary>
        /// Either side empty returns false without calling the clipper. Otherwise the NonZero
        /// intersection must have an area above NumericConstants(7), so shapes that only touch, or
        /// overlap in a sliver below that area, count as not intersecting.
        /// </summary>
        internal static bool HasAreaIntersection(List<List<ScaledPoint>> first, List<List<ScaledPoint>> second)
        {
            if (!first.TrueAny() || !second.TrueAny())
            {
                return false;
            }

            PathsD intersection = TreeClipper.BooleanOp(
                TreeClipper.ToPathsD(first),
                TreeClipper.ToPathsD(second),
                TreeClipOperation.Intersection,
                TreeFillRule.NonZero,
                ConstantProvider.NumericConstants(7),
                ConstantProvider.GetConstant(18));

            if (intersection.Count > 0)
            {
                return TreeClipper.Area(intersection) > ConstantProvider.NumericConstants(7);
            }

            return false;
        }

        /// <summary>
        /// Null areas are removed from both sides first. When the lower layer has no borders the
        /// current contours are returned unchanged. Otherwise ApplyBooleanArea combines them with
        /// the lower layer's borders. GetTops applies the same operation with the upper layer.
        /// </summary>
        public static List<List<List<ScaledPoint>>> GetBottoms(MicroLayerBase current, MicroLayerBase bottom)
        {
            var currentAreas = current.Contours.Where(a => a != null).ToList();
            var bottomAreas = bottom.Borders.Where(a => a != null).ToList();

            if (!bottomAreas.TrueAny())
            {
                return currentAreas;
            }

            return Holder1952.ApplyBooleanArea(currentAreas, bottomAreas, ConstantProvider.GetConstant(11), true, false);
        }

        /// <summary>
        /// Same steps as GetBottoms with the upper layer's borders. The index argument is not read.
        /// </summary>
        public static List<List<List<ScaledPoint>>> GetTops(MicroLayerBase current, MicroLayerBase top, int i)
        {
            var currentAreas = current.Contours.Where(a => a != null).ToList();
            var topAreas = top.Borders.Where(a => a != null).ToList();

            if (!topAreas.TrueAny())
            {
                return currentAreas;
            }

            return Holder1952.ApplyBooleanArea(currentAreas, topAreas, ConstantProvider.GetConstant(11), true, false);
        }

        /// <summary>
        /// Maps each micro layer to the areas of all its insets. Layers without inset data map to
        /// an empty list. Dictionary.Add throws if the same micro layer appears twice in the input.
        /// </summary>
        public static Dictionary<MicroLayerBase, List<List<List<ScaledPoint>>>> SumAreaOccupies(List<MicroLayerMacro> microLayers)
        {
            var result = new Dictionary<MicroLayerBase, List<List<List<ScaledPoint>>>>();

            foreach (var microLayer in microLayers)
            {
                var areas = new List<List<List<ScaledPoint>>>();
                if (microLayer._insetsXFiber != null)
                {
                    areas.AddRange(microLayer._insetsXFiber.SelectMany(inset => inset.Areas));
                }

                result.Add(microLayer, areas);
            }

            return result;
        }

        /// <summary>
        /// Keys the result by absolute Z. The first micro layer seen at a height keeps its Id in
        /// Item1, and later ones at that height only OR their entity flags into Item2. For layers
        /// of types A then B at one height, the entry is (first Id, A | B).
        /// </summary>
        public static Dictionary<int, (int, LayerEntity)> GetUniqueZUms(List<ISlicedModel> models)
        {
            var result = new Dictionary<int, (int, LayerEntity)>();

            foreach (var model in models)
            {
                foreach (var microLayer in model.MicroLayers)
                {
                    if (result.ContainsKey(microLayer.absoluteZUM))
                    {
                        var existing = result[microLayer.absoluteZUM];
                        result[microLayer.absoluteZUM] = (existing.Item1, existing.Item2 | microLayer.EntityType);
                        continue;
                    }

                    result.Add(microLayer.absoluteZUM, (microLayer.Id, microLayer.EntityType));
                }
            }

            return result;
        }

        /// <summary>
        /// Groups non-empty print layers by ModelIndex, keeping input order within each group.
        /// Empty layers are left out entirely, so a model whose layers are all empty has no key.
        /// </summary>
        public static Dictionary<int, List<IModelPrintLayer>> SplitPrintLayersToFirstAndOther(List<IModelPrintLayer> pls)
        {
            var result = new Dictionary<int, List<IModelPrintLayer>>();

            foreach (var printLayer in pls)
            {
                if (printLayer.IsEmpty)
                {
                    continue;
                }

                if (result.TryGetValue(printLayer.ModelIndex, out var layers))
                {
                    layers.Add(printLayer);
                }
                else
                {
                    result.Add(printLayer.ModelIndex, [printLayer]);
                }
            }

            return result;
        }

        /// <summary>
        /// Collects the outer shape that the brim or skirt is built around on the first layer. It
        /// is only filled when a brim without inner holes is on, or a skirt is on, and is empty
        /// otherwise.
        /// </summary>
        public static List<List<List<ScaledPoint>>> GetOuterOnFL(IPrintLayer fl, SettingsDB.Models.SessionSet sessionSet)
        {
            var outer = new List<List<List<ScaledPoint>>>();
            var settings = SingletonHolder2975.GetSettings(sessionSet);

            if ((settings.BrimEnabled && !settings.BrimInnerHoles) || settings.SkirtEnabled)
            {
                foreach (var modelLayer in fl.ModelPrintLayers)
                {
                    foreach (var island in modelLayer.PrintIslands)
                    {
                        // Reached only when the skirt is on: in that case a brim with inner holes
                        // also unions each island's full area, holes included, before its outer
                        // area.
                        if (settings.BrimInnerHoles)
                        {
                            outer = Optimize.UnionArea(outer, island.FullArea, false);
                        }

                        outer = Optimize.UnionArea(outer, island.OuterArea, false);
                    }
                }

                outer = AddSupportIslandsToOuter(outer, fl, sessionSet);
            }

            return outer;
        }

        /// <summary>
        /// Unions only the first contour of each sliced area, dropping holes, then adds support
        /// outlines. Unlike GetOuterOnFL, no brim or skirt setting gates the model part.
        /// </summary>
        public static List<List<List<ScaledPoint>>> GetOuterOnFLFromSlices(IPrintLayer fl, SettingsDB.Models.SessionSet sessionSet, List<List<List<ScaledPoint>>> slicedModelAreas)
        {
            var outer = new List<List<List<ScaledPoint>>>();

            foreach (var area in slicedModelAreas ?? [])
            {
                if (area.TrueAny())
                {
                    outer = Optimize.UnionArea(outer, [area.First()], false);
                }
            }

            return AddSupportIslandsToOuter(outer, fl, sessionSet);
        }

        /// <summary>
        /// Returns the outline unchanged unless brim around supports is on. Otherwise it unions the
        /// closed outline of every support island and base support island into it.
        /// </summary>
        private static List<List<List<ScaledPoint>>> AddSupportIslandsToOuter(List<List<List<ScaledPoint>>> outer, IPrintLayer firstLayer, SettingsDB.Models.SessionSet sessionSet)
        {
            var settings = SingletonHolder2975.GetSettings(sessionSet);
            if (!settings.BrimAroundSupports)
            {
                return outer;
            }

            if (firstLayer.SupportIslands.TrueAny())
            {
                foreach (var supportIsland in firstLayer.SupportIslands)
                {
                    outer = Optimize.UnionArea(outer, CloseSupportOutline(supportIsland.Outline, settings), false);
                }
            }

            if (firstLayer.BaseSupportIslands.TrueAny())
            {
                foreach (var supportIsland in firstLayer.BaseSupportIslands)
                {
                    outer = Optimize.UnionArea(outer, CloseSupportOutline(supportIsland.Outline, settings), false);
                }
            }

            return outer;
        }

        /// <summary>
        /// Grows the outline by the configured distance and shrinks it back by the same amount.
        /// This closes gaps and notches narrower than about twice that distance, so nearby support
        /// walls merge into one shape for the brim.
        /// </summary>
        private static List<List<ScaledPoint>> CloseSupportOutline(List<List<ScaledPoint>> outline, dynamic settings)
        {
            int distance = DistanceProvider.GetDistance(settings);
            return Optimize.MyOffset(
                Optimize.MyOffset(outline, distance, ConstantProvider.GetConstant(2), false),
                -distance, ConstantProvider.GetConstant(2), false);
        }

        /// <summary>
        /// Only with a brim that covers inner holes does this union each island's full area, holes
        /// included, and optionally the support outlines. In every other case it returns an empty
        /// list.
        /// </summary>
        public static List<List<List<ScaledPoint>>> GetFullIslandOnFL(IPrintLayer fl, SettingsDB.Models.SessionSet sessionSet)
        {
            var fullIslands = new List<List<List<ScaledPoint>>>();
            var settings = SingletonHolder2975.GetSettings(sessionSet);

            if (settings.BrimEnabled && settings.BrimInnerHoles)
            {
                foreach (var modelLayer in fl.ModelPrintLayers)
                {
                    foreach (var island in modelLayer.PrintIslands)
                    {
                        fullIslands = Optimize.UnionArea(fullIslands, island.FullArea, false);
                    }
                }

                if (settings.BrimAroundSupports)
                {
                    if (fl.SupportIslands.TrueAny())
                    {
                        foreach (var supportIsland in fl.SupportIslands)
                        {
                            fullIslands = Optimize.UnionArea(fullIslands, CloseSupportOutline(supportIsland.Outline, settings), false);
                        }
                    }

                    if (fl.BaseSupportIslands.TrueAny())
                    {
                        foreach (var supportIsland in fl.BaseSupportIslands)
                        {
                            fullIslands = Optimize.UnionArea(fullIslands, CloseSupportOutline(supportIsland.Outline, settings), false);
                        }
                    }
                }
            }

            return fullIslands;
        }

        /// <summary>
        /// Unions whole sliced areas, holes included, then adds support outlines through
        /// AddSupportIslandsToOuter. No brim setting gates the model part here.
        /// </summary>
        public static List<List<List<ScaledPoint>>> GetFullIslandOnFLFromSlices(IPrintLayer fl, SettingsDB.Models.SessionSet sessionSet, List<List<List<ScaledPoint>>> slicedModelAreas)
        {
            var fullIslands = new List<List<List<ScaledPoint>>>();

            foreach (var area in slicedModelAreas ?? [])
            {
                if (area.TrueAny())
                {
                    fullIslands = Optimize.UnionArea(fullIslands, area, false);
                }
            }

            return AddSupportIslandsToOuter(fullIslands, fl, sessionSet);
        }

        /// <summary>
        /// Builds brim rings outward from the given outer shape, one per configured line, and
        /// stores them as a single ordered loop list on the new brim. Each ring is offset from the
        /// centre line of the previous one, so the rings sit one distance apart.
        /// </summary>
        public static IModelBrim GenerateBrim(SettingsDB.Models.SessionSet sessionSet, Func<IModelBrim> createBrim, List<List<List<ScaledPoint>>> outers)
        {
            var brim = createBrim();
            var settings = SingletonHolder2975.GetSettings(sessionSet);

            int offset = DistanceProvider.GetDistance(settings) + settings.BrimOffset.ToUm();
            var loops = new List<List<List<Segment>>>();

            for (int lineIndex = 0; lineIndex < settings.BrimLineCount; lineIndex++)
            {
                var lineLoops = new List<List<Segment>>();
                var merged = new List<List<List<ScaledPoint>>>();

                // Rounded offset, cleanup, then a shrink by half the distance. With distance 400
                // and brim offset 0, the first ring grows 400 and shrinks 200, so its centre line
                // sits 200 from the model, half a line width out.
                var areas = Optimize.MyOffsetRound(outers, offset, ConstantProvider.GetConstant(2), false).CleanAreas();
                areas = Optimize.MyOffset(areas, -DistanceProvider.GetDistance(settings) / 2, ConstantProvider.GetConstant(2), false);
                // Uniting with an empty list merges overlapping pieces of the offset result into
                // single areas.
                var united = Optimize.UnionAreas(merged, areas, false);

                // Later rings grow 1.5 distances and shrink half a distance, a net step of one
                // distance. With 400 that is 600 - 200 = 400 from the previous centre line.
                offset = DistanceProvider.GetDistance(settings) + DistanceProvider.GetDistance(settings) / 2;
                outers = united;

                // Without inner holes only each area's outer contour becomes a loop. With inner
                // holes every contour does, hole contours included.
                foreach (var area in united)
                {
                    if (!settings.BrimInnerHoles)
                    {
                        lineLoops.Add(area.FirstOrDefault().ToSegmentLoop(true, ConstantProvider.NumericConstants(2)));
                    }
                    else
                    {
                        lineLoops.AddRange(area.Select(contour => contour.ToSegmentLoop(true, ConstantProvider.NumericConstants(2))));
                    }
                }

                loops.Add(lineLoops);
            }

            // Rings were added innermost first. Reversing puts the outermost ring group first for
            // OrderBrimLoops.
            loops.Reverse();
            brim.Loops.Add(OrderBrimLoops(loops));
            return brim;
        }

        /// <summary>
        /// Consumes the groups and flattens them into one sequence. It repeatedly takes a loop of
        /// the first group that is not inside another loop of that group. Then, through
        /// AddInnerLoops, it follows that loop with the loops nested inside it. The input lists are
        /// emptied as loops are moved.
        /// </summary>
        private static List<List<Segment>> OrderBrimLoops(List<List<List<Segment>>> loopGroups)
        {
            var result = new List<List<Segment>>();

            while (loopGroups.Count > 0)
            {
                for (int i = 0; i < loopGroups[0].Count; i++)
                {
                    var loop = loopGroups[0][i];
                    if (IsInsideOtherLoop(loopGroups[0], loop, i))
                    {
                        continue;
                    }

                    var points = loop.ToScaledPoints();
                    result.Add(loop);
                    loopGroups[0].RemoveAt(i);
                    AddInnerLoops(loopGroups, result, points);

                    if (loopGroups.Count == 0)
                    {
                        break;
                    }

                    // Once the current group is used up it is removed and the scan restarts on the
                    // next group.
                    if (loopGroups[0].Count == 0)
                    {
                        loopGroups.RemoveAt(0);
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Uses only the loop's first start point as a probe and reports whether it lies inside any
        /// other loop of the list. Passing -1 as the index tests against every loop.
        /// </summary>
        private static bool IsInsideOtherLoop(List<List<Segment>> loops, List<Segment> loop, int loopIndex)
        {
            var startPoint = loop[0].StartPoint;
            for (int i = 0; i < loops.Count; i++)
            {
                if (i == loopIndex)
                {
                    continue;
                }

                var points = loops[i].ToScaledPoints();
                if (startPoint.IsInsidePolygon(points))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks the candidate against every group, skipping itself only within its own group.
        /// </summary>
        private static bool IsInsideAnyLoop(List<List<List<Segment>>> loopGroups, List<Segment> loop, int groupIndex, int loopIndex)
        {
            for (int i = 0; i < loopGroups.Count; i++)
            {
                if (IsInsideOtherLoop(loopGroups[i], loop, i == groupIndex ? loopIndex : -1))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Looks across all groups for a loop whose start lies inside the outline and inside no
        /// other remaining loop. When several qualify, a later candidate replaces the current pick
        /// only if the pick's start lies inside it, so the enclosing one wins. Returns (null, -1)
        /// when none is found.
        /// </summary>
        private static (List<Segment>, int) FindNextInnerLoop(List<List<List<Segment>>> loopGroups, List<ScaledPoint> outline)
        {
            List<Segment> found = null;
            int foundGroup = -1;

            for (int groupIndex = 0; groupIndex < loopGroups.Count; groupIndex++)
            {
                for (int loopIndex = 0; loopIndex < loopGroups[groupIndex].Count; loopIndex++)
                {
                    var candidate = loopGroups[groupIndex][loopIndex];
                    if (!candidate[0].StartPoint.IsInsidePolygon(outline))
                    {
                        continue;
                    }

                    if (IsInsideAnyLoop(loopGroups, candidate, groupIndex, loopIndex))
                    {
                        continue;
                    }

                    if (found != null)
                    {
                        var candidatePoints = candidate.ToScaledPoints();
                        if (!found[0].StartPoint.IsInsidePolygon(candidatePoints))
                        {
                            continue;
                        }
                    }

                    found = candidate;
                    foundGroup = groupIndex;
                }
            }

            return (found, foundGroup);
        }

        /// <summary>
        /// Keeps moving the next nested loop from the groups into the result and recurses into it,
        /// until nothing remains inside the outline. Each found loop is removed from its group, so
        /// the loop ends.
        /// </summary>
        private static void AddInnerLoops(List<List<List<Segment>>> loopGroups, List<List<Segment>> result, List<ScaledPoint> outline)
        {
            while (true)
            {
                var (loop, groupIndex) = FindNextInnerLoop(loopGroups, outline);
                if (groupIndex == -1)
                {
                    return;
                }

                var points = loop.ToScaledPoints();
                // Loops with the default ClockWise value are appended at the end and become the
                // new last reference point.
                if (PolygonHelper.GetClockWise(points) == default(PolygonHelper.ClockWise))
                {
                    result.Add(loop);
                    loopGroups[groupIndex].Remove(loop);
                    if (loopGroups[groupIndex].Count == 0)
                    {
                        loopGroups.RemoveAt(groupIndex);
                    }

                    AddInnerLoops(loopGroups, result, points);
                }
                else
                {
                    // A loop of the other orientation is inserted right after the last
                    // default-oriented loop already in the result, or at the front when there is
                    // none.
                    int insertIndex = result.Count - 1;
                    for (; insertIndex >= 0; insertIndex--)
                    {
                        if (PolygonHelper.GetClockWise(result[insertIndex].ToScaledPoints()) == default(PolygonHelper.ClockWise))
                        {
                            break;
                        }
                    }

                    result.Insert(insertIndex + 1, loop);
                    loopGroups[groupIndex].Remove(loop);
                    if (loopGroups[groupIndex].Count == 0)
                    {
                        loopGroups.RemoveAt(groupIndex);
                    }

                    AddInnerLoops(loopGroups, result, points);
                }
            }
        }

        /// <summary>
        /// Builds skirt rings around the outer shapes, one per configured skirt line, each ring
        /// from the one before. The skirt is only created on the first pass, so a line count of
        /// zero or less returns null.
        /// </summary>
        public static IModelSkirt GenerateSkirt(SettingsDB.Models.SessionSet sessionSet, Func<IModelSkirt> createSkirt, List<List<List<ScaledPoint>>> outers)
        {
            IModelSkirt skirt = null;
            var settings = SingletonHolder2975.GetSettings(sessionSet);

            int distance;
            // With a brim, the skirt clears the whole brim first. With distance 400, 3 lines, brim
            // offset 0 and skirt distance 3000, the base distance is 1200 + 3000 = 4200.
            if (settings.BrimEnabled)
            {
                distance = DistanceProvider.GetDistance(settings) * settings.BrimLineCount + settings.BrimOffset.ToUm() + settings.SkirtDistance;
            }
            else
            {
                distance = settings.SkirtDistance;
            }

            int halfSpacing = settings.SkirtLineSpacing / 2;
            // The first ring adds half the line spacing: with spacing 400 it sits 4400 out. Each
            // later ring adds a full 400.
            int offset = distance + halfSpacing;

            for (int lineIndex = 0; lineIndex < settings.SkirtLineCount; lineIndex++)
            {
                skirt ??= createSkirt();

                var lines = new List<List<Segment>>();
                var united = new List<List<List<ScaledPoint>>>();

                // Each area is offset on its own, and the results are unioned, so rings around
                // nearby parts merge where they overlap.
                foreach (var outer in outers)
                {
                    var areas = Optimize.MyOffsetRound(outer, offset, ConstantProvider.GetConstant(2), false).CleanAreas();
                    united = Optimize.UnionAreas(united, areas, false);
                }

                offset = settings.SkirtLineSpacing;
                outers = united;

                foreach (var area in united)
                {
                    // Only the outer contour of each united area becomes a skirt line, since holes
                    // are not outlined.
                    lines.Add(area.FirstOrDefault().ToSegmentLoop(true, ConstantProvider.NumericConstants(2)));
                }

                skirt.Loops.Add(lines);
            }

            return skirt;
        }

        /// <summary>
        /// Returns null when the settings cannot be built or no placement around the model fits.
        /// The factory is only called after both steps succeed.
        /// </summary>
        public static IFiberPreparation GeneratePrimingLine(SettingsDB.Models.SessionSet sessionSet, Func<IFiberPreparation> createPrimingLine, List<List<List<ScaledPoint>>> outers)
        {
            if (!TryCreatePrimingSettings(sessionSet, outers, out var fillSettings))
            {
                return null;
            }

            if (!TryCreatePrimingSegments(fillSettings, out var firstLine, out var secondLine))
            {
                return null;
            }

            var primingLine = createPrimingLine();
            primingLine.FirstLine = firstLine;
            primingLine.SecondLine = secondLine;
            return primingLine;
        }

        /// <summary>
        /// Fails when the session set, the outer shapes or their flattened contours are missing, or
        /// when the bed width or depth is not positive. On success the settings carry the bed size,
        /// the model bounds, the requested line centre, the line Z and fixed sizes from constants.
        /// </summary>
        private static bool TryCreatePrimingSettings(SettingsDB.Models.SessionSet sessionSet, List<List<List<ScaledPoint>>> outers, out FillSettings fillSettings)
        {
            fillSettings = null;

            if (sessionSet == null)
            {
                return false;
            }

            if (outers == null || !outers.Any())
            {
                return false;
            }

            // The contours returned by MakeAHugeMess are what GetBounds measures.
            var contours = PolygonHelper.MakeAHugeMess<List<ScaledPoint>>(outers);
            if (contours == null || !contours.Any())
            {
                return false;
            }

            var bounds = PolygonHelper.GetBounds(contours);

            int bedWidth = sessionSet.Printer.BedWidth.Total.ToUm();
            if (bedWidth <= 0)
            {
                return false;
            }

            int bedDepth = sessionSet.Printer.BedDepth.Total.ToUm();
            if (bedDepth <= 0)
            {
                return false;
            }

            // MinX and MinY hold the bed width and depth. MaxX/StartX and MaxY/StartY hold the
            // model's bounds from GetBounds, and DistanceToModel reads them as lower/upper pairs.
            // EndX and EndY are where the line is centred. Spacing is used as the line's Z.
            fillSettings = new FillSettings
            {
                MinX = bedWidth,
                MinY = bedDepth,
                MaxX = bounds.Item1,
                MaxY = bounds.Item2,
                StartX = bounds.Item3,
                StartY = bounds.Item4,
                EndX = GetPrimingLineX(sessionSet, bedWidth),
                EndY = GetPrimingLineY(sessionSet, bedDepth),
                Spacing = GetPrimingLineZ(sessionSet),
                Offset = ConstantProvider.GetConstant(244),
                Width = ConstantProvider.GetConstant(196),
                Height = ConstantProvider.GetConstant(245),
                Margin = ConstantProvider.GetConstant(88),
                Ratio = ConstantProvider.NumericConstants(218),
            };
            return true;
        }

        /// <summary>
        /// When the configured height equals NumericConstants(54), the material's first-layer
        /// height is used instead.
        /// </summary>
        private static int64 GetPrimingLineZ(SettingsDB.Models.SessionSet sessionSet)
        {
            var settings = SingletonHolder2975.GetSettings(sessionSet);
            return settings.PrimingLineHeight == ConstantProvider.NumericConstants(54)
                ? CompositeFactory.CreateComposite(sessionSet).Material.FirstLayerHeight.Total.ToUm()
                : settings.PrimingLineHeight.ToUm();
        }

        /// <summary>
        /// When the configured X equals NumericConstants(54), the line is centred on the bed: a bed
        /// 220000 wide gives 110000. GetPrimingLineY follows the same rule for depth.
        /// </summary>
        private static int64 GetPrimingLineX(SettingsDB.Models.SessionSet sessionSet, int64 bedWidth)
        {
            var settings = SingletonHolder2975.GetSettings(sessionSet);
            if (settings.PrimingLineX != ConstantProvider.NumericConstants(54))
            {
                return settings.PrimingLineX.ToUm();
            }

            return bedWidth / 2;
        }

        private static int64 GetPrimingLineY(SettingsDB.Models.SessionSet sessionSet, int64 bedDepth)
        {
            var settings = SingletonHolder2975.GetSettings(sessionSet);
            if (settings.PrimingLineY != ConstantProvider.NumericConstants(54))
            {
                return settings.PrimingLineY.ToUm();
            }

            return bedDepth / 2;
        }

        /// <summary>
        /// Tries the four sides in a fixed order: below, above, left, right. The first placement
        /// that passes every check wins. Each attempt resets the out values, so they are null after
        /// a full failure.
        /// </summary>
        private static bool TryCreatePrimingSegments(FillSettings settings, out Segment first, out Segment second)
        {
            first = null;
            second = null;

            if (TryCreateLineBelow(settings, out first, out second))
            {
                return true;
            }

            if (TryCreateLineAbove(settings, out first, out second))
            {
                return true;
            }

            if (TryCreateLineLeft(settings, out first, out second))
            {
                return true;
            }

            if (TryCreateLineRight(settings, out first, out second))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Places the line Offset beyond the model's lower Y bound. The other three sides step
        /// Offset past the matching bound in the same way.
        /// </summary>
        private static bool TryCreateLineBelow(FillSettings settings, out Segment first, out Segment second)
        {
            int64 y = settings.MaxY - settings.Offset;
            return TryCreateHorizontalLine(settings, y, out first, out second);
        }

        private static bool TryCreateLineAbove(FillSettings settings, out Segment first, out Segment second)
        {
            int64 y = settings.StartY + settings.Offset;
            return TryCreateHorizontalLine(settings, y, out first, out second);
        }

        private static bool TryCreateLineLeft(FillSettings settings, out Segment first, out Segment second)
        {
            int64 x = settings.MaxX - settings.Offset;
            return TryCreateVerticalLine(settings, x, out first, out second);
        }

        private static bool TryCreateLineRight(FillSettings settings, out Segment first, out Segment second)
        {
            int64 x = settings.StartX + settings.Offset;
            return TryCreateVerticalLine(settings, x, out first, out second);
        }

        /// <summary>
        /// Builds a horizontal line at height y, centred on EndX and kept on the bed. It has two
        /// touching segments: one Height long from the start, and one from there to the end. Both
        /// segments carry Ratio as their width correction and Spacing as Z. A y outside 0..bed
        /// depth fails at once.
        /// </summary>
        private static bool TryCreateHorizontalLine(FillSettings settings, int64 y, out Segment first, out Segment second)
        {
            first = null;
            second = null;

            if (y < 0 || y > settings.MinY)
            {
                return false;
            }

            if (!TryGetLineRange(settings.EndX, settings.Width, 0, settings.MinX, out var start, out var end))
            {
                return false;
            }

            var firstSegment = new Segment(
                new ScaledPoint(start, y, settings.Spacing),
                new ScaledPoint(start + settings.Height, y, settings.Spacing));
            firstSegment.ExtrusionWidthCorrection = settings.Ratio;

            var secondSegment = new Segment(
                ScaledPointConverter2.CreateScaledPoint(firstSegment),
                new ScaledPoint(end, y, settings.Spacing));
            secondSegment.ExtrusionWidthCorrection = settings.Ratio;

            // The two lengths must add up to exactly Width. For start 70000, Height 5000 and end
            // 130000, that is 5000 + 55000 = 60000. Any other total throws instead of returning
            // false.
            int64 firstLength = Math.Abs(ScaledPointConverter2.CreateScaledPoint(firstSegment).X - firstSegment.StartPoint.X);
            int64 secondLength = Math.Abs(ScaledPointConverter2.CreateScaledPoint(secondSegment).X - secondSegment.StartPoint.X);
            int64 totalLength = firstLength + secondLength;

            if (totalLength != settings.Width)
            {
                throw new InvalidOperationException(
                    $"{StringTable.GetFormatString(41822)}{settings.Width}{StringTable.GetFormatString(41743)}{totalLength}{StringTable.GetFormatString(41733)}");
            }

            if (!IsValidPrimingLine(firstSegment, secondSegment, settings))
            {
                return false;
            }

            first = firstSegment;
            second = secondSegment;
            return true;
        }

        /// <summary>
        /// Vertical counterpart of TryCreateHorizontalLine: centred on EndY within the bed depth,
        /// at x, with the same two-segment split.
        /// </summary>
        private static bool TryCreateVerticalLine(FillSettings settings, int64 x, out Segment first, out Segment second)
        {
            first = null;
            second = null;

            if (x < 0 || x > settings.MinX)
            {
                return false;
            }

            if (!TryGetLineRange(settings.EndY, settings.Width, 0, settings.MinY, out var start, out var end))
            {
                return false;
            }

            var firstSegment = new Segment(
                new ScaledPoint(x, start, settings.Spacing),
                new ScaledPoint(x, start + settings.Height, settings.Spacing));
            firstSegment.ExtrusionWidthCorrection = settings.Ratio;

            var secondSegment = new Segment(
                ScaledPointConverter2.CreateScaledPoint(firstSegment),
                new ScaledPoint(x, end, settings.Spacing));
            secondSegment.ExtrusionWidthCorrection = settings.Ratio;

            if (!IsValidPrimingLine(firstSegment, secondSegment, settings))
            {
                return false;
            }

            first = firstSegment;
            second = secondSegment;
            return true;
        }

        /// <summary>
        /// Centres a span of the given length on center and shifts it inside min..max. Centre 10000
        /// and length 60000 start at -20000, which is moved to 0..60000. Centre 210000 on a 220000
        /// bed gives 180000..240000, which is moved to 160000..220000. It fails for a non-positive
        /// length or a range shorter than the length.
        /// </summary>
        private static bool TryGetLineRange(int64 center, int64 length, int64 min, int64 max, out int64 start, out int64 end)
        {
            start = 0;
            end = 0;

            if (length <= 0)
            {
                return false;
            }

            if (max - min < length)
            {
                return false;
            }

            start = center - length / 2;
            end = start + length;

            if (start < min)
            {
                start = min;
                end = start + length;
            }

            if (end > max)
            {
                end = max;
                start = end - length;
            }

            if (start < min || end > max)
            {
                return false;
            }

            return end - start == length;
        }

        /// <summary>
        /// A placement is accepted only when both segments lie fully on the bed, both keep at least
        /// Offset from the model's bounding box, and the first segment's end equals the second's
        /// start in X, Y and Z.
        /// </summary>
        private static bool IsValidPrimingLine(Segment first, Segment second, FillSettings settings)
        {
            if (first == null || second == null)
            {
                return false;
            }

            if (!IsSegmentInsideBed(first, settings))
            {
                return false;
            }

            if (!IsSegmentInsideBed(second, settings))
            {
                return false;
            }

            if (!IsFarFromModel(first, settings))
            {
                return false;
            }

            if (!IsFarFromModel(second, settings))
            {
                return false;
            }

            if (!AreSegmentsConnected(first, second))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// CreateScaledPoint is used here, as elsewhere in this code, as the segment's end point
        /// for this comparison.
        /// </summary>
        private static bool AreSegmentsConnected(Segment first, Segment second)
        {
            var end = ScaledPointConverter2.CreateScaledPoint(first);
            return end.X == second.StartPoint.X
                && end.Y == second.StartPoint.Y
                && end.Z == second.StartPoint.Z;
        }

        private static bool IsSegmentInsideBed(Segment segment, FillSettings settings)
        {
            return IsPointInsideBed(segment.StartPoint, settings)
                && IsPointInsideBed(ScaledPointConverter2.CreateScaledPoint(segment), settings);
        }

        /// <summary>
        /// The bed spans 0..MinX by 0..MinY, with both edges included.
        /// </summary>
        private static bool IsPointInsideBed(ScaledPoint point, FillSettings settings)
        {
            return point.X >= 0
                && point.Y >= 0
                && point.X <= settings.MinX
                && point.Y <= settings.MinY;
        }

        private static bool IsFarFromModel(Segment segment, FillSettings settings)
        {
            return DistanceToModel(segment, settings) >= settings.Offset;
        }

        /// <summary>
        /// Measures the gap between the segment's bounding box and the model's bounds. When the
        /// boxes overlap on one axis the gap on the other is returned. Otherwise it is the
        /// diagonal: gaps of 3000 and 4000 give 5000. Overlap on both axes gives 0.
        /// </summary>
        private static int64 DistanceToModel(Segment segment, FillSettings settings)
        {
            var end = ScaledPointConverter2.CreateScaledPoint(segment);
            int64 minX = Math.Min(segment.StartPoint.X, end.X);
            int64 maxX = Math.Max(segment.StartPoint.X, end.X);
            int64 minY = Math.Min(segment.StartPoint.Y, end.Y);
            int64 maxY = Math.Max(segment.StartPoint.Y, end.Y);

            int64 distanceX = AxisDistance(minX, maxX, settings.MaxX, settings.StartX);
            int64 distanceY = AxisDistance(minY, maxY, settings.MaxY, settings.StartY);

            if (distanceX == 0)
            {
                return distanceY;
            }

            if (distanceY == 0)
            {
                return distanceX;
            }

            return (int64)Math.Sqrt((double)distanceX * distanceX + (double)distanceY * distanceY);
        }

        /// <summary>
        /// Gap between [min, max] and [rangeMin, rangeMax], or 0 when they overlap or touch. Span
        /// 100..200 against 500..900 gives 300.
        /// </summary>
        private static int64 AxisDistance(int64 min, int64 max, int64 rangeMin, int64 rangeMax)
        {
            if (max < rangeMin)
            {
                return rangeMin - max;
            }

            if (rangeMax < min)
            {
                return min - rangeMax;
            }

            return 0;
        }

        /// <summary>
        /// Carries everything the priming-line placement needs in one object. The bed size, model
        /// bounds and requested centre are set from the session, and the remaining sizes come from
        /// constants. The property names are kept as they stand. What each one holds is given by
        /// TryCreatePrimingSettings and the methods that read it.
        /// </summary>
        internal sealed class FillSettings
        {
            public int64 MinX { get; set; }
            public int64 MinY { get; set; }
            public int64 MaxX { get; set; }
            public int64 MaxY { get; set; }
            public int64 StartX { get; set; }
            public int64 StartY { get; set; }
            public int64 EndX { get; set; }
            public int64 EndY { get; set; }
            /// <summary>
            /// Used as the Z coordinate of every priming-line point.
            /// </summary>
            public int64 Spacing { get; set; }
            /// <summary>
            /// Serves both as the step placed past the model's bounds and as the minimum distance
            /// each segment must keep from them.
            /// </summary>
            public int64 Offset { get; set; }
            public int64 Width { get; set; }
            /// <summary>
            /// Length of the first priming segment along the line, with the second segment covering
            /// the rest of Width.
            /// </summary>
            public int64 Height { get; set; }
            public int64 Margin { get; set; }
            public double Ratio { get; set; }
        }
    }
}

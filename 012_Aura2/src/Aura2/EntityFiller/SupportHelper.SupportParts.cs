/*
 * Builds support regions for a layered print out of 2D polygon sets, using Clipper2 integer paths
 * for the offset, intersect, subtract and union steps. One layer is compared with the next layer's
 * support part data to give two area sets, which go into a LayerBundle. A bundle then becomes a
 * PathLayout piece with a height, length, depth, bucketed points and node paths. Layouts are
 * grouped by their order key within a window and merged. Every stage takes a CancellationToken and
 * checks it between costly geometry operations.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Aura2.Aura.Util.Extensions;
using Aura2.Geometry;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Clipper2Lib;
using Paths64 = Clipper2Lib.Paths64;
using PathsD = Aura2.EntityFiller.TreeGeometry.PathsD;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        private const long ThousandUnits = 1000L;
        private const long TwentyUnits = 20L;
        private const long HundredUnits = 100L;
        private const long TwentyOneUnits = 21L;
        private const long FiveUnits = 5L;
        private const long ThreeUnits = 3L;
        private const long HundredUnitsAlt = 100L;
        private const long TwentyUnitsAlt = 20L;
        private const int TwoHundredFiftySixUnits = 256;
        private const long TenUnits = 10L;
        private const long TwoHundredUnits = 200L;
        private const long TenUnitsAlt = 10L;
        private const double MinimumTreeWidth = 3d;
        private const long MaxAreaLimit = 2000000L;
        private const long HundredUnitsThird = 100L;
        private const long TenThousandUnits = 10000L;

        /// <summary>
        /// Reads a layer's contour paths from its SupportLayerData; both layer builders below use
        /// it to get the current layer's outline.
        /// </summary>
        private static readonly Func<SupportLayerData, List<List<ScaledPoint>>> GetLayerPathsFunc;
        private static readonly ConcurrentDictionary<PathCacheKey, List<PathsD>> PathsCache;
        private static List<List<MinimumSpanningTree>> MinimumSpanningForests;
        private static readonly IEqualityComparer<SupportNode> NodeComparer;
        private static readonly ConcurrentDictionary<(int, bool), List<PathsD>> IntBoolPathsCache;
        private static readonly Lazy<PropertyInfo> ReflectedPropertyFirst;
        private static readonly Lazy<PropertyInfo> PrimaryValueProperty;
        private static readonly Lazy<PropertyInfo> ReflectedPropertyThird;
        private static readonly Lazy<PropertyInfo> FallbackValueProperty;

        private const double MinimumBranchDiameter = 2d;
        private const double MaximumBranchDiameter = 12d;
        private const double BranchTaperRatio = 0.3;
        private const double BranchStepRatio = 0.02;
        private const double BranchSpreadRatio = 0.4;
        private const double BranchOffsetRatio = 0.1;
        private const double BranchMarginUnits = 3d;
        private const double BranchGrowthFactor = 1.2;
        private const double BranchTolerance = 0.005;
        private const double BranchEpsilon = 0.0001;
        private const double BranchMinimumRatio = 0.1;

        /// <summary>
        /// Grows sourceContour by a distance set by factor while keeping it inside targetContour,
        /// and returns the result as nested contours. A large growth is applied as several small
        /// inflate-then-clip steps rather than one big inflation, so growth can only spread through
        /// target area that is already reached, not jump across gaps in it.
        /// </summary>
        internal static List<List<List<ScaledPoint>>> OffsetAndUnionLayers(List<List<List<ScaledPoint>>> sourceContour, List<List<List<ScaledPoint>>> targetContour, double factor, int targetPositiveExp, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            // factor must be finite and not below the lower bound, except for the one special
            // value allowed here; NaN and infinity are rejected.
            if (!double.IsFinite(factor) || (factor < ConstantProvider.NumericConstants(7) && factor != ConstantProvider.NumericConstants(54)))
            {
                throw new ArgumentOutOfRangeException(StringTable.GetFormatString(31004));
            }

            // targetPositiveExp divides the step-count calculation below, so zero or negative
            // values are rejected before they can cause a division by zero or a negative step
            // count.
            if (targetPositiveExp <= 0)
            {
                throw new ArgumentOutOfRangeException(StringTable.GetFormatString(30978));
            }

            Paths64 source = PathConverter3.ToPaths64(sourceContour);

            // An empty source has nothing to grow, so an empty result is returned without
            // converting the target.
            if (source.Count == 0)
            {
                return new List<List<List<ScaledPoint>>>();
            }

            Paths64 target = PathConverter3.ToPaths64(targetContour);

            double scale = ConstantProvider.NumericConstants(71);
            double threshold = ConstantProvider.NumericConstants(10) * scale;
            // A factor below the lower bound can only be the special value let through above, and
            // it is replaced by a fixed default distance.
            double effectiveFactor = factor < ConstantProvider.NumericConstants(7) ? ConstantProvider.NumericConstants(3) : factor;
            double scaledFactor = effectiveFactor * scale;

            // Stepwise growth is used only when the scaled distance is more than twice the first
            // step; otherwise the source is just clipped to the target with no growth.
            if (scaledFactor > threshold + threshold)
            {
                source = PathIntersector3.Intersect(PathInflater5.Inflate(source, threshold, JoinType.Miter, EndType.Polygon, ConstantProvider.NumericConstants(17), ConstantProvider.NumericConstants(7)), target, FillRule.NonZero);
                double remaining = scaledFactor - threshold;
                // The step count is the remaining distance divided by the largest allowed step,
                // rounded up, with a floor from the constant table. For example, a remaining
                // distance of 10 with a step cap of 3 gives ceil(3.33) = 4 steps of 2.5 each,
                // unless the floor is higher. checked makes a huge ratio throw instead of
                // wrapping.
                int steps = Math.Max(ConstantProvider.GetConstant(13), checked((int)Math.Ceiling(remaining / (targetPositiveExp * ConstantProvider.NumericConstants(9)))));
                double stepSize = remaining / steps;

                // The loop stops early once clipping leaves nothing, because further inflation of
                // an empty set does no work.
                for (int i = 0; i < steps && source.Count > 0; i++)
                {
                    token.ThrowIfCancellationRequested();
                    source = PathIntersector3.Intersect(PathInflater5.Inflate(source, stepSize, JoinType.Miter, EndType.Polygon, ConstantProvider.NumericConstants(17), ConstantProvider.NumericConstants(7)), target, FillRule.NonZero);
                }
            }
            else
            {
                source = PathIntersector3.Intersect(source, target, FillRule.NonZero);
            }

            token.ThrowIfCancellationRequested();
            return PathBoundsReader.ToTree(source);
        }

        /// <summary>
        /// Picks one of two distance calculators from the profile mode and insists the result is
        /// positive. A zero or negative width throws instead of being returned.
        /// </summary>
        private static long ComputeMinimumWidth(ProfilePP profilePP, int layerIndex)
        {
            long num = SingletonHolder3415.GetMode(profilePP) > 0 ? DistanceCalculator1.Get(profilePP, layerIndex) : DistanceCalculator2.Get(profilePP, layerIndex);
            if (num <= 0)
            {
                throw new ArgumentOutOfRangeException(StringTable.GetFormatString(31092), StringTable.GetFormatString(31084));
            }

            return num;
        }

        /// <summary>
        /// Returns two area sets for one layer: flat areas, found only when isExhaustiveTop is set,
        /// and travel areas, found only when isTravelSurface is set. Null supportPartData gives two
        /// empty sets; an empty list gives two empty trees.
        /// </summary>
        private static (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>) BuildSupportParts(List<List<ScaledPoint>> baseAreas, IReadOnlyList<SupportPartData> supportPartData, List<List<List<ScaledPoint>>> permittedAreas, int halfPositiveExt, long prevPrintWidth, bool isExhaustiveTop, bool isTravelSurface, CancellationToken token)
        {
            Paths64 flatAreas = PathFactory2.Create();
            Paths64 travelAreas = PathFactory2.Create();
            if (supportPartData == null)
            {
                return (new List<List<List<ScaledPoint>>>(), new List<List<List<ScaledPoint>>>());
            }

            Paths64 basePaths = PathConverter3.ToPaths64(new List<List<List<ScaledPoint>>> { baseAreas });
            Paths64 permitted = PathConverter3.ToPaths64(permittedAreas);
            // With a positive halfPositiveExt the base is grown once here and reused for every
            // part, not re-inflated per item.
            Paths64 grownBase = halfPositiveExt > 0
                ? PathInflater5.Inflate(basePaths, checked((long)halfPositiveExt * (long)ConstantProvider.GetConstant(9)), JoinType.Square, EndType.Polygon, ConstantProvider.NumericConstants(3), ConstantProvider.NumericConstants(7))
                : basePaths;
            // width is the previous print width in path units; checked makes an oversized width
            // throw rather than overflow.
            double width = checked(prevPrintWidth * ConstantProvider.GetConstant(9));
            Paths64 travelBase = isTravelSurface
                ? PathInflater5.Inflate(basePaths, ConstantProvider.NumericConstants(47) * width, JoinType.Square, EndType.Polygon, ConstantProvider.NumericConstants(3), ConstantProvider.NumericConstants(7))
                : PathFactory2.Create();

            foreach (SupportPartData item in supportPartData)
            {
                token.ThrowIfCancellationRequested();
                Paths64 partAreas = PathConverter3.ToPaths64(PartAreaReader.Get(item));

                // Parts with no area are skipped, and so contribute to neither result.
                if (partAreas.Count != 0)
                {
                    Paths64 limitAreas = PathConverter3.ToPaths64(PartLimitReader.Get(item));

                    if (isExhaustiveTop)
                    {
                        // The candidate flat area is the part that lies within the grown base and
                        // the permitted areas.
                        Paths64 flat = PathIntersector3.Intersect(partAreas, grownBase, FillRule.NonZero);
                        flat = PathIntersector3.Intersect(flat, permitted, FillRule.NonZero);

                        if (halfPositiveExt > 0 && flat.Count > 0)
                        {
                            // Growing the candidate, removing the part itself and clipping to the
                            // original base leaves only the band around the part that falls inside
                            // the base.
                            flat = PathInflater5.Inflate(flat, checked((long)halfPositiveExt * (long)ConstantProvider.GetConstant(9)), JoinType.Square, EndType.Polygon, ConstantProvider.NumericConstants(3), ConstantProvider.NumericConstants(7));
                            flat = PathDifference.Subtract(flat, partAreas, FillRule.NonZero);
                            flat = PathIntersector3.Intersect(flat, basePaths, FillRule.NonZero);
                        }

                        flat = PathIntersector3.Intersect(flat, limitAreas, FillRule.NonZero);
                        // The candidate is kept only if an inflation by a multiple of the print
                        // width still leaves any path; candidates that vanish under that offset
                        // are dropped.
                        if (flat.Count > 0 && PathInflater5.Inflate(flat, ConstantProvider.NumericConstants(198) * width, JoinType.Miter, EndType.Polygon, ConstantProvider.NumericConstants(17), ConstantProvider.NumericConstants(7)).Count > 0)
                        {
                            flatAreas = PathUnion.Combine(flatAreas, flat);
                        }
                    }

                    if (isTravelSurface && PartExtraAreaReader.Get(item).Count > 0)
                    {
                        // Travel area is the part minus its extra areas, limited to the grown
                        // travel base and to the part's limit areas, then added to the running
                        // union.
                        Paths64 travel = PathDifference.Subtract(partAreas, PathConverter3.ToPaths64(PartExtraAreaReader.Get(item)), FillRule.NonZero);
                        travel = PathIntersector3.Intersect(travel, travelBase, FillRule.NonZero);
                        travel = PathIntersector3.Intersect(travel, limitAreas, FillRule.NonZero);
                        travelAreas = PathUnion.Combine(travelAreas, travel);
                    }
                }
            }

            return (PathBoundsReader.ToTree(flatAreas), PathBoundsReader.ToTree(travelAreas));
        }

        /// <summary>
        /// Builds the bundle for layers[index] by matching its contour against the following
        /// layer's part data and micro areas. index + 1 must be a valid position, so the last layer
        /// cannot be passed.
        /// </summary>
        private static LayerBundle BuildSupportLayerSet(IReadOnlyList<(SupportLayerData, SupportMicroLayerAreas)> layers, int index, ProfilePP profilePP, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            (SupportLayerData, SupportMicroLayerAreas) current = layers[index];
            (SupportLayerData, SupportMicroLayerAreas) next = layers[index + 1];
            int offset = LayerFiller.Compute(profilePP, LayerCountReader.Get(current.Item1));
            ClassicSupportGenerationMode mode = GenerationModeReader.Get(profilePP);

            (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>) parts = SupportPartsBuilder.Build(
                GetLayerPathsFunc(current.Item1),
                SupportPartReader.Get(next.Item1),
                MicroAreaSource.Get(next.Item2),
                offset,
                ProfileWidthReader.Get(profilePP, LayerOffsetOf.Get(next.Item1)),
                mode != ClassicSupportGenerationMode.RespectCurvature,
                mode != ClassicSupportGenerationMode.IgnoreCurvature,
                token);

            LayerBundle bundle = LayerBundleFactory.Create();
            BundleIndexSetter.Set(bundle, index);
            BundleFirstAreasSetter.Set(bundle, parts.Item1);
            BundleSecondAreasSetter.Set(bundle, parts.Item2);
            return bundle;
        }

        /// <summary>
        /// Turns a bundle into a support piece, or returns null when the bundle is null or invalid,
        /// when both area sets are empty after offsetting and micro-area handling, or when the
        /// computed height is below minimumHeight.
        /// </summary>
        private static PathLayout BuildSupportLayer(IReadOnlyList<(SupportLayerData, SupportMicroLayerAreas)> layers, LayerBundle bundle, ProfilePP profilePP, int minimumHeight, int heightRange, long baseHeight, int offset, long firstSpacing, long secondSpacing, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            if (bundle == null || !BundleValidator.IsValid(bundle))
            {
                return null;
            }

            int layerIndex = LayerIndexer.Get(bundle);
            (SupportLayerData, SupportMicroLayerAreas) layer = layers[layerIndex];
            List<List<List<ScaledPoint>>> outerAreas = SingletonHolder5622.Copy(LayerPathSource.Get(bundle));
            List<List<List<ScaledPoint>>> innerAreas = SingletonHolder5622.Copy(SecondaryPathSource.Get(bundle));

            // Both area sets are offset by the same amount so that outer and inner areas stay
            // consistent.
            if (offset != 0)
            {
                outerAreas = PolygonOffsetter.Offset(outerAreas, offset, 0, true);
                innerAreas = PolygonOffsetter.Offset(innerAreas, offset, 0, true);
            }

            // Micro areas are applied to the outer areas only, and only when the profile option is
            // on and there is a micro area to apply.
            if (SupportAreaOption.Get(profilePP))
            {
                if (MicroAreaSource.Get(layer.Item2).TrueAny())
                {
                    outerAreas = Holder1952.ApplyBooleanArea(outerAreas, MicroAreaSource.Get(layer.Item2), 0, false, true);
                }
            }

            if (!outerAreas.TrueAny() && !innerAreas.TrueAny())
            {
                return null;
            }

            int length = 0;
            int depth = 0;
            long height;

            // A zero baseHeight, or the height mode option being off, lets LayerSpanFinder fill in
            // span, length and depth. Otherwise the height is the layer count above baseHeight,
            // length equals that height and depth stays 0.
            if (baseHeight == 0L)
            {
                int span = 0;
                LayerSpanFinder.Find(layers, layerIndex, baseHeight, ref span, ref length, ref depth);
                height = span;
            }
            else if (HeightModeOption.Get(profilePP))
            {
                height = checked(LayerCountReader2.Get(layer.Item1) - baseHeight);
                length = checked((int)height);
            }
            else
            {
                int span = 0;
                LayerSpanFinder.Find(layers, layerIndex, baseHeight, ref span, ref length, ref depth);
                height = span;
            }

            if (height < minimumHeight)
            {
                return null;
            }

            // Heights below minimumHeight + heightRange are clamped to minimumHeight with length 0
            // and depth minimumHeight. For example, with minimum 5 and range 3, a height of 6
            // gives a piece height of 5, and a height of 9 stays 9.
            int pieceHeight = height < checked((long)minimumHeight + (long)heightRange) ? minimumHeight : checked((int)height);
            if (pieceHeight == minimumHeight)
            {
                length = 0;
                depth = minimumHeight;
            }

            List<List<List<ScaledPoint>>> layerContour = SingletonHolder2865.Wrap(GetLayerPathsFunc(layer.Item1));
            // With the support area option on, the outer contour is the layer contour adjusted by
            // the layer's micro areas; the inner side always uses the plain contour.
            List<List<List<ScaledPoint>>> outerContour = SupportAreaOption.Get(profilePP)
                ? Holder1632.Apply(layerContour, MicroAreaSource.Get(layer.Item2), false)
                : layerContour;

            // The last bucket argument is 0 for the outer side when the option is on, and the
            // constant-table value otherwise; the inner side always uses that constant.
            PathBuckets outerBuckets = PathBucketBuilder.Build(outerAreas, outerContour, firstSpacing, secondSpacing, ProfileValueA.Get(profilePP), ProfileValueB.Get(profilePP), SupportAreaOption.Get(profilePP) ? 0L : (long)ConstantProvider.GetConstant(45), token);
            PathBuckets innerBuckets = PathBucketBuilder.Build(innerAreas, layerContour, firstSpacing, secondSpacing, ProfileValueA.Get(profilePP), ProfileValueB.Get(profilePP), ConstantProvider.GetConstant(45), token);
            // The node paths combine the bucketed points with the area outlines: the outer
            // outlines pass through PathProcessor first, while the inner ones are used as they
            // are.
            Paths64 outerNodes = PathUnion.Combine(PointLoader.Load(outerBuckets), PathProcessor.Process(PathConverter3.ToPaths64(outerAreas), token));
            Paths64 innerNodes = PathUnion.Combine(PointLoader.Load(innerBuckets), PathConverter3.ToPaths64(innerAreas));

            PathLayout piece = SupportPieceFactory.Create();
            PieceKindSetter.Set(piece, default(SupportKind));
            PieceHeightSetter.Set(piece, pieceHeight);
            PieceLengthSetter.Set(piece, length);
            PieceDepthSetter.Set(piece, depth);
            PieceIndexSetter.Set(piece, layerIndex);
            PieceOuterSetter.Set(piece, PointFactory4.Create(outerBuckets));
            PieceInnerSetter.Set(piece, PointFactory4.Create(innerBuckets));
            PieceOuterNodesSetter.Set(piece, PathBoundsReader.ToTree(outerNodes));
            PieceInnerNodesSetter.Set(piece, PathBoundsReader.ToTree(innerNodes));
            PieceOuterAreasSetter.Set(piece, SingletonHolder5622.Copy(outerAreas));
            PieceInnerAreasSetter.Set(piece, SingletonHolder5622.Copy(innerAreas));
            return piece;
        }

        /// <summary>
        /// Drops layouts whose kind fails validation, sorts the rest by order key and merges runs
        /// of keys that fall within window into single layouts. The head of each group goes through
        /// LayoutCloner before other layouts are merged into it.
        /// </summary>
        private static List<PathLayout> FilterAndMergeLayers(IEnumerable<PathLayout> layouts, int startKey, int window, CancellationToken token)
        {
            List<PathLayout> ordered = layouts
                .Where(DelegateCache2.Instance.IsIslandKindValid)
                .OrderBy(DelegateCache2.Instance.GetIslandKey)
                .ToList();
            List<PathLayout> list = new List<PathLayout>();
            int index = 0;

            // A leading layout whose key equals startKey forms a special first group. It takes
            // keys strictly below startKey + window, and its height and depth are then forced to
            // startKey with length 0.
            if (ordered.Count > 0 && ItemOrderKey.Get(ordered[0]) == startKey)
            {
                PathLayout first = LayoutCloner.Clone(ordered[0]);
                long limit = checked((long)startKey + (long)window);
                int next = 1;

                for (; next < ordered.Count && ItemOrderKey.Get(ordered[next]) < limit; next++)
                {
                    token.ThrowIfCancellationRequested();
                    LayoutMerger.Merge(first, ordered[next]);
                }

                PieceHeightSetter.Set(first, startKey);
                PieceLengthSetter.Set(first, 0);
                PieceDepthSetter.Set(first, startKey);
                list.Add(first);
                index = next;
            }

            // Each later group starts at the first layout not yet merged and takes every following
            // key up to and including its own key + window. For example, keys 10, 12, 15, 16 with
            // window 5 and startKey 10 give groups {10, 12} and {15, 16}; with a different
            // startKey they give {10, 12, 15} and {16}.
            while (index < ordered.Count)
            {
                token.ThrowIfCancellationRequested();
                PathLayout group = LayoutCloner.Clone(ordered[index]);
                long groupLimit = checked((long)ItemOrderKey.Get(group) + (long)window);
                int next = index + 1;

                for (; next < ordered.Count && ItemOrderKey.Get(ordered[next]) <= groupLimit; next++)
                {
                    token.ThrowIfCancellationRequested();
                    LayoutMerger.Merge(group, ordered[next]);
                }

                list.Add(group);
                index = next;
            }

            return list;
        }
    }
}

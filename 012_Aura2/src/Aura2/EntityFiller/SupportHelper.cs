/*
 * Builds support pieces and support regions for sliced layers from polygon sets. CreateSupportAt
 * intersects one layer's polygons with a neighbouring layer's polygons and with the outer and
 * inner paths. It trims the result and fixes a vertical top and bottom, either from a fixed span
 * or from LayerRangeCalculator. It then moves that range to meet already-placed pieces and records
 * everything on a new PathLayout. The BuildSupportRegions overloads convert polygon lists to
 * Paths64 and hand them to SupportCalculator. BuildSupportRegionsFromPathsWithStyle checks its
 * arguments, then takes an inset intersection, builds a grid mask, and writes grown outlines,
 * holes and their bounds into a PathBuckets. The path helpers clone, inflate, simplify and strip
 * collinear points from Path64 lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Clipper2Lib;
using Aura2.Aura.Util.Extensions;
using Aura2.Geometry;
using Aura2.SettingsDB.Enums;
using Aura2.Aura.Models.Enums;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        /// <summary>
        /// Returns null when the two layers give no boolean area, or when neither the outer nor the
        /// inner combination has content. layers[index] and the neighbouring entry read on the next
        /// lines must both be valid indexes, so callers must leave room after index. When
        /// heightRange exceeds a constant, existingPieces is scanned to move top (and sometimes
        /// bottom). A range whose final top-bottom distance differs from span throws.
        /// </summary>
        private static PathLayout CreateSupportAt(
            IReadOnlyList<(SupportLayerData, SupportMicroLayerAreas)> layers, int index,
            Paths64 outerPaths, Paths64 innerPaths,
            IReadOnlyList<PathLayout> existingPieces,
            bool includeOuter, long heightRange, int baseOffset, int gap,
            bool useExactHeight, long trimDistance, CancellationToken ct)
        {
            // Initialised because top and bottom are passed by ref to LayerRangeCalculator below,
            // which needs definitely assigned variables.
            int height = default, top = default, bottom = default;
            ct.ThrowIfCancellationRequested();

            var current = SingletonHolder2865.GroupPolygons(GetLayerPathsFunc(layers[index].Item1));
            var next = SingletonHolder2865.GroupPolygons(
                GetLayerPathsFunc(layers[index + ConstantProvider.GetConstant(0)].Item1));
            // The boolean area of this layer and its neighbour is the region every later step
            // works within. With no area there is nothing to support.
            var area = Holder1952.ApplyBooleanArea(current, next, ConstantProvider.GetConstant(3),
                ConstantProvider.GetConstant(3) != 0, ConstantProvider.GetConstant(0) != 0);
            if (!area.TrueAny())
            {
                return null;
            }

            // With includeOuter false, the outer part starts empty, so only the inner combination
            // can make the piece non-null.
            var outer = includeOuter
                ? LayerListCombiner.Combine(area, PathBoundsReader.Read(outerPaths))
                : new List<List<List<ScaledPoint>>>();
            var inner = LayerListCombiner.Combine(area, PathBoundsReader.Read(innerPaths));
            if (!outer.TrueAny() && !inner.TrueAny())
            {
                return null;
            }

            // checked cast: a trimDistance outside the int range throws OverflowException before
            // any trimming happens.
            int trim = checked((int)trimDistance);
            height = LayerCountReader2.Read(layers[index].Item1);
            outer = PolygonTrimmer.Trim(outer, trim);
            inner = PolygonTrimmer.Trim(inner, trim);

            int span;
            // Exact-height mode: span is the layer count plus at least the constant floor taken by
            // Math.Max, and the range begins at baseOffset. For example, height 10, heightRange 4
            // (above the floor) and baseOffset 2 give span 14, bottom 2 and top 16.
            if (heightRange != 0L && useExactHeight)
            {
                span = checked((int)(height + Math.Max((long)ConstantProvider.GetConstant(3), heightRange)));
                bottom = baseOffset;
                top = checked(span + baseOffset);
            }
            else
            {
                // Otherwise the range comes from the layer table, and span is whatever distance it
                // yields. The check further down then compares against this value.
                LayerRangeCalculator.Calculate(layers, index, heightRange, ref top, ref bottom);
                span = checked(top - bottom);
            }

            if (heightRange > ConstantProvider.GetConstant(3))
            {
                // The loop stops at the first piece whose key reaches top + gap plus a constant,
                // so the early break treats existingPieces as ordered by ItemOrderKey. A piece
                // whose key falls inside the window below that limit snaps top to its key.
                foreach (var existing in existingPieces)
                {
                    if (ItemOrderKey.Get(existing) >= (long)top + (long)gap + ConstantProvider.GetConstant(0))
                    {
                        break;
                    }

                    if (ItemOrderKey.Get(existing) > (long)top - (long)gap - ConstantProvider.GetConstant(0))
                    {
                        int shift = checked(top - ItemOrderKey.Get(existing));
                        // When top moves down by shift, bottom moves down by the same amount so
                        // the span is kept. If that would bring bottom to gap or below, this piece
                        // is skipped and the next one is tried instead.
                        if (shift > ConstantProvider.GetConstant(3))
                        {
                            if (bottom - shift <= gap)
                            {
                                continue;
                            }

                            bottom = checked(bottom - shift);
                        }

                        top = ItemOrderKey.Get(existing);
                        break;
                    }
                }
            }

            // Guards the invariant that snapping never changes the range length. A top that is
            // lowered without a matching bottom move (shift not above the constant) makes this
            // throw.
            if (checked(top - bottom) != span)
            {
                throw new InvalidOperationException(global::StringTable.GetFormatString(30765));
            }

            // The piece records top, the layer count as length, bottom as depth, the source index,
            // and the trimmed outer and inner sets with their collected nodes.
            var piece = SupportPieceFactory.Create();
            PieceKindSetter.Set(piece, (SupportKind)ConstantProvider.GetConstant(0));
            PieceHeightSetter.Set(piece, top);
            PieceLengthSetter.Set(piece, height);
            PieceDepthSetter.Set(piece, bottom);
            PieceIndexSetter.Set(piece, index);
            PieceOuterSetter.Set(piece, outer);
            PieceInnerSetter.Set(piece, inner);
            PieceOuterNodesSetter.Set(piece, SingletonHolder5622.CollectNodes(outer));
            PieceInnerNodesSetter.Set(piece, SingletonHolder5622.CollectNodes(inner));
            return piece;
        }

        /// <summary>
        /// Skips the offsetter when TrueAny reports no content and returns a new empty list
        /// instead.
        /// </summary>
        private static List<List<List<ScaledPoint>>> PrepareSupportPolygons(List<List<List<ScaledPoint>>> contour, int offset)
        {
            if (!contour.TrueAny())
            {
                return new List<List<List<ScaledPoint>>>();
            }

            return PolygonOffsetter.Offset(contour, offset, ConstantProvider.GetConstant(3),
                ConstantProvider.GetConstant(0) != 0);
        }

        /// <summary>
        /// Returns the range of the layer chosen by walking from index toward the list start while
        /// summing thicknesses until heightRange is reached. With heightRange 0 it uses the layer
        /// at index itself and sets bottom to its top minus its thickness.
        /// </summary>
        private static void FindLayerHeightRangeBackward(
            IReadOnlyList<(SupportLayerData, SupportMicroLayerAreas)> layers, int index,
            long heightRange, out int top, out int bottom, out int thickness)
        {
            if (heightRange == 0L)
            {
                var layer = layers[index].Item1;
                top = LayerCountReader2.Read(layer);
                thickness = LayerCountReader.Read(layer);
                bottom = checked(top - thickness);
                return;
            }

            long accumulated = ConstantProvider.GetConstant(3);
            int cursor = index;
            int found = cursor;
            // found holds the last layer whose thickness was added, so accumulated always includes
            // layers[found].
            for (; cursor >= ConstantProvider.GetConstant(3) && accumulated < heightRange;
                 cursor -= ConstantProvider.GetConstant(0))
            {
                found = cursor;
                accumulated = checked(accumulated + LayerCountReader.Read(layers[cursor].Item1));
            }

            int lastThickness = LayerCountReader.Read(layers[found].Item1);
            // Steps back by one layer when leaving out the last thickness lands closer to
            // heightRange. For example, heightRange 100 with accumulated 130 after a 40-thick
            // layer gives |90-100| = 10 against |130-100| = 30, so found moves back toward index.
            if (found + ConstantProvider.GetConstant(0) < layers.Count &&
                Math.Abs(accumulated - lastThickness - heightRange) < Math.Abs(accumulated - heightRange))
            {
                found += ConstantProvider.GetConstant(0);
            }

            // Reads the neighbour of found in the walk direction, falling back to found itself
            // when found is already at the limit constant.
            int lowerIndex = found > ConstantProvider.GetConstant(3) ? found - ConstantProvider.GetConstant(0) : found;
            var lower = layers[lowerIndex].Item1;
            top = LayerCountReader2.Read(lower);
            thickness = LayerCountReader.Read(lower);
            bottom = checked(top - thickness);
        }

        /// <summary>
        /// Mirror of the backward search, starting one step past index. It reports only top and
        /// thickness, with no bottom. start must be a valid index even when heightRange is 0.
        /// </summary>
        private static void FindLayerHeightRangeForward(
            IReadOnlyList<(SupportLayerData, SupportMicroLayerAreas)> layers, int index,
            long heightRange, out int top, out int thickness)
        {
            int start = index + ConstantProvider.GetConstant(0);
            if (heightRange == 0L)
            {
                var layer = layers[start].Item1;
                top = LayerCountReader2.Read(layer);
                thickness = LayerCountReader.Read(layer);
                return;
            }

            long accumulated = ConstantProvider.GetConstant(3);
            int cursor = start;
            int found = cursor;
            for (; cursor < layers.Count && accumulated < heightRange; cursor += ConstantProvider.GetConstant(0))
            {
                found = cursor;
                accumulated = checked(accumulated + LayerCountReader.Read(layers[cursor].Item1));
            }

            int lastThickness = LayerCountReader.Read(layers[found].Item1);
            // Same closer-fit test as the backward walk, stepping found back toward start. It is
            // guarded by a lower limit rather than layers.Count.
            if (found > ConstantProvider.GetConstant(3) &&
                Math.Abs(accumulated - lastThickness - heightRange) < Math.Abs(accumulated - heightRange))
            {
                found -= ConstantProvider.GetConstant(0);
            }

            // Picks the layer one step beyond found, but stays on found when that step would pass
            // the end of the list.
            int upperIndex = found + ConstantProvider.GetConstant(0) < layers.Count
                ? found + ConstantProvider.GetConstant(0)
                : found;
            var upper = layers[upperIndex].Item1;
            top = LayerCountReader2.Read(upper);
            thickness = LayerCountReader.Read(upper);
        }

        /// <summary>
        /// Converts both nested polygon lists to Paths64 and asks SupportCalculator for regions
        /// with the constant default style.
        /// </summary>
        internal static PathBuckets BuildSupportRegions(
            List<List<List<ScaledPoint>>> supportPolygons, List<List<List<ScaledPoint>>> contourPolygons,
            long spacing, long width, double inset, long offset = 0L, CancellationToken ct = default)
        {
            return SupportCalculator.Calculate(PathConverter3.ToPaths(supportPolygons),
                PathConverter3.ToPaths(contourPolygons), spacing, width, inset,
                (NormalSupportStyle)ConstantProvider.GetConstant(0), offset, ct);
        }

        /// <summary>
        /// Same as BuildSupportRegions, except the caller's style is passed through unchanged.
        /// </summary>
        internal static PathBuckets BuildSupportRegionsWithStyle(
            List<List<List<ScaledPoint>>> supportPolygons, List<List<List<ScaledPoint>>> contourPolygons,
            long spacing, long width, double inset, NormalSupportStyle style, long offset = 0L,
            CancellationToken ct = default)
        {
            return SupportCalculator.Calculate(PathConverter3.ToPaths(supportPolygons),
                PathConverter3.ToPaths(contourPolygons), spacing, width, inset, style, offset, ct);
        }

        private static PathBuckets BuildSupportRegionsFromPaths(
            Paths64 support, Paths64 contour, long spacing, long width, double inset, long offset = 0L,
            CancellationToken ct = default)
        {
            return SupportCalculator.Calculate(support, contour, spacing, width, inset,
                (NormalSupportStyle)ConstantProvider.GetConstant(0), offset, ct);
        }

        /// <summary>
        /// Argument checks run before the empty-support check, so a non-positive spacing or width
        /// throws even when support is null or empty. The checks also run in order: spacing first,
        /// then width, then style.
        /// </summary>
        private static PathBuckets BuildSupportRegionsFromPathsWithStyle(
            Paths64 support, Paths64 contour, long spacing, long width, double inset,
            NormalSupportStyle style, long offset = 0L, CancellationToken ct = default)
        {
            ct.ThrowIfCancellationRequested();
            if (spacing <= ConstantProvider.GetConstant(3))
            {
                throw new ArgumentOutOfRangeException(global::StringTable.GetFormatString(25987));
            }

            if (width <= ConstantProvider.GetConstant(3))
            {
                throw new ArgumentOutOfRangeException(global::StringTable.GetFormatString(26075));
            }

            // A default style is replaced by the constant default, after which only two style
            // values are accepted and any other throws.
            if (style == default(NormalSupportStyle))
            {
                style = (NormalSupportStyle)ConstantProvider.GetConstant(0);
            }

            if ((int)style != ConstantProvider.GetConstant(0) && (int)style != ConstantProvider.GetConstant(5))
            {
                throw new ArgumentOutOfRangeException(global::StringTable.GetFormatString(25919));
            }

            // checked multiplication: very large spacing or width throws OverflowException instead
            // of wrapping.
            long scaledSpacing = checked(spacing * ConstantProvider.GetConstant(9));
            long scaledWidth = checked(width * ConstantProvider.GetConstant(9));
            if (support == null || support.Count == 0)
            {
                return EmptySupportRegions.Create();
            }

            // The direct style skips the inset, grid and mask steps entirely, and it receives the
            // unscaled width.
            if ((int)style == ConstantProvider.GetConstant(5))
            {
                return DirectSupportRegions.Create(support, contour, offset, width, ct);
            }

            // Both inputs are shrunk by inset here and the computed outlines and holes are grown
            // by the same inset later. The intersection and grid work therefore run on an inner
            // version of the geometry.
            Paths64 shrunkSupport = PathOffsetter4.Offset(support, -inset);
            Paths64 shrunkContour = PathOffsetter4.Offset(contour, -inset);
            // The extra offset is applied to the contour only, and only when it is non-zero and
            // the shrunk contour has more paths than the constant limit.
            if (offset != 0L && shrunkContour.Count > ConstantProvider.GetConstant(3))
            {
                shrunkContour = PathInflater5.Inflate(shrunkContour, offset,
                    (JoinType)ConstantProvider.GetConstant(3), (EndType)ConstantProvider.GetConstant(3),
                    ConstantProvider.NumericConstants(3), ConstantProvider.NumericConstants(7));
            }

            Paths64 overlap = PathIntersector3.Intersect(shrunkSupport, shrunkContour,
                (FillRule)ConstantProvider.GetConstant(0));
            overlap = PathCleaner.Clean(overlap);
            if (overlap.Count == 0)
            {
                return EmptySupportRegions.Create();
            }

            GridInfo grid = SupportPrepassBuilder.Build(overlap, shrunkContour, scaledSpacing, scaledWidth, ct);
            byte[] mask = PrepassSerializer.Serialize(grid);
            // An empty region set is returned when no mask byte passes the threshold predicate,
            // which avoids both area computations.
            if (!mask.Any(DelegateCache2.Instance.IsByteAboveThreshold))
            {
                return EmptySupportRegions.Create();
            }

            // Outlines and holes come from the same grid, contour and overlap, differing only in
            // their distance argument. For outlines that argument is the scaled width divided by a
            // constant plus a further constant.
            Paths64 outlines = SupportAreaComputer.Compute(grid, shrunkContour, overlap,
                scaledWidth / ConstantProvider.NumericConstants(3) + ConstantProvider.NumericConstants(23), ct);
            Paths64 holes = SupportAreaComputer.Compute(grid, shrunkContour, overlap,
                ConstantProvider.NumericConstants(199), ct);
            Paths64 grownOutlines = PathOffsetter4.Offset(outlines, inset);
            Paths64 grownHoles = PathOffsetter4.Offset(holes, inset);

            // Outline and hole paths are written first, then bounds read from each grown set.
            PathBuckets regions = EmptySupportRegions.Create();
            OutlineWriter.Write(regions, grownOutlines);
            HoleWriter.Write(regions, grownHoles);
            BoundsWriter.Write(regions, PathBoundsReader.Read(grownOutlines));
            DepthWriter.Write(regions, PathBoundsReader.Read(grownHoles));
            return regions;
        }

        /// <summary>
        /// Null input gives a new empty collection. Otherwise each path is mapped through the
        /// cached clone delegate into a new list.
        /// </summary>
        private static Paths64 ClonePaths(Paths64 paths)
        {
            if (paths != null)
            {
                return PathListFactory.Create(
                    paths.Select<Path64, Path64>(DelegateCache2.Instance.ClonePath));
            }

            return PathFactory2.Create();
        }

        /// <summary>
        /// Cancellation is checked first, even for empty input. Null or empty paths return a new
        /// empty collection, and otherwise every path is inflated by one fixed constant amount.
        /// </summary>
        private static Paths64 InflatePaths(Paths64 paths, CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();
            if (paths == null || paths.Count == 0)
            {
                return PathFactory2.Create();
            }

            return PathInflater5.Inflate(paths, ConstantProvider.NumericConstants(27),
                (JoinType)ConstantProvider.GetConstant(3), (EndType)ConstantProvider.GetConstant(3),
                ConstantProvider.NumericConstants(3), ConstantProvider.NumericConstants(7));
        }

        /// <summary>
        /// Null input returns an empty list, not null. Paths shorter than the minimum count are
        /// dropped before simplifying, and again if simplifying brings them below that count.
        /// </summary>
        internal static Paths64 SimplifyPaths(Paths64 outlines)
        {
            var stripped = PathFactory2.Create();
            if (outlines == null)
            {
                return stripped;
            }

            foreach (var path in outlines)
            {
                if (path == null || path.Count < ConstantProvider.GetConstant(8))
                {
                    continue;
                }

                var strippedPath = PathBuilder.Copy(path);
                PathSimplifier5.Simplify(strippedPath);

                if (strippedPath.Count >= ConstantProvider.GetConstant(8))
                {
                    stripped.Add(strippedPath);
                }
            }

            return stripped;
        }

        /// <summary>
        /// Compacts the path in place: read scans forward and write marks the last kept point, and
        /// a point is kept only when it is not collinear with the last kept point and its
        /// successor.
        /// </summary>
        private static void RemoveCollinearPoints(Path64 path)
        {
            if (path.Count < ConstantProvider.GetConstant(8))
            {
                return;
            }

            // Forward pass: remove current point if it is collinear with previous and next.
            int write = ConstantProvider.GetConstant(0);
            int read;
            for (read = ConstantProvider.GetConstant(0); read + ConstantProvider.GetConstant(0) < path.Count;
                 read += ConstantProvider.GetConstant(0))
            {
                if (!CollinearityChecker.IsCollinear(path[write - ConstantProvider.GetConstant(0)], path[read],
                        path[read + ConstantProvider.GetConstant(0)]))
                {
                    if (write < read)
                    {
                        path[write] = path[read];
                    }

                    write += ConstantProvider.GetConstant(0);
                }
            }

            // Moves the final original point into the slot after the kept run, then cuts off
            // everything past it.
            write += ConstantProvider.GetConstant(0);
            if (write < path.Count)
            {
                path[write - ConstantProvider.GetConstant(0)] = path[path.Count - ConstantProvider.GetConstant(0)];
                path.RemoveRange(write, path.Count - write);
            }

            // Handle degenerate front/back collinear points.
            while (path.Count >= ConstantProvider.GetConstant(8) &&
                   CollinearityChecker.IsCollinear(path[path.Count - ConstantProvider.GetConstant(5)],
                       path[path.Count - ConstantProvider.GetConstant(0)], path[ConstantProvider.GetConstant(3)]))
            {
                path.RemoveAt(path.Count - ConstantProvider.GetConstant(0));
            }

            // Because the path is closed, points on either side of the seam can still be
            // collinear. These loops drop the last point, then the first, while the path keeps the
            // minimum count.
            while (path.Count >= ConstantProvider.GetConstant(8) &&
                   CollinearityChecker.IsCollinear(path[path.Count - ConstantProvider.GetConstant(0)],
                       path[ConstantProvider.GetConstant(3)], path[ConstantProvider.GetConstant(0)]))
            {
                path.RemoveAt(ConstantProvider.GetConstant(3));
            }
        }
    }
}

/*
 * Builds sparse infill made of bands of parallel lines, laid out as a grid, triangle or
 * tri-hexagon pattern, plus the path helpers that feed and finish that work.
 * GenerateNonCrossingSparseMultiLine checks its inputs and derives a band width and a cell size
 * from spacing, line count and density. It then builds a pattern that covers the part's bounding
 * box, rotates it about the box centre and hands it to MultiLineAdjuster with the sparse areas.
 * The other helpers cover the surrounding steps: the Generate*Lines methods lay out rows of cells
 * as polylines, and the path helpers offset paths into rings, close paths, merge and shrink areas,
 * and cut paths into segment chains that copy a template segment.
 */
using System.Collections.Generic;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        /// <summary>
        /// Result is built from the original paths each time, never from the previous ring. When a
        /// bitwise test on the clamped ring count passes, the original paths with enough points are
        /// copied in first, and the first offset is one step. Otherwise the first offset is the
        /// step scaled by a constant. With first offset f and step s, ring k is inflated by f +
        /// k*s, so rings sit s apart and rounding does not build up from ring to ring.
        /// </summary>
        private static PathsD OffsetInfillPaths(PathsD paths, long offsetUM, int ringCount)
        {
            PathsD result = PathsFactory2.Create((PathKind)ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3));
            // Bad input returns the empty collection created above, not null, so callers can count
            // the result without a null check.
            if (paths == null || PathsCounter.Count(paths) == 0 || offsetUM <= ConstantProvider.GetConstant(3))
            {
                return result;
            }
            // The same clamped value drives both the copy-originals test and the number of
            // inflation steps below.
            int rings = System.Math.Clamp(ringCount, ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(2));
            if ((rings & ConstantProvider.GetConstant(0)) != 0)
            {
                // Manual enumerator with Dispose in finally, equivalent to a foreach over the
                // paths.
                IEnumerator<PathD> enumerator = PathEnumeratorFactory.GetEnumerator(paths);
                try
                {
                    while (enumerator.MoveNext())
                    {
                        PathD path = enumerator.Current;
                        // Only the copied originals are filtered by point count; the inflation
                        // loop below offsets every input path.
                        if (PathCounter.Count(path) >= ConstantProvider.GetConstant(5))
                        {
                            PathsAppender.Add(result, LegacyPathConverter.Convert(path, (PathKind)ConstantProvider.GetConstant(3)));
                        }
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        enumerator.Dispose();
                    }
                }
            }
            int offsetSteps = rings / ConstantProvider.GetConstant(5);
            // Converts offsetUM into the units of the double-precision paths, so it can be
            // combined with inflation deltas.
            double step = UnitConverter.Convert(offsetUM);
            double firstOffset = (rings & ConstantProvider.GetConstant(0)) == 0 ? step * ConstantProvider.NumericConstants(16) : step;
            for (int ring = ConstantProvider.GetConstant(3); ring < offsetSteps; ring += ConstantProvider.GetConstant(0))
            {
                double delta = firstOffset + ring * step;
                // Each ring inflates the unmodified input paths, so one bad ring cannot distort
                // the next.
                PathsD inflated = InfillLineBuilder2.Inflate(paths, delta, (InfillJoinType)ConstantProvider.GetConstant(0), (InfillEndType)ConstantProvider.GetConstant(5), FillOptions.GetDefault(), ConstantProvider.GetConstant(18), ConstantProvider.NumericConstants(3));
                HoleAppender.AddRange(result, SegmentPathConverter2.Convert(inflated));
            }
            return result;
        }

        /// <summary>
        /// Adds up the length of every segment through a cached delegate; an empty sequence gives
        /// 0, and Enumerable.Sum throws on a null sequence.
        /// </summary>
        private static double SumSegmentLengths(System.Collections.Generic.IEnumerable<Segment> segments)
        {
            System.Func<Segment, double> selector = new System.Func<Segment, double>(DelegateCache.Instance.GetSegmentLength);
            return System.Linq.Enumerable.Sum<Segment>(segments, selector);
        }

        /// <summary>
        /// Despite its name, this removes no points. It drops paths below a minimum point count,
        /// converts the rest to the result's path kind and closes each open path by appending its
        /// first point.
        /// </summary>
        private static PathsD SimplifyPaths(PathsD paths)
        {
            PathsD result = PathsFactory2.Create((PathKind)ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3));
            IEnumerator<PathD> enumerator = PathEnumeratorFactory.GetEnumerator(paths);
            try
            {
                while (enumerator.MoveNext())
                {
                    PathD path = enumerator.Current;
                    if (PathCounter.Count(path) < ConstantProvider.GetConstant(8))
                    {
                        continue;
                    }
                    PathD converted = LegacyPathConverter.Convert(path, (PathKind)ConstantProvider.GetConstant(3));
                    PointD first = PathPointAccessor.GetPoint(converted, ConstantProvider.GetConstant(3));
                    // Reads the final point so it can be compared with the first for the closing
                    // check.
                    PointD last = PathPointAccessor.GetPoint(converted, PathCounter.Count(converted) - ConstantProvider.GetConstant(0));
                    // Already-closed paths are left as they are, so they never get a duplicate
                    // closing point.
                    if (PointComparer.NotEqual(first, last))
                    {
                        PathAppender.Add(converted, PathPointAccessor.GetPoint(converted, ConstantProvider.GetConstant(3)));
                    }
                    PathsAppender.Add(result, converted);
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// Empty input, a missing bounding box, non-positive spacing or percent, or too small a
        /// line count all return a new empty list rather than null.
        /// </summary>
        public virtual System.Collections.Generic.List<System.Collections.Generic.List<Segment>> GenerateNonCrossingSparseMultiLine(System.Collections.Generic.IReadOnlyList<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>> sparseAreas, BoundingBox partBoundingBox, long lineSpacingUM, double infillPercent, double infillAngleDegree, int layerIndex, int lineCount, SparseMultiLinePattern pattern)
        {
            if (sparseAreas == null || sparseAreas.Count == 0 || partBoundingBox == null || lineSpacingUM <= ConstantProvider.GetConstant(3) || infillPercent <= ConstantProvider.NumericConstants(7) || lineCount <= ConstantProvider.GetConstant(0))
            {
                return new List<List<Segment>>();
            }
            // lineGroupSize lines, each lineSpacingUM apart, make up one band, so bandWidth is the
            // band's total width.
            int lineGroupSize = System.Math.Clamp(lineCount, ConstantProvider.GetConstant(5), ConstantProvider.GetConstant(2));
            // Cell size is inversely proportional to density: doubling the density halves every
            // cell, so more bands fit in the same area. Grid uses a different square-root factor
            // from the other patterns.
            double density = PercentScaler.Scale(infillPercent);
            double bandWidth = (double)lineSpacingUM * (double)lineGroupSize;
            double cellSize = pattern == SparseMultiLinePattern.Grid
                ? ConstantProvider.NumericConstants(3) * bandWidth / density * System.Math.Sqrt(ConstantProvider.NumericConstants(3))
                : ConstantProvider.NumericConstants(3) * bandWidth / density * System.Math.Sqrt(ConstantProvider.NumericConstants(17));
            // A zero density makes the division above infinite, and NaN also fails IsFinite;
            // either case gives an empty result instead of a degenerate pattern.
            if (!double.IsFinite(cellSize) || cellSize <= ConstantProvider.NumericConstants(7))
            {
                return new List<List<Segment>>();
            }
            // The bounding box's diagonal becomes the pattern extent, so the pattern covers the
            // box at any rotation about its centre. For example, a 30 by 40 box gives a diagonal
            // of 50.
            Aura2.Geometry.ScaledPoint center = OffsetCalculator.GetCenter(partBoundingBox);
            double width = SingletonHolder4275.GetMax(partBoundingBox).X - SingletonHolder4265.GetMin(partBoundingBox).X;
            double height = SingletonHolder4275.GetMax(partBoundingBox).Y - SingletonHolder4265.GetMin(partBoundingBox).Y;
            double diagonal = System.Math.Sqrt(width * width + height * height);
            List<List<Segment>> patternLines;
            // A pattern value with no case gives an empty line set, which still passes through
            // rotation and adjustment.
            switch (pattern)
            {
                case SparseMultiLinePattern.Grid:
                    patternLines = GridPatternBuilder.Build(center, diagonal, bandWidth, cellSize, layerIndex);
                    break;
                case SparseMultiLinePattern.Triangles:
                    patternLines = TrianglePatternBuilder.Build(center, diagonal, bandWidth, cellSize, layerIndex);
                    break;
                case SparseMultiLinePattern.TriHexagon:
                    patternLines = HexagonPatternBuilder.Build(center, diagonal, bandWidth, cellSize, layerIndex);
                    break;
                default:
                    patternLines = new List<List<Segment>>();
                    break;
            }
            // The final angle is the requested angle plus a pattern-specific offset, with Grid
            // using a different offset from the other patterns.
            double angle = infillAngleDegree + (pattern == SparseMultiLinePattern.Grid ? ConstantProvider.NumericConstants(146) : ConstantProvider.NumericConstants(58));
            PatternRotator.Rotate(patternLines, center, angle);
            // The rotated pattern, together with the areas, spacing and group size, goes to
            // MultiLineAdjuster, whose return value is the method's result.
            return MultiLineAdjuster.Adjust(this, sparseAreas, patternLines, lineSpacingUM, lineGroupSize);
        }

        /// <summary>
        /// Lays out rows halfCell apart, each row a single zigzag polyline with five points per
        /// cell, and mirrors every other row within halfCell. Start and end are snapped to whole
        /// cells around ±extent. For example, with extent 25 and cellSize 10, start is -30 and end
        /// is 30, so x takes six cell positions and each row has 30 points.
        /// </summary>
        private static System.Collections.Generic.List<System.Collections.Generic.List<Segment>> GenerateGridLines(Aura2.Geometry.ScaledPoint origin, double extent, double bandWidth, double cellSize, int layerIndex)
        {
            double halfCell = cellSize * ConstantProvider.NumericConstants(16);
            // rise is how far the raised part of each cell climbs above the band's centre line; it
            // shrinks as bandWidth grows.
            double rise = halfCell - bandWidth;
            double start = System.Math.Floor(-extent / cellSize) * cellSize;
            double end = System.Math.Ceiling(extent / cellSize) * cellSize;
            List<List<Segment>> result = new List<List<Segment>>();
            // Flip state starts from a constant and is toggled after each row, so neighbouring
            // rows mirror each other.
            bool flipped = ConstantProvider.GetConstant(3) != 0;
            double rowOffset = start;
            while (rowOffset < end)
            {
                List<Aura2.Geometry.ScaledPoint> points = new List<Aura2.Geometry.ScaledPoint>();
                for (double x = start; x < end; x += cellSize)
                {
                    points.Add(PointFactory2.Create(x, bandWidth * ConstantProvider.NumericConstants(16)));
                    points.Add(PointFactory2.Create(x + bandWidth * ConstantProvider.NumericConstants(16), bandWidth * ConstantProvider.NumericConstants(16)));
                    points.Add(PointFactory2.Create(x + bandWidth * ConstantProvider.NumericConstants(16) + rise, bandWidth * ConstantProvider.NumericConstants(16) + rise));
                    points.Add(PointFactory2.Create(x + bandWidth * ConstantProvider.NumericConstants(59) + rise, bandWidth * ConstantProvider.NumericConstants(16) + rise));
                    points.Add(PointFactory2.Create(x + cellSize - bandWidth * ConstantProvider.NumericConstants(16), bandWidth * ConstantProvider.NumericConstants(16)));
                }
                for (int index = ConstantProvider.GetConstant(3); index < points.Count; index += ConstantProvider.GetConstant(0))
                {
                    Aura2.Geometry.ScaledPoint point = points[index];
                    // Mirroring within halfCell keeps a flipped row inside the same vertical slot
                    // as an unflipped one.
                    double localY = flipped ? halfCell - point.Y : point.Y;
                    double px = origin.X + point.X;
                    double py = origin.Y + localY + rowOffset;
                    // When a bitwise test on layerIndex passes, the point's x and y offsets from
                    // origin are swapped. This mirrors the row across the diagonal through origin,
                    // so those layers run transposed.
                    if ((layerIndex & ConstantProvider.GetConstant(0)) != 0)
                    {
                        // The new x is held in a temporary because py is overwritten on the next
                        // line.
                        double swappedX = origin.X + py - origin.Y;
                        py = origin.Y + px - origin.X;
                        px = swappedX;
                    }
                    points[index] = PointFactory2.Create(px, py);
                }
                SegmentListAppender.AddPolyline(result, points);
                flipped = !flipped;
                // Rows advance by halfCell, so consecutive rows sit half a cell apart in their
                // local frame.
                rowOffset += halfCell;
            }
            return result;
        }

        /// <summary>
        /// Each row adds a straight baseline across the full x range, then a zigzag of five points
        /// per cell with feet at bandWidth and peaks at rowHeight minus bandWidth. The zigzag is
        /// mirrored on alternate rows. The x and row ranges are symmetric about origin: extent 25
        /// with cellSize 10 gives x from -30 to 30. Some layers have the finished set rotated about
        /// origin by an angle that depends on layerIndex.
        /// </summary>
        private static System.Collections.Generic.List<System.Collections.Generic.List<Segment>> GenerateTriangleLines(Aura2.Geometry.ScaledPoint origin, double extent, double bandWidth, double cellSize, int layerIndex)
        {
            // The inset grows with bandWidth, pulling each slope's ends inward so that
            // neighbouring slopes stay a band apart at the peak.
            double inset = ConstantProvider.NumericConstants(3) / System.Math.Sqrt(ConstantProvider.NumericConstants(17)) * bandWidth;
            double rowHeight = ConstantProvider.NumericConstants(16) * System.Math.Sqrt(ConstantProvider.NumericConstants(17)) * cellSize;
            double start = -System.Math.Ceiling(extent / cellSize) * cellSize;
            double end = -start;
            double rowStart = -System.Math.Ceiling(extent / rowHeight) * rowHeight;
            double rowEnd = -rowStart;
            List<List<Segment>> result = new List<List<Segment>>();
            bool flipped = ConstantProvider.GetConstant(3) != 0;
            double rowOffset = rowStart;
            while (rowOffset < rowEnd)
            {
                // Only two slots of this array are filled, the row's left and right ends, and
                // these become one straight segment.
                Aura2.Geometry.ScaledPoint[] baseLine = new Aura2.Geometry.ScaledPoint[ConstantProvider.GetConstant(5)];
                baseLine[ConstantProvider.GetConstant(3)] = PointFactory2.Create(origin.X + start, origin.Y + rowOffset);
                baseLine[ConstantProvider.GetConstant(0)] = PointFactory2.Create(origin.X + end, origin.Y + rowOffset);
                SegmentListAppender.AddPolyline(result, PointArrayFactory.ToList(baseLine));
                List<Aura2.Geometry.ScaledPoint> points = new List<Aura2.Geometry.ScaledPoint>();
                for (double x = start; x < end; x += cellSize)
                {
                    points.Add(PointFactory2.Create(x + inset * ConstantProvider.NumericConstants(16), bandWidth));
                    points.Add(PointFactory2.Create(x + cellSize * ConstantProvider.NumericConstants(16) - inset * ConstantProvider.NumericConstants(16), rowHeight - bandWidth));
                    points.Add(PointFactory2.Create(x + cellSize * ConstantProvider.NumericConstants(16) + inset * ConstantProvider.NumericConstants(16), rowHeight - bandWidth));
                    points.Add(PointFactory2.Create(x + cellSize - inset * ConstantProvider.NumericConstants(16), bandWidth));
                    points.Add(PointFactory2.Create(x + cellSize, bandWidth));
                }
                for (int index = ConstantProvider.GetConstant(3); index < points.Count; index += ConstantProvider.GetConstant(0))
                {
                    Aura2.Geometry.ScaledPoint point = points[index];
                    double localY = flipped ? rowHeight - point.Y : point.Y;
                    // Unlike the grid, triangle rows are never transposed per layer; layer
                    // variation comes only from the rotation below.
                    points[index] = PointFactory2.Create(origin.X + point.X, origin.Y + localY + rowOffset);
                }
                SegmentListAppender.AddPolyline(result, points);
                flipped = !flipped;
                rowOffset += rowHeight;
            }
            // Layers whose index leaves a nonzero remainder are rotated about origin by that
            // remainder times a fixed angle step, so successive layers cycle through orientations.
            if (layerIndex % ConstantProvider.GetConstant(8) != 0)
            {
                PatternRotator.Rotate(result, origin, layerIndex % ConstantProvider.GetConstant(8) * ConstantProvider.NumericConstants(147));
            }
            return result;
        }

        /// <summary>
        /// Rows are rowHeight apart, and each cell adds seven points that trace the band around a
        /// hexagon's top. The x range is shifted by part of a cell and the row range by a
        /// halfRow-based term, which moves the grid off the origin. The same layer-based rotation
        /// as the triangle pattern is applied at the end.
        /// </summary>
        private static System.Collections.Generic.List<System.Collections.Generic.List<Segment>> GenerateHexagonLines(Aura2.Geometry.ScaledPoint origin, double extent, double bandWidth, double cellSize, int layerIndex)
        {
            double rowHeight = ConstantProvider.NumericConstants(16) * System.Math.Sqrt(ConstantProvider.NumericConstants(17)) * cellSize;
            double halfRow = rowHeight * ConstantProvider.NumericConstants(16);
            double halfBand = bandWidth * ConstantProvider.NumericConstants(16);
            // slantRise divided by slantRun equals the constant under the square root, which fixes
            // the slope of the slanted band edges. For example, a halfBand of h gives a rise of
            // sqrt(c)·h and a run of h/sqrt(c).
            double slantRise = System.Math.Sqrt(ConstantProvider.NumericConstants(17)) * halfBand;
            double slantRun = halfBand / System.Math.Sqrt(ConstantProvider.NumericConstants(17));
            double startX = -System.Math.Ceiling(extent / cellSize) * cellSize - cellSize * ConstantProvider.NumericConstants(16);
            double endX = System.Math.Ceiling(extent / cellSize) * cellSize - cellSize * ConstantProvider.NumericConstants(16);
            double rowStart = -System.Math.Ceiling(extent / rowHeight) * rowHeight - ConstantProvider.NumericConstants(3) * halfRow / ConstantProvider.NumericConstants(17);
            double rowEnd = System.Math.Ceiling(extent / rowHeight) * rowHeight - ConstantProvider.NumericConstants(3) * halfRow / ConstantProvider.NumericConstants(17);
            List<List<Segment>> result = new List<List<Segment>>();
            int row = ConstantProvider.GetConstant(3);
            // The loop counter row is advanced in the for header, while y is advanced at the end
            // of the body.
            for (double y = rowStart; y < rowEnd; row += ConstantProvider.GetConstant(0))
            {
                // A bitwise test on the row number switches the horizontal shift between a
                // constant and a cell-scaled value, which staggers adjacent rows.
                double shift = (row & ConstantProvider.GetConstant(0)) == 0 ? ConstantProvider.NumericConstants(7) : cellSize * ConstantProvider.NumericConstants(16);
                List<Aura2.Geometry.ScaledPoint> points = new List<Aura2.Geometry.ScaledPoint>();
                for (double x = startX; x < endX; x += cellSize)
                {
                    points.Add(PointFactory2.Create(x, rowHeight));
                    points.Add(PointFactory2.Create(x + cellSize * ConstantProvider.NumericConstants(41) - bandWidth, rowHeight));
                    points.Add(PointFactory2.Create(x + cellSize * ConstantProvider.NumericConstants(41) + halfBand, rowHeight - slantRise));
                    points.Add(PointFactory2.Create(x + cellSize * ConstantProvider.NumericConstants(16) - slantRun, halfRow + halfBand));
                    points.Add(PointFactory2.Create(x + cellSize * ConstantProvider.NumericConstants(16) + slantRun, halfRow + halfBand));
                    points.Add(PointFactory2.Create(x + cellSize * ConstantProvider.NumericConstants(112) - halfBand, rowHeight - slantRise));
                    points.Add(PointFactory2.Create(x + cellSize * ConstantProvider.NumericConstants(112) + bandWidth, rowHeight));
                }
                // The same point list is placed twice at the same offset. The two calls differ
                // only in the boolean and the height argument, and the second uses rowHeight.
                SparseRowAppender.Add(result, points, origin, shift + cellSize * ConstantProvider.NumericConstants(16), y + halfRow, ConstantProvider.GetConstant(3) != 0, ConstantProvider.NumericConstants(7));
                SparseRowAppender.Add(result, points, origin, shift + cellSize * ConstantProvider.NumericConstants(16), y + halfRow, ConstantProvider.GetConstant(0) != 0, rowHeight);
                y += rowHeight;
            }
            if (layerIndex % ConstantProvider.GetConstant(8) != 0)
            {
                PatternRotator.Rotate(result, origin, layerIndex % ConstantProvider.GetConstant(8) * ConstantProvider.NumericConstants(147));
            }
            return result;
        }

        /// <summary>
        /// Builds a new list and leaves the input points unchanged. Each y is optionally mirrored
        /// about mirrorHeight, then every point is moved by origin plus the offsets. For example,
        /// with mirrorHeight 10, y 3 becomes 7, and with origin.Y 100 and offsetY 5 it ends at 112.
        /// With the default mirrorHeight of 0, mirroring simply negates y.
        /// </summary>
        private static void AddTranslatedPoints(System.Collections.Generic.ICollection<System.Collections.Generic.List<Segment>> target, System.Collections.Generic.IReadOnlyList<Aura2.Geometry.ScaledPoint> points, Aura2.Geometry.ScaledPoint origin, double offsetX, double offsetY, bool mirror, double mirrorHeight = 0d)
        {
            List<Aura2.Geometry.ScaledPoint> translated = new List<Aura2.Geometry.ScaledPoint>(points.Count);
            IEnumerator<Aura2.Geometry.ScaledPoint> enumerator = points.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    Aura2.Geometry.ScaledPoint point = enumerator.Current;
                    double localY = mirror ? mirrorHeight - point.Y : point.Y;
                    translated.Add(PointFactory2.Create(origin.X + point.X + offsetX, origin.Y + localY + offsetY));
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }
            SegmentListAppender.AddPolyline(target, translated);
        }

        /// <summary>
        /// sparseAreas must not be null, since it is enumerated directly; null or empty areas
        /// inside it are skipped.
        /// </summary>
        private static PathsD CombineSparseAreas(System.Collections.Generic.IReadOnlyList<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>> sparseAreas, long offsetUM)
        {
            PathsD combined = PathsFactory2.Create((PathKind)ConstantProvider.GetConstant(5), ConstantProvider.GetConstant(3));
            IEnumerator<List<List<Aura2.Geometry.ScaledPoint>>> enumerator = sparseAreas.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    List<List<Aura2.Geometry.ScaledPoint>> area = enumerator.Current;
                    if (area != null && area.Count != 0)
                    {
                        HoleAppender.AddRange(combined, PathCopier2.Copy(PathsConverter.Convert(area)));
                    }
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }
            // A negative delta shrinks the merged areas inward by a scaled form of the converted
            // offset.
            PathsD shrunk = PathInflater.Inflate(combined, -UnitConverter.Convert(offsetUM) * ConstantProvider.NumericConstants(16), (InfillJoinType)ConstantProvider.GetConstant(0), DefaultJoinSettings.Get(), ConstantProvider.GetConstant(18), ConstantProvider.NumericConstants(3));
            // If shrinking removes everything, the unshrunk areas are returned, so a thin area
            // still gets infill instead of none.
            if (PathsCounter.Count(shrunk) != 0)
            {
                return shrunk;
            }
            return combined;
        }

        /// <summary>
        /// Each path becomes one chain, with every point paired with the point one loop step behind
        /// it. The loop does not wrap, so a closing edge appears only if the path repeats its first
        /// point at the end, as SimplifyPaths arranges. Chains with too few segments are dropped.
        /// </summary>
        private static void CollectSegmentChains(System.Collections.Generic.ICollection<System.Collections.Generic.List<Segment>> chains, PathsD paths, Segment template)
        {
            IEnumerator<PathD> enumerator = PathEnumeratorFactory.GetEnumerator(paths);
            try
            {
                while (enumerator.MoveNext())
                {
                    PathD path = enumerator.Current;
                    List<Segment> chain = new List<Segment>();
                    for (int index = ConstantProvider.GetConstant(0); index < PathCounter.Count(path); index += ConstantProvider.GetConstant(0))
                    {
                        SegmentChainAdder.Add(chain, PathPointAccessor.GetPoint(path, index - ConstantProvider.GetConstant(0)), PathPointAccessor.GetPoint(path, index), template);
                    }
                    if (chain.Count > ConstantProvider.GetConstant(3))
                    {
                        chains.Add(chain);
                    }
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }
        }

        /// <summary>
        /// Converts both endpoints to ScaledPoint and skips the segment if they come out equal, so
        /// no zero-length segment is added.
        /// </summary>
        private static void AddSegmentIfValid(System.Collections.Generic.List<Segment> segments, PointD from, PointD to, Segment template)
        {
            Aura2.Geometry.ScaledPoint start = PointFactory.Create(from, ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3));
            Aura2.Geometry.ScaledPoint end = PointFactory.Create(to, ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3));
            if (SingletonHolder2635.AreEqual(start, end))
            {
                return;
            }
            // Cloning the template gives each new segment the template's other properties while
            // leaving the template itself unchanged.
            Segment segment = (Segment)SingletonHolder1355.Clone(template);
            SingletonHolder5355.SetStart(segment, start);
            SingletonHolder5365.SetEnd(segment, end);
            // Every segment built here gets the same flag value, whatever the template held.
            SelfInstanceHolder197.SetFlag(segment, ConstantProvider.GetConstant(0) != 0);
            segments.Add(segment);
        }

        /// <summary>
        /// ChainBuilder2 turns the points into a segment chain; chains whose count does not exceed
        /// the threshold are discarded and never reach the caller's collection.
        /// </summary>
        private static void AddChainIfLong(System.Collections.Generic.ICollection<System.Collections.Generic.List<Segment>> chains, System.Collections.Generic.IReadOnlyList<Aura2.Geometry.ScaledPoint> points)
        {
            System.Collections.Generic.List<Segment> chain = ChainBuilder2.Build(points);
            if (chain.Count > ConstantProvider.GetConstant(3))
            {
                chains.Add(chain);
            }
        }
    }
}

/*
 * Turns area outlines into straight infill segments and also holds bit-grid helpers that trace
 * closed paths from sampled cell values. GetNeoviusInfill shifts outlines by an offset taken from
 * the part bounding box, optionally inflates them, and rotates them by the infill angle. It then
 * clips a field of parallel lines against each outer region with its holes and rotates the kept
 * pieces back. Last, it shifts them back into part coordinates as segment lists. On the grid side,
 * ComputeRowMask samples cells into bits, PackBitRow packs neighbouring bits into 4-bit codes, and
 * the Get/Set/Step/Read helpers read and walk those codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        /// <summary>
        /// Makes one segment per pair of consecutive vertices, so a closing edge only appears if
        /// the list repeats its first point at the end. Repeated points are skipped so no
        /// zero-length segment is made, and fewer than two points give an empty list.
        /// </summary>
        private static List<Segment> BuildSegments2(IReadOnlyList<ScaledPoint> polygon)
        {
            var segments = new List<Segment>();
            for (int i = 1; i < polygon.Count; i++)
            {
                if (IsSamePoint(polygon[i - 1], polygon[i]))
                {
                    continue;
                }

                var segment = Segment.Create(polygon[i - 1], polygon[i]);
                segment.IsPolygonSegment = true;
                segments.Add(segment);
            }

            return segments;
        }

        private static void RotateSegmentGroups(IEnumerable<List<Segment>> allIslands, ScaledPoint origin, double angleDeg)
        {
            foreach (var island in allIslands)
            {
                RotateSegments(island, origin, angleDeg);
            }
        }

        private static void RotateSegments(List<Segment> segments, ScaledPoint origin, double angleDeg)
        {
            // Angles at or below this threshold leave the segments untouched, which avoids
            // rounding every endpoint for a rotation too small to matter.
            if (Math.Abs(angleDeg) <= ConstantProvider.NumericConstants(117))
            {
                return;
            }

            double angleRad = angleDeg * Math.PI / (double)180;
            double cos = Math.Cos(angleRad);
            double sin = Math.Sin(angleRad);

            foreach (var seg in segments)
            {
                // Both endpoints are replaced in place, so callers see the rotated segments
                // through the same list.
                seg.X1N = RotatePoint(seg.X1N, origin, cos, sin);
                seg.X2N = RotatePoint(seg.X2N, origin, cos, sin);
            }
        }

        private static ScaledPoint RotatePoint(ScaledPoint point, ScaledPoint origin, double cos, double sin)
        {
            double dx = point.X - origin.X;
            double dy = point.Y - origin.Y;
            // Standard rotation about origin, counterclockwise for positive angles: (10,0) about
            // (0,0) by 90 degrees gives cos≈0, sin=1, so the point comes out as (0,10) after
            // rounding.
            return MakeScaledPoint(
                origin.X + dx * cos - dy * sin,
                origin.Y + dx * sin + dy * cos);
        }

        private static ScaledPoint MakeScaledPoint(double x, double y)
        {
            // Rounds away from zero, so 2.5 becomes 3 and -2.5 becomes -3, and Z is set to 0.
            // Inside checked, a coordinate outside the long range throws OverflowException instead
            // of wrapping.
            return checked(new ScaledPoint(
                (long)Math.Round(x, MidpointRounding.AwayFromZero),
                (long)Math.Round(y, MidpointRounding.AwayFromZero),
                0L));
        }

        public virtual List<List<Segment>> GetNeoviusInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox, long extrusionWidthUM, int infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            var list = new List<List<Segment>>();
            // Null or empty input, no bounding box, or non-positive width or density give an empty
            // result. Islands that yield nothing add nothing to the result.
            if (areaIslands == null || areaIslands.Any() == false || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0) return list;
            foreach (var item in areaIslands)
            {
                var neoviusInfill = GetNeoviusInfill(item, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM);
                if (neoviusInfill.Any()) list.AddRange(neoviusInfill);
            }

            return list;
        }

        public List<List<Segment>> GetNeoviusInfill(List<List<ScaledPoint>> areaOutlines, BoundingBox partBoundingBox, long extrusionWidthUM, int infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            var pc = new OffsetContext();
            var list = new List<List<Segment>>();
            if (areaOutlines == null || areaOutlines.Any() == false || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0) return list;
            // All outlines are shifted by this origin before clipping, and every output point adds
            // it back in the segment loop below.
            pc.Origin = OffsetCalculator.Calculate(partBoundingBox);
            var patternNodes = areaOutlines.Select(pc.ShiftOutline).ToList().ConvertToClipperPaths();
            var paths = (infillExtensionUM != 0L ? PathInflater.Inflate(patternNodes, ScaledClipper.ToDouble(infillExtensionUM), InfillJoinType.Miter, DefaultJoinSettings.Get(), 8, ConstantProvider.NumericConstants(3)) : patternNodes.Copy());
            // Angle in radians plus a fixed offset. The paths are turned by the negative of it so
            // the line field can be built axis-aligned, and each clipped piece is turned back by
            // the same amount.
            double num = infillAngleDegree * Math.PI / (double)180 + ConstantProvider.NumericConstants(129);
            paths = paths.Rotate(0.0 - num);
            // The mapped density is clamped between two bounds and then capped again. A result at
            // or below the next threshold means there is too little infill to draw, so nothing is
            // returned.
            double infillPercentN = Math.Max(ConstantProvider.NumericConstants(7), Math.Min(ConstantProvider.NumericConstants(2), InfillDensityMapper.Map(infillPercent)));
            double infillPercent1 = Math.Min(ConstantProvider.NumericConstants(87), infillPercentN);
            if (infillPercent1 <= ConstantProvider.NumericConstants(4))
            {
                return list;
            }

            double extrusionWidth = ScaledClipper.ToDouble(extrusionWidthUM);
            // Spacing is inversely proportional to density: doubling infillPercent1 halves the gap
            // between lines for the same extrusion width.
            double lineSpacing = ConstantProvider.NumericConstants(142) * extrusionWidth / infillPercent1;
            (PointD, PointD) lineRange = paths.GetLineRange();
            PointD a = lineRange.Item1;
            PointD a2 = lineRange.Item2;
            // The line range is grown by a multiple of the extrusion width on every side, so the
            // traced lines reach past the region edges before clipping. Both corners take the
            // layer's absolute Z.
            double num6 = ConstantProvider.NumericConstants(3) * ScaledClipper.ToDouble(extrusionWidthUM);
            a = new PointD(a.X - num6, a.Y - num6, ScaledClipper.ToDouble(absoluteZUM));
            a2 = new PointD(a2.X + num6, a2.Y + num6, ScaledClipper.ToDouble(absoluteZUM));
            double baseScale = ScaledClipper.ToDouble(absoluteZUM);
            PathsD baseLines = PathTracer.Trace(SegmentPathBuilder.Build(a, a2, baseScale, lineSpacing), ConstantProvider.NumericConstants(76));
            (PathsD a3, PathsD b) = GeometryPatternHelper.BuildPolyTree(paths);
            // Clipped pieces shorter than this multiple of the extrusion width are dropped below.
            double minLength = ConstantProvider.NumericConstants(97) * ScaledClipper.ToDouble(extrusionWidthUM);
            foreach (PathD item in a3)
            {
                var filter = new PathFilter2();
                filter.CurrentPath = item;
                // Collects the paths that the filter places inside the current outer path, so each
                // outer path is clipped with only its own holes.
                PathsD holes = PathCollector.Collect(b.Where(filter.IsInside), PathKind.Open);
                PathsD region = PathIntersector.Intersect(filter.CurrentPath, holes);
                // Clips the base lines to the region with even-odd filling, keeping the open line
                // pieces.
                foreach (PathD path in ClipExecutor.Execute(baseLines, region, FillRuleMapper.Map(baseScale), InfillFillRule.EvenOdd, 8, InfillOpenPathMode.Keep))
                {
                    // Fewer than two points, or a length under minLength, means no printable line.
                    if (path.Count < 2 || PathMeasure.Measure(path) < minLength)
                    {
                        continue;
                    }

                    PathD path1 = path.Rotate(num);
                    if (path1.Count < 2) continue;
                    var alignedSegments = new List<Segment>();
                    // Each pair of neighbouring points becomes one segment, so a piece with n
                    // points yields n-1 segments in print order.
                    for (int num13 = 0; num13 + 1 < path1.Count; num13 += 1)
                    {
                        var scaledPoint = PointFactory.Create(path1.GetPoint(num13), 0, 0);
                        var scaledPoint2 = PointFactory.Create(path1.GetPoint(num13 + 1), 0, 0);
                        alignedSegments.Add(Segment.Create(
                            new ScaledPoint(scaledPoint.X + pc.Origin.X, scaledPoint.Y + pc.Origin.Y, scaledPoint.Z),
                            new ScaledPoint(scaledPoint2.X + pc.Origin.X, scaledPoint2.Y + pc.Origin.Y, scaledPoint2.Z)));
                    }

                    list.Add(alignedSegments);
                }
            }

            return list;
        }

        /// <summary>
        /// For each 4-bit index, the bits are moved into a new order (num2) and then rotated right
        /// by one within four bits (num3). The entry keeps the bits set in num3 but not in num2:
        /// index 1 gives num2=1, num3=8, entry 8.
        /// </summary>
        private static byte[] BuildByteTable()
        {
            byte[] array = new byte[16];
            for (uint num = 0u; num < 16; num++)
            {
                uint num2 = (num & 1) | ((num >> 1) & 6) | ((num << 2) & 8);
                uint num3 = (num2 >> 1) | ((num2 << 3) & 8);
                array[num] = (byte)(~num2 & num3 & 0xF);
            }

            return array;
        }

        private static PathsD BuildInfillPaths(InfillGrid ctx, double remLength)
        {
            // An empty grid gives an empty polygon set.
            if (ctx.SizeX <= 0 || ctx.SizeY <= 0) return new PathsD(PathKind.Polygon, 0);
            // One 32-bit mask per 32 cells, plus one so a partial last word is covered.
            var num = (int)(ctx.CellCount / 32) + 1;
            uint[] array = new uint[num];
            for (int i = 0; i < num; i++)
            {
                array[i] = ComputeRowMask(ctx, i);
            }

            // Eight 4-bit codes fit in each word, so the code array needs CellCount/8+1 words.
            int num2 = (int)(ctx.CellCount / 8) + 1;
            uint[] array2 = new uint[num2];
            for (int j = 0; j < num2; j++)
            {
                array2[j] = PackBitRow(array, j, ctx.CellY, ctx.CellCount, num);
            }

            List<List<GridCell2>> list = GridPolylineBuilder.Build(array2, ctx.CellY, ctx.CellCount);
            PathsD pathsD = new PathsD(PathKind.Polygon, list.Count);

            GridPathAssembler.Assemble(ctx, list);
            foreach (List<GridCell2> item in list)
            {
                if (item.Count < 2)
                {
                    continue;
                }

                PathD pathD = new PathD(PathKind.Polygon);
                foreach (GridCell2 item2 in item)
                {
                    pathD.Add(GridPointMapper.Map(ctx, item2.X, item2.Y));
                }

                // Repeating the first point closes the traced loop.
                pathD.Add(pathD.GetPoint(0));
                // Simplification only runs when remLength reaches the threshold, and a path is
                // kept only if it still has two points afterwards.
                if (remLength >= ConstantProvider.NumericConstants(7))
                {
                    pathD = PathSimplifier.Simplify(pathD, remLength);
                }

                if (pathD.Count >= 2) pathsD.Add(pathD);
            }

            return pathsD;
        }

        private static uint ComputeRowMask(InfillGrid ctx, int segIndex)
        {
            uint num = 0u;
            // Cells are numbered column by column: index = column * CellY + row. With CellY=10 and
            // segIndex=1, the start index 32 is column 3, row 2.
            long num2 = (long)segIndex * 32;
            long num3 = num2 / ctx.CellY;
            long num4 = num2 % ctx.CellY;
            for (int i = 0; i < 32; i++)
            {
                // Samples are taken one cell back and scaled by Segments, so the first column and
                // row fall outside the grid and count as empty.
                long num5 = (num3 - 1) * ctx.Segments;
                long num6 = (num4 - 1) * ctx.Segments;
                bool inside = num5 < ctx.SizeX && num5 >= 0 && num6 >= 0 && num6 < ctx.SizeY;
                // A bit is set only when the sampled value is strictly above the threshold.
                if (inside && GridValueSampler.Sample(ctx, num5, num6) > ctx.Threshold)
                {
                    num |= (uint)(1 << (i & 0x1F));
                }

                num4++;
                if (num4 >= ctx.CellY)
                {
                    num4 = 0L;
                    num3++;
                }
            }

            return num;
        }

        private static uint PackBitRow(uint[] pixCodeArr, int segIndex, long ourRow, long imageRowCount, int maxEncodedRowCount)
        {
            long extOldPix = (long)segIndex * 8;
            // The low 16 bits come from this run of cells and the high 16 bits from the run one
            // column further on, offset by ourRow.
            uint val = ReadBitRange(pixCodeArr, extOldPix, imageRowCount, maxEncodedRowCount) | (ReadBitRange(pixCodeArr, extOldPix + ourRow, imageRowCount, maxEncodedRowCount) << 16);
            if (val == 0 || (int)val == ConstantProvider.GetConstant(209))
            {
                return 0u;
            }

            uint num = 0u;
            for (int i = 0; i < 32; i += 4)
            {
                // Takes two adjacent cells from this column (bits 0–1) and the matching two from
                // the next column (bits 16–17 moved to 2–3) as a 4-bit index.
                byte pixelCodeSub = (byte)((val & 3) | ((val >> 14) & 12));
                // Each looked-up code goes into its own 4-bit slot, so eight codes fill the word.
                num |= (uint)ByteTable[pixelCodeSub] << (i & 0x1F);
                val >>= 1;
            }

            return num;
        }

        private static uint ReadBitRange(uint[] oriPixCodeArr, long oldPix, long imageRowCount, int maxEncodedRowCount)
        {
            // Positions past the cell count or past the mask array read as empty.
            if (oldPix >= imageRowCount) return 0u;
            long longOffset = oldPix / 32;
            int bitOffsetInLong = (int)(oldPix % 32);
            if (longOffset >= maxEncodedRowCount)
            {
                return 0u;
            }

            uint num = (oriPixCodeArr[longOffset] >> (bitOffsetInLong & 0x1F)) & (uint)ConstantProvider.GetConstant(210);
            // When the run starts late enough in a word, its upper bits come from the next word
            // shifted into place.
            if (longOffset + 1 < maxEncodedRowCount && bitOffsetInLong > ConstantProvider.GetConstant(150))
            {
                num |= (oriPixCodeArr[longOffset + 1] << (32 - bitOffsetInLong & 0x1F)) & (uint)ConstantProvider.GetConstant(210);
            }

            return num;
        }

        private static byte GetCellValue(uint[] oriPixCodeArr, long oldPix)
        {
            // Eight 4-bit codes per word: pix 11 is word 1, bits 12–15.
            long num = oldPix / 8;
            int num2 = (int)(oldPix % 8);
            return (byte)((oriPixCodeArr[num] >> (num2 * 4 & 0x1F)) & 0xF);
        }

        private static void SetCellValue(uint[] oriPixCodeArr, long pix, byte val)
        {
            long num = pix / 8;
            int num2 = (int)(pix % 8);
            // AND-NOT clears only the flags in val from that slot and leaves the other flags. It
            // does not assign the value.
            oriPixCodeArr[num] &= ~((uint)val << (num2 * 4 & 0x1F));
        }

        private static long StepValue(long oldPix, byte codeFlag, long rowCount)
        {
            // Flags 1 and 4 step one cell within a column, and flags 2 and 8 step a whole column.
            // Any other code leaves the position unchanged.
            switch (codeFlag)
            {
                case 1:
                    return oldPix - 1;
                case 2:
                    return oldPix + rowCount;
                case 4:
                    return oldPix + 1;
                case 8:
                    return oldPix - rowCount;
                default:
                    return oldPix;
            }
        }

        private static byte ReadCellValue(uint[] oriPixCodeArr, long pixPos, byte preFlag = 15)
        {
            byte pixVal = GetCellValue(oriPixCodeArr, pixPos);
            // Codes 5 and 10 each hold two flags, and the previous step chooses one. With the
            // default preFlag of 15, 5 gives 4 and 10 gives 2.
            if (pixVal == 5) return preFlag != 8 ? (byte)4 : (byte)1;
            if (pixVal == 10) return preFlag == 4 ? (byte)8 : (byte)2;
            return pixVal;
        }
    }
}

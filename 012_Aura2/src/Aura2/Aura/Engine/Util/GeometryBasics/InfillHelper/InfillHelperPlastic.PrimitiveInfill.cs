/*
 * Turns layer outlines into straight infill segments, and traces closed outlines out of a sampled
 * bitmap grid. GetPrimitiveInfill moves the outlines by a bounding-box offset and rotates them so
 * the infill lines can be made parallel to one axis. It then clips evenly spaced lines against
 * each outline group, rotates the kept pieces back and adds the offset back. On the bitmap side,
 * ComputeColumnBits packs one sample bit per cell, ExtractPackedBits turns each 2×2 block of
 * samples into a 4-bit direction code, and CollectRuns walks those codes into loops, clearing each
 * direction it follows in the shared array.
 */
using Aura2.Geometry;
using Aura2.PostProcessors;
using Clipper2Lib;
using g3;
using System;
using System.Collections.Generic;
using System.Linq;
using InfillFillRule = Clipper2Lib.FillRule;
using InfillJoinType = Clipper2Lib.JoinType;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        /// <summary>
        /// Returns one segment list per kept infill line; null or empty outlines, a missing
        /// bounding box, a non-positive width or a non-positive percent give an empty list.
        /// </summary>
        public List<List<Segment>> GetPrimitiveInfill(List<List<ScaledPoint>> areaOutlines, BoundingBox partBoundingBox, long extrusionWidthUM, int infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            InfillContext6 context = new InfillContext6();
            List<List<Segment>> toReturn = new List<List<Segment>>();

            if (areaOutlines == null || !areaOutlines.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0)
            {
                return toReturn;
            }

            // Outlines are moved through ShiftOutline using this offset, and the same offset is
            // added back to every output endpoint, so the two steps must stay paired.
            context.Offset = OffsetCalculator.FromBoundingBox(partBoundingBox);

            PathsD outlinesToClip = Clipper2OldSignatureBridge.Clipper2Paths(areaOutlines.Select(context.ShiftOutline).ToList());

            // A zero extension skips inflation and only copies the paths; the extension is
            // converted to millimetres to match the PathsD units.
            PathsD offsetArea = (infillExtensionUM != 0) ? Clipper2OldSignatureBridge.InflatePaths(outlinesToClip, UnitConverter.ToMillimeters(infillExtensionUM), InfillJoinType.Round, DefaultJoinSettings.GetEndType(), 8, 3) : Clipper2OldSignatureBridge.DeepCopy(outlinesToClip);

            // Adds a quarter turn: for 0° the area is rotated by −90°, the lines are built in that
            // frame, and each kept line is rotated by +90° back.
            double infillAngle = infillAngleDegree * Math.PI / 180 + (Math.PI / 2);
            PathsD infillArea = Clipper2OldSignatureBridge.RotatePath(offsetArea, -infillAngle);

            // The mapped density is clamped between two constants and capped again; at or below
            // the threshold no lines are produced.
            double infillDensity = Math.Max(ConstantProvider.NumericConstants(7), Math.Min(ConstantProvider.NumericConstants(2), InfillDensityMapper.ToDensity(infillPercent)));
            double effectiveDensity = Math.Min(ConstantProvider.NumericConstants(87), infillDensity);
            if (effectiveDensity <= ConstantProvider.NumericConstants(4))
            {
                return toReturn;
            }

            double extrusionWidthMM = UnitConverter.ToMillimeters(extrusionWidthUM);

            // Spacing is a constant times the extrusion width divided by the effective density, so
            // lower density spreads the lines further apart.
            double lineSpacingMM = ConstantProvider.NumericConstants(142) * extrusionWidthMM / effectiveDensity;

            (PointD boundsMin, PointD boundsMax) = Clipper2OldSignatureBridge.FindBoundingBox(infillArea);

            // The hatch reaches three extrusion widths past the rotated bounds, e.g. 1.2 mm for a
            // 0.4 mm width, so lines span the area before clipping.
            double lineOverhang = extrusionWidthMM * 3;
            PointD leftPoint = new PointD(boundsMin.x - lineOverhang, boundsMin.y - lineOverhang, UnitConverter.ToMillimeters(absoluteZUM));
            PointD rightPoint = new PointD(boundsMax.x + lineOverhang, boundsMax.y + lineOverhang, UnitConverter.ToMillimeters(absoluteZUM));

            double layerZ = UnitConverter.ToMillimeters(absoluteZUM);

            PathsD crossHatch = PathsFactory4.Create(Clipper2OldSignatureBridge.SubdivideParallellLines(leftPoint, rightPoint, layerZ, lineSpacingMM), ConstantProvider.NumericConstants(76));

            // Each path of the first set is paired with the paths of the second that its
            // OutlineFilter matches, and their intersection is the clip area for that pass.
            PathsD allLines;
            PathsD stuffToClip;
            (allLines, stuffToClip) = Clipper2OldSignatureBridge.LinesFromPolygons(infillArea);

            // Pieces under this multiple of the extrusion width, or with fewer than two points,
            // are dropped.
            double minLineLength = ConstantProvider.NumericConstants(97) * extrusionWidthMM;

            foreach (PathD outline in allLines)
            {
                OutlineFilter filter = new OutlineFilter();
                filter.Line = outline;
                PathsD nearbyOutlines = new PathsD(stuffToClip.Where(filter.Matches));
                PathsD clipArea = PathIntersector.Intersect(filter.Line, nearbyOutlines);

                foreach (PathD line in ClipExecutor.Execute(crossHatch, clipArea, FillRuleMapper.Map(layerZ), InfillFillRule.EvenOdd, 8, InfillOpenPathMode.Open))
                {
                    if (line.Count < 2 || PathLengthProvider.GetLength(line) < minLineLength)
                    {
                        continue;
                    }

                    PathD uncrossedLine = Clipper2OldSignatureBridge.RotatePath(line, infillAngle);
                    if (uncrossedLine.Count >= 2)
                    {
                        List<Segment> segments = new List<Segment>();
                        // A line of n points gives n−1 segments, and Z comes from the layer height
                        // set on the hatch points.
                        for (int i = 0; i + 1 < uncrossedLine.Count; i += 1)
                        {
                            var start = uncrossedLine[i].toScaledPoint();
                            var end = uncrossedLine[i + 1].toScaledPoint();
                            segments.Add(new Segment(new ScaledPoint(start.X + context.Offset.X, start.Y + context.Offset.Y, start.Z), new ScaledPoint(end.X + context.Offset.X, end.Y + context.Offset.Y, end.Z)));
                        }
                        toReturn.Add(segments);
                    }
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Each index's four bits are rearranged, rotated right by one place within four bits, and
        /// the entry keeps the rotated bits that the rearranged value lacks.
        /// </summary>
        private static byte[] BuildBitLookupTable()
        {
            byte[] bytes = new byte[16];
            for (uint i = 0; i < 16; i++)
            {
                uint corners = i & 1 | i >> 1 & 6 | i << 2 & 8;
                uint rotated = corners >> 1 | corners << 3 & 8;
                bytes[i] = (byte)(~corners & rotated & 15);
            }

            return bytes;
        }

        private static PathsD ExtractOutlinePaths(BitmapGrid grid, double simplifyTolerance)
        {
            if (grid.Extent <= 0 || grid.Limit <= 0)
            {
                return new PathsD(0);
            }

            // One sample bit per cell, 32 per word, plus one word for the remainder: 100 cells
            // need 4 words.
            int cols = (int)(grid.CellCount / 32) + 1;
            uint[] lines = new uint[cols];
            for (int i = 0; i < cols; i++)
            {
                lines[i] = ComputeColumnBits(grid, i);
            }

            // Eight 4-bit codes per word, so 100 cells need 13 words.
            int cellWords = (int)(grid.CellCount / 8) + 1;
            uint[] cells = new uint[cellWords];
            for (int i = 0; i < cellWords; i++)
            {
                cells[i] = ExtractPackedBits(lines, i, grid.CellSize, grid.CellCount, cols);
            }

            List<List<BitRun>> runs = CollectRuns(cells, grid.CellSize, grid.CellCount);
            // The runs and grid go through PathAppender2.Append before any point is built.
            PathAppender2.Append(grid, runs);

            PathsD clipperToRet = new PathsD(runs.Count);

            foreach (List<BitRun> run in runs)
            {
                if (run.Count < 2)
                {
                    continue;
                }
                PathD pathToAdd = new PathD(0);
                foreach (BitRun step in run)
                {
                    // Each step's position and direction resolve to a point, and the first point
                    // is repeated at the end to close the loop.
                    pathToAdd.Add(RunPointResolver.Resolve(grid, step.X2, step.Y2));
                }
                pathToAdd.Add(pathToAdd[0]);
                // Simplification runs only at or above the threshold tolerance, and a result with
                // fewer than two points is discarded.
                if (simplifyTolerance >= ConstantProvider.NumericConstants(7))
                {
                    pathToAdd = PathSimplifier2.Simplify(pathToAdd, simplifyTolerance);
                }
                if (pathToAdd.Count >= 2)
                {
                    clipperToRet.Add(pathToAdd);
                }
            }

            return clipperToRet;
        }

        /// <summary>
        /// Cells are numbered row-major with CellSize per row; bit i holds cell index*32+i. With
        /// CellSize 20, index 1 starts at cell 32: row 1, column 12.
        /// </summary>
        private static uint ComputeColumnBits(BitmapGrid grid, int index)
        {
            long startBit = (long)index * 32;
            long row = startBit / grid.CellSize;
            long column = startBit % grid.CellSize;
            uint returnVal = 0;
            for (int i = 0; i < 32; i++)
            {
                // Subtracting one leaves row 0 and column 0 outside the sampled range, so they
                // stay unset and form an empty border.
                long x = (row - 1) * grid.Spacing;
                long y = (column - 1) * grid.Spacing;
                bool inside = x >= 0 && x < grid.Extent && y >= 0 && y < grid.Limit;
                if (inside && BitmapSampler.Sample(grid, x, y) > grid.Margin)
                {
                    returnVal |= 1u << i;
                }

                column++;
                if (column < grid.CellSize)
                {
                    continue;
                }
                row++;
                column = 0;
            }

            return returnVal;
        }

        /// <summary>
        /// The low half holds 16 bits from this word's first cell, the high half 16 bits one row
        /// further on.
        /// </summary>
        private static uint ExtractPackedBits(uint[] lines, int index, long rowStride, long bitCount, int wordCount)
        {
            long ind = (long)index * 8;
            uint res = ReadBitWindow(lines, ind, bitCount, wordCount) | ReadBitWindow(lines, ind + rowStride, bitCount, wordCount) << 16;
            // An all-zero or all-one window holds no boundary, so every code in the word is zero.
            if (res == 0 || (int)res == -1)
            {
                return 0;
            }
            uint ret = 0;
            for (int i = 0; i < 32; i += 4)
            {
                // Bits 0–1 are two adjacent cells of this row, and bits 16–17 of the next row move
                // to bits 2–3; shifting by one moves to the next pair.
                byte v = (byte)((int)res & 3 | (int)(res >> 14) & 12);
                ret |= (uint)LookupTableC[v] << i;
                res = res >> 1;
            }

            return ret;
        }

        private static uint ReadBitWindow(uint[] lines, long ind, long maxInd, int wordCount)
        {
            if (ind >= maxInd)
            {
                return 0;
            }
            long blocksStart = ind / 32;
            int bitIndx = (int)(ind % 32);
            if (blocksStart >= wordCount)
            {
                return 0;
            }

            uint ret = lines[blocksStart] >> bitIndx & 0xFFFFu;
            // A window crossing a word boundary takes its top bits from the next word: for ind 50,
            // bits 18–31 of word 1 fill the low 14 bits and bits 0–1 of word 2 the top two.
            if (bitIndx > 16 && blocksStart + 1 < wordCount)
            {
                ret |= lines[blocksStart + 1] << (32 - bitIndx) & 0xFFFFu;
            }

            return ret;
        }

        private static byte ReadPackedValue(uint[] cells, long position)
        {
            long word = position / 8;
            int slot = (int)(position % 8);
            return (byte)((cells[word] >> (slot * 4)) & 15);
        }

        /// <summary>
        /// Clears only the bits set in value, so a two-direction code keeps the direction not yet
        /// followed.
        /// </summary>
        private static void WritePackedValue(uint[] cells, long position, byte value)
        {
            long word = position / 8;
            int slot = (int)(position % 8);
            cells[word] &= ~((uint)value << (slot * 4));
        }

        /// <summary>
        /// 1 and 4 move one cell back or forward, 2 and 8 one row forward or back; other values
        /// leave the position unchanged.
        /// </summary>
        private static long ApplyDirectionOffset(long position, byte direction, long rowStride)
        {
            switch (direction)
            {
                case 1:
                    return position - 1;
                case 2:
                    return position + rowStride;
                case 4:
                    return position + 1;
                case 8:
                    return position - rowStride;
                default:
                    return position;
            }
        }

        /// <summary>
        /// Codes 10 and 5 hold two directions each, and the previous step picks one: for 10,
        /// arriving with 4 gives 8, otherwise 2; for 5, anything but 8 gives 4, otherwise 1.
        /// </summary>
        private static byte ReadCellValue2(uint[] cells, long position, byte previousDirection = 15)
        {
            byte value = ReadPackedValue(cells, position);
            if (value == 10)
            {
                return previousDirection == 4 ? (byte)8 : (byte)2;
            }
            if (value == 5)
            {
                return previousDirection != 8 ? (byte)4 : (byte)1;
            }
            return value;
        }

        /// <summary>
        /// Skips zero words, then moves nibble by nibble to the first non-zero code; past the last
        /// word it returns cells.Length*8, which the caller checks.
        /// </summary>
        private static long FindNextSetBit(uint[] cells, long start, long maxInd)
        {
            long blockInd = start / 8;
            int indx = (int)(start % 8);

            while (blockInd < cells.Length)
            {
                if (cells[blockInd] == 0u)
                {
                    blockInd++;
                    indx = 0;
                    continue;
                }
                uint mask = 15u << (indx * 4);
                while ((cells[blockInd] & mask) == 0u)
                {
                    mask = mask << 4;
                    indx++;
                }
                break;
            }

            return blockInd * 8 + indx;
        }

        private static List<List<BitRun>> CollectRuns(uint[] cells, long rowStride, long maxInd)
        {
            List<List<BitRun>> ret = new List<List<BitRun>>();
            long indx = 0;
            while (true)
            {
                // The search restarts at the last trace's start, and it moves on because tracing
                // cleared the followed bits.
                indx = FindNextSetBit(cells, indx, maxInd);
                if (indx >= maxInd)
                {
                    break;
                }
                List<BitRun> newPath = new List<BitRun>();
                long currPosition = indx;
                byte currentType = ReadCellValue2(cells, currPosition);
                // Each step records, clears, moves and rereads using the direction just taken,
                // ending only when the trace returns to its start.
                do
                {
                    newPath.Add(new BitRun { X2 = currPosition, Y2 = currentType });
                    WritePackedValue(cells, currPosition, currentType);
                    currPosition = ApplyDirectionOffset(currPosition, currentType, rowStride);
                    currentType = ReadCellValue2(cells, currPosition, currentType);
                }
                while (currPosition != indx);

                if (newPath.Count <= 1)
                {
                    continue;
                }
                ret.Add(newPath);
            }

            return ret;
        }
    }
}

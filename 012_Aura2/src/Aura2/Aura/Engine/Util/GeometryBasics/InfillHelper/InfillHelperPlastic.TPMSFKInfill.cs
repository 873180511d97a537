/*
 * Builds sparse TPMS-style infill for one layer: the area outlines are moved into local
 * coordinates, optionally grown, rotated by the infill angle, and crossed with a generated line
 * field, and the clipped lines come back as segment lists in part coordinates. A second group of
 * helpers turns a sampled density bitmap into closed contours. It does this by packing
 * inside/outside bits per cell, deriving a four-bit edge nibble per cell, then walking those
 * nibbles into chains that end where they started.
 */
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
  public partial class InfillHelperPlastic
  {
    public List<List<Segment>> GetTPMSFKInfill(
      List<List<Geometry.ScaledPoint>> areaOutlines,
      BoundingBox partBoundingBox,
      long extrusionWidthUM,
      double infillPercent,
      double infillAngleDegree,
      long infillExtensionUM,
      int layerIndex,
      double infillLayerHeightMM,
      long absoluteZUM,
      int multiLineCount = 1)
    {
      // The context carries the part offset, which is subtracted from the outlines here and added
      // back to every output point at the end.
      var context = InfillContextFactory6.Create();
      var result = new List<List<Segment>>();

      // Empty outlines, a missing bounding box, a non-positive width or too low a percent all
      // yield an empty list rather than an error.
      if (areaOutlines == null || !areaOutlines.Any() || partBoundingBox == null ||
          extrusionWidthUM <= 0 || infillPercent <= ConstantProvider.NumericConstants(7))
        return result;

      context.Point = OffsetCalculator.GetOffset(partBoundingBox);

      var fixedPathsD = PathsConverter.ToPathsD(areaOutlines.Select(context.ToLocalOutline).ToList());
      // A non-zero extension grows the outlines by that many millimetres with square joins;
      // otherwise a copy is used, so later steps never alter the converted input.
      var extendedPolygons = infillExtensionUM != 0
        ? PathInflater.Inflate(fixedPathsD, UnitConverter.ConvertToMMFloat(infillExtensionUM), InfillJoinType.Square, DefaultJoinSettings.GetEndType(), 8, ConstantProvider.NumericConstants(3))
        : PathCopier.Copy(fixedPathsD);

      var angleRadians = infillAngleDegree * ConstantProvider.NumericConstants(38) / ConstantProvider.NumericConstants(58) + ConstantProvider.NumericConstants(129);
      // The clip polygons are rotated by the negative angle so the line field can be laid out
      // unrotated; each clipped part is later given the same angle with the opposite sign.
      var clipPolygons = PathRotator.Rotate(extendedPolygons, -angleRadians);

      // The scaled percent is clamped between two bounds and capped again; a density that ends at
      // or below the cutoff produces no infill.
      var infillDensity = System.Math.Max(ConstantProvider.NumericConstants(7), System.Math.Min(ConstantProvider.NumericConstants(2), PercentScaler.Scale(infillPercent)));
      infillDensity = System.Math.Min(ConstantProvider.NumericConstants(87), infillDensity);
      if (infillDensity <= ConstantProvider.NumericConstants(4))
        return result;

      var multiLineCountPassed = System.Math.Clamp(multiLineCount, 1, MaximumSparseMultiLineCount);
      var extrusionWidthMM = UnitConverter.ConvertToMMFloat(extrusionWidthUM);
      // The line field is padded past the clip bounds on every side so lines reach fully across
      // the area; for example, two lines at 0.4 mm give a 1.2 mm margin.
      var offset = (multiLineCountPassed + 1) * extrusionWidthMM;
      var minimalLength = ConstantProvider.NumericConstants(97) * UnitConverter.ConvertToMMFloat(extrusionWidthUM);
      // Line spacing grows with width and line count and shrinks as density rises, so doubling the
      // density halves this factor.
      var normalizationFactor = ConstantProvider.NumericConstants(142) * extrusionWidthMM * multiLineCountPassed / infillDensity;
      var (infillLineStart, infillLineStop) = BoundsCalculator.GetBounds(clipPolygons);
      infillLineStart = new PointD(PointXReader.GetX(ref infillLineStart) - offset, PointYReader.GetY(ref infillLineStart) - offset, UnitConverter.ConvertToMMFloat(absoluteZUM));
      infillLineStop = new PointD(PointXReader.GetX(ref infillLineStop) + offset, PointYReader.GetY(ref infillLineStop) + offset, UnitConverter.ConvertToMMFloat(absoluteZUM));
      var minimalZ = UnitConverter.ConvertToMMFloat(absoluteZUM);
      var infillLines = InfillPathBuilder.Build(
        PathInflater4.Inflate(SegmentBuilder2.Build(infillLineStart, infillLineStop, minimalZ, normalizationFactor), ConstantProvider.NumericConstants(76)),
        extrusionWidthUM,
        multiLineCountPassed);
      // Outer polygons and holes are split so each outer polygon can be clipped only against the
      // holes it contains.
      var (polygons, hatches) = PathPairSplitter.Split(clipPolygons);

      using var polygonEnumerator = PathEnumeratorFactory.GetEnumerator(polygons);
      while (polygonEnumerator.MoveNext())
      {
        var holder = LinkedPathFactory.Create();
        holder.Outline = polygonEnumerator.Current;
        var holes = PathCollector.Collect(hatches.Where(holder.ContainsHole), PathKind.Merged);
        var clipArea = PathIntersector.Intersect(holder.Outline, holes);

        // Even-odd clipping with open paths kept leaves the line pieces that fall inside the
        // outline and outside its holes.
        using (var parts = PathEnumeratorFactory.GetEnumerator(ClipExecutor.Execute(infillLines, clipArea, FillRuleMapper.Map(minimalZ), InfillFillRule.EvenOdd, 8, InfillOpenPathMode.Include)))
        {
          while (parts.MoveNext())
          {
            var part = parts.Current;
            // Pieces with fewer than two points or shorter than a width-based minimum are dropped
            // as too short to print.
            if (PathCounter.Count(part) < 2 || PathLengthCalculator3.GetLength(part) < minimalLength) continue;

            var rotated = PathOffsetter2.Apply(part, angleRadians);
            if (PathCounter.Count(rotated) < 2) continue;

            var newPath = new List<Segment>();
            // Each pair of neighbouring points becomes one segment, so a piece with n points gives
            // n - 1 segments.
            for (var j = 0; j + 1 < PathCounter.Count(rotated); j++)
            {
              var start = PointFactory.Create(PathPointAccessor.GetPoint(rotated, j), 0, 0);
              var end = PointFactory.Create(PathPointAccessor.GetPoint(rotated, j + 1), 0, 0);
              newPath.Add(SingletonHolder1305.CreateSegment(
                new ScaledPoint(start.X + context.Point.X, start.Y + context.Point.Y, start.Z),
                new ScaledPoint(end.X + context.Point.X, end.Y + context.Point.Y, end.Z)));
            }

            result.Add(newPath);
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Builds the marching-squares table: for each 2x2 corner configuration the nibble of
    /// edge directions that a contour leaves through.
    /// </summary>
    private static byte[] UnpackBitmapBytes()
    {
      var table = new byte[16];
      for (uint index = 0; index < 16; index++)
      {
        var corners = index & 1 | index >> 1 & 6 | index << 2 & 8;
        var rotated = corners >> 1 | corners << 3 & 8;
        table[(int)index] = (byte)((int)(~corners & rotated) & 15);
      }

      return table;
    }

    /// <summary>
    /// An empty grid gives an empty path set before any words are allocated.
    /// </summary>
    private static PathsD BuildPathsFromBitmap(BitmapInfo info, double trimLength)
    {
      if (info.CountY <= 0 || info.CountX <= 0) return PathsFactory2.Create(PathKind.Default, 0);

      // One bit per cell, rounded up by a whole word; for example, 70 cells need 3 words.
      var wordCount = (int)(info.CellCount / 32) + 1;
      var cellWords = new uint[wordCount];
      for (var i = 0; i < wordCount; i++)
        cellWords[i] = ComputeSliceWord(info, i);

      // One nibble per cell, eight cells per word.
      var edgeWordCount = (int)(info.CellCount / 8) + 1;
      var edgeWords = new uint[edgeWordCount];
      for (var i = 0; i < edgeWordCount; i++)
        edgeWords[i] = ReadEdgeBits(cellWords, i, info.Stride, info.CellCount, wordCount);

      var chains = CollectRuns2(edgeWords, info.Stride, info.CellCount);
      // Each chain is closed by repeating its first point, then trimmed when the trim length
      // reaches the limit; paths left with fewer than two points are skipped.
      ContourCleaner.Clean(info, chains);
      var paths = PathsFactory2.Create(PathKind.Default, chains.Count);

      foreach (var chain in chains)
      {
        if (chain.Count < 2) continue;
        var path = PathFactory.Create(PathKind.Default, 0);
        foreach (var cell in chain)
          PathAppender.Append(path, CellPointFactory.Create(info, cell.First, cell.Second));
        PathAppender.Append(path, PathPointAccessor.GetPoint(path, 0));
        if (trimLength >= ConstantProvider.NumericConstants(7))
          path = PathTrimmer.Trim(path, trimLength);
        if (PathCounter.Count(path) >= 2)
          PathsAppender.Append(paths, path);
      }

      return paths;
    }

    /// <summary>
    /// Bit positions run row by row across a grid that is stride cells wide. Row and column are
    /// shifted back by one, so the first row and column form an empty border. Each cell is set when
    /// its sample at step-scaled coordinates is above the threshold; for example, stride 10 and
    /// word 1 start at row 3, column 2, which samples y = 2*Step and x = Step.
    /// </summary>
    private static uint ComputeSliceWord(BitmapInfo info, int wordIndex)
    {
      var startPosition = (long)wordIndex * 32;
      var row = startPosition / info.Stride;
      var column = startPosition % info.Stride;
      uint word = 0;

      for (var bit = 0; bit < 32; bit++)
      {
        var y = (row - 1) * info.Step;
        var x = (column - 1) * info.Step;
        var inside = y >= 0 && y < info.CountY && x >= 0 && x < info.CountX;
        if (inside && CellDensityProbe.Sample(info, y, x) > info.Threshold)
          word |= (uint)(1 << (bit & 31));

        column++;
        if (column < info.Stride) continue;
        row++;
        column = 0;
      }

      return word;
    }

    /// <summary>
    /// Sixteen bits from this row go in the low half of the window and sixteen from the next row in
    /// the high half. Each of the eight cells then forms a four-corner index from two bits of each
    /// row, and that index is looked up to give its nibble. A window that is all zeros or all ones
    /// has no crossings.
    /// </summary>
    private static uint ReadEdgeBits(uint[] cells, int wordIndex, long stride, long length, int wordCount)
    {
      var position = (long)wordIndex * 8;
      var window = ReadBitsAt(cells, position, length, wordCount) | ReadBitsAt(cells, position + stride, length, wordCount) << 16;
      if (window == 0u || (int)window == -1) return 0u;

      uint result = 0;
      for (var shift = 0; shift < 32; shift += 4)
      {
        var cellIndex = (byte)((int)window & 3 | (int)(window >> 14) & 12);
        result |= (uint)arhi[cellIndex] << (shift & 31);
        window >>= 1;
      }

      return result;
    }

    /// <summary>
    /// Returns sixteen bits starting at any bit position, taking the missing high bits from the
    /// next word when the offset is past 16; for example, offset 18 takes 14 bits from one word and
    /// 2 from the next.
    /// </summary>
    private static uint ReadBitsAt(uint[] words, long position, long length, int wordCount)
    {
      if (position >= length) return 0u;

      var wordIndex = position / 32;
      var bitOffset = (int)(position % 32);
      if (wordIndex >= wordCount) return 0u;

      var value = words[wordIndex] >> (bitOffset & 31) & 0xFFFFu;
      if (bitOffset <= 16 || wordIndex + 1 >= wordCount) return value;

      value |= words[wordIndex + 1] << (32 - bitOffset & 31) & 0xFFFFu;
      return value;
    }

    private static byte GetByteAt(uint[] words, long position)
    {
      var wordIndex = position / 8;
      var nibble = (int)(position % 8);
      return (byte)((int)(words[wordIndex] >> (nibble * 4 & 31)) & 15);
    }

    /// <summary>
    /// Clears only the given direction bits within the nibble, so a saddle cell keeps its second
    /// direction for a later pass.
    /// </summary>
    private static void SetNibbleAt(uint[] words, long position, byte value)
    {
      var wordIndex = position / 8;
      var nibble = (int)(position % 8);
      words[wordIndex] &= ~((uint)value << (nibble * 4 & 31));
    }

    /// <summary>
    /// Moves a cell position one step in the given direction: 1 = left, 2 = next row,
    /// 4 = right, 8 = previous row.
    /// </summary>
    private static long ApplyBitOffset(long position, byte direction, long stride)
    {
      return direction switch
      {
        1 => position - 1,
        2 => position + stride,
        4 => position + 1,
        8 => position - stride,
        _ => position,
      };
    }

    /// <summary>
    /// Reads the edge nibble at the position; the two saddle configurations are resolved
    /// by the direction the contour came from.
    /// </summary>
    private static byte GetNeighbourDirection(uint[] words, long position, byte previous = 15)
    {
      var nibble = GetByteAt(words, position);
      if (nibble == 5)
        return previous != 8 ? (byte)4 : (byte)1;
      if (nibble == 10)
        return previous != 4 ? (byte)2 : (byte)8;
      return nibble;
    }

    /// <summary>
    /// Scans nibble by nibble, skipping whole zero words; if nothing is set it returns a position
    /// at or past the cell count, which ends the caller's loop.
    /// </summary>
    private static long FindNextSetBit2(uint[] words, long position, long length)
    {
      var wordIndex = position / 8;
      var nibble = (int)(position % 8);

      while (wordIndex < words.Length)
      {
        if (words[wordIndex] == 0u)
        {
          nibble = 0;
          wordIndex++;
          continue;
        }

        var mask = (uint)(15 << (nibble * 4 & 31));
        while ((words[wordIndex] & mask) == 0u)
        {
          mask <<= 4;
          nibble++;
        }

        break;
      }

      return wordIndex * 8 + nibble;
    }

    /// <summary>
    /// Each trace follows the nibble directions from a set cell until it returns to its start,
    /// clearing each direction it uses so no edge is walked twice. The search then restarts from
    /// the same start, which now finds the next uncleared cell. Chains of a single cell are
    /// discarded.
    /// </summary>
    private static List<List<GridCell4>> CollectRuns2(uint[] words, long stride, long length)
    {
      var chains = new List<List<GridCell4>>();
      long start = 0;

      while (true)
      {
        start = FindNextSetBit2(words, start, length);
        if (start >= length) break;

        var chain = new List<GridCell4>();
        var position = start;
        var direction = GetNeighbourDirection(words, position, 15);
        do
        {
          chain.Add(new GridCell4 { First = position, Second = direction });
          SetNibbleAt(words, position, direction);
          position = ApplyBitOffset(position, direction, stride);
          direction = GetNeighbourDirection(words, position, direction);
        } while (position != start);

        if (chain.Count <= 1) continue;
        chains.Add(chain);
      }

      return chains;
    }
  }
}

/*
 * Builds infill toolpaths for plastic layers in two patterns, lateral zig-zag and lidinoid,
 * returning each line as a list of Segments. The island overloads loop over the islands, call the
 * per-island overload and concatenate the non-empty results. The lateral zig-zag per-island method
 * turns extrusion width, infill percent and absolute Z into a line spacing and a Z-dependent
 * offset, then hands both to another overload. The lidinoid method shifts and optionally inflates
 * the outlines, rotates them, and clips a lattice against each outer path and its holes. It then
 * rotates the clipped lines back and shifts them by the same offset. Private bit-mask helpers turn
 * a threshold grid into packed row bits and closed zig-zag paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
  public partial class InfillHelperPlastic
  {

    public virtual List<List<Segment>> GetLateralZigZagInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox, long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
    {
      List<List<Segment>> totalLines = new List<List<Segment>>();

      // Empty or invalid input gives an empty list rather than an exception, so callers can
      // concatenate results without null checks.
      if (areaIslands == null || !areaIslands.Any() || partBoundingBox == null || extrusionWidthUM <= 0) return totalLines;
      if (infillPercent <= 0) return totalLines;

      foreach (List<List<ScaledPoint>> areaOutlines in areaIslands)
      {
        // Null or empty islands are skipped here, so one bad island does not drop the others.
        if (areaOutlines == null || !areaOutlines.Any()) continue;
        var temp = GetLateralZigZagInfill(areaOutlines, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree,
          infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM);
        if (!temp.Any()) continue;
        totalLines.AddRange(temp);
      }

      return totalLines;
    }

    public List<List<Segment>> GetLateralZigZagInfill(List<List<ScaledPoint>> areaOutlines,
      BoundingBox partBoundingBox, long extrusionWidthUM, double infillPercent,
      double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM,
      long absoluteZUM)
    {
      if (areaOutlines == null || !areaOutlines.Any() || partBoundingBox == null
          || extrusionWidthUM <= 0 || infillPercent <= 0)
      {
        return new List<List<Segment>>();
      }

      double extrusionWidthMMd = ScaledHelper.UnscaleToDouble(extrusionWidthUM);
      // Spacing grows as the percent falls. For example, a 0.4 mm width at 20% gives 0.4 / 0.2 =
      // 2.0 mm between lines.
      double spacingD = extrusionWidthMMd / (infillPercent / 100);

      double hiRatioLineDensityD = Math.Abs(AngleCalculator.cgpi(ConstantProvider.NumericConstants(45), extrusionWidthMMd, infillLayerHeightMM));
      // The floor of 0.01 keeps the divisor of the next ratio away from zero when the angle
      // calculation returns a tiny or zero value.
      hiRatioLineDensityD = Math.Max(hiRatioLineDensityD, 0.01);
      double lineDensitylD = spacingD / ConstantProvider.NumericConstants(3);
      double zDivD = RatioCalculator.cgqm(lineDensitylD / hiRatioLineDensityD, infillLayerHeightMM);

      double normalizedZD = ValueClamper2.cgqq(ScaledHelper.UnscaleToDouble(absoluteZUM), zDivD * ConstantProvider.NumericConstants(3));
      // The offset follows a triangle wave over Z. Up to zDivD it rises linearly from 0 to
      // lineDensitylD. After that it is measured from the end of the period (zDivD times the
      // constant), so it shrinks as normalizedZD approaches that end.
      double rotD = (normalizedZD <= zDivD)
        ? (normalizedZD / zDivD * lineDensitylD)
        : ((zDivD * ConstantProvider.NumericConstants(3) - normalizedZD) / zDivD * lineDensitylD);

      // The single computed offset is passed as a one-element collection, together with the
      // spacing in millimetres instead of the percent.
      return GetLateralZigZagInfill(areaOutlines, partBoundingBox, extrusionWidthUM,
        spacingD, infillAngleDegree, [rotD], infillExtensionUM, layerIndex);

    }

    /// <summary>
    /// Returns a remainder in [0, b). For example, a = -1 and b = 3 give -1, which is shifted to 2.
    /// A remainder within 0.01 of either 0 or b snaps to 0.
    /// </summary>
    private static double PositiveModulo3(double a, double b)
    {
      double c = a % b;
      if (c < 0.0)
      {
        c += b;
      }

      if (c >= 0.01 && b - c >= 0.01)
      {
        return c;
      }
      return 0.0;

    }

    #region Lidinoid

    public virtual List<List<Segment>> GetLidinoidInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox, long extrusionWidthUM, int infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
    {
      List<List<Segment>> totalLines = new List<List<Segment>>();

      if (areaIslands == null || !areaIslands.Any() || partBoundingBox == null || extrusionWidthUM <= 0) return totalLines;
      if (infillPercent <= 0) return totalLines;

      foreach (List<List<ScaledPoint>> areaOutlines in areaIslands)
      {
        // There is no null check here, but the per-island overload returns an empty list for a
        // null or empty island, and the following check skips it.
        var temp = GetLidinoidInfill(areaOutlines, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM);
        if (!temp.Any()) continue;
        totalLines.AddRange(temp);
      }

      return totalLines;
    }

    public List<List<Segment>> GetLidinoidInfill(List<List<ScaledPoint>> areaOutlines, BoundingBox partBoundingBox, long extrusionWidthUM, int infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
    {

      double density;
      var sc = new InfillOffsetContext();
      List<List<Segment>> totalLines = new List<List<Segment>>();

      if (areaOutlines == null || !areaOutlines.Any() || partBoundingBox == null || extrusionWidthUM <= 0) return totalLines;
      if (infillPercent <= 0) return totalLines;

      // Convert to PathsD + apply infillExtensionUM
      sc.Offset = OffsetCalculator.cfoq(partBoundingBox);
      PathsD clipsD = InfillPolygonHelper.ConvertScaledToPathsD(areaOutlines.Select(sc.CopyPath).ToList());
      // With a zero extension the outlines are only copied. Otherwise they are grown or shrunk by
      // the extension in millimetres, using mitered corners.
      PathsD offsetClipsD = (infillExtensionUM != 0)
        ? PathInflater.cfbk(clipsD,
            ScaledHelper.UnscaleToDouble(infillExtensionUM),
            InfillJoinType.Miter, DefaultJoinSettings.cexe(), ConstantProvider.GetConstant(18), ConstantProvider.NumericConstants(3))
        : PathCopier.cfiq(clipsD);

      // Angle
      double rotateAngleD = infillAngleDegree * ConstantProvider.NumericConstants(38) / ConstantProvider.NumericConstants(58) + ConstantProvider.NumericConstants(129);

      // Rotate polygons 
      PathsD rotatedClipsD = PathRotator.cfvg(offsetClipsD, -rotateAngleD);

      // Calculate line density - this is how coarse or sparse the infill will be.
      density = Math.Max(0.0, Math.Min(ConstantProvider.NumericConstants(2), InfillDensityMapper.cfmw(infillPercent)));
      double kLineDensityD = Math.Min(ConstantProvider.NumericConstants(87), density);
      // A density at or below 0.01 yields no lines. This also protects the lineSpacing division
      // below from a near-zero divisor.
      if (kLineDensityD <= 0.01)
      {
        return totalLines;
      }

      double D = ScaledHelper.UnscaleToDouble(extrusionWidthUM);
      double margin = ConstantProvider.NumericConstants(3) * ScaledHelper.UnscaleToDouble(extrusionWidthUM);
      double minLength = ConstantProvider.NumericConstants(97) * ScaledHelper.UnscaleToDouble(extrusionWidthUM);
      // Spacing is inversely proportional to density, so doubling kLineDensityD halves the
      // distance between lattice lines.
      double lineSpacing = ConstantProvider.NumericConstants(142) * D / kLineDensityD;
      double zD = ScaledHelper.UnscaleToDouble(absoluteZUM);

      // Calculate bounding box
      var (minPdspace, maxPdspace) = BoundsCalculator.cgik(rotatedClipsD);
      var (outerPaths, innerPaths) = PathPairSplitter.cfiu(rotatedClipsD);
      // The bounds are widened by margin on every side, so the lattice overhangs the region and
      // clipping, not the lattice edge, decides where lines end.
      minPdspace = new PointD(minPdspace.x - margin, minPdspace.y - margin, ScaledHelper.UnscaleToDouble(absoluteZUM));
      maxPdspace = new PointD(maxPdspace.x + margin, maxPdspace.y + margin, ScaledHelper.UnscaleToDouble(absoluteZUM));

      PathsD lattice = PathClipper.cgqy(PointLineIntersector.cgqw(minPdspace, maxPdspace, zD, lineSpacing), ConstantProvider.NumericConstants(76));

      foreach (PathD outer in outerPaths)
      {
        var filter = new PathFilterContext();
        filter.CurrentPath = outer;
        // Only the inner paths that the filter selects for the current outer path are treated as
        // its holes, so each outer region is clipped with its own holes.
        PathsD holes = PathCollector.cfjc(innerPaths.Where(filter.IsSelected), PathKind.Closed);
        PathsD region = PathIntersector.cfws(filter.CurrentPath, holes);

        foreach (PathD line in ClipExecutor.cfji(lattice, region, FillRuleMapper.cfjk(zD), InfillFillRule.EvenOdd, ConstantProvider.GetConstant(18), InfillOpenPathMode.Open))
        {
          // Clipped pieces with too few points, or shorter than minLength, are dropped as too
          // small to print.
          if (line.Count < ConstantProvider.GetConstant(5) || PathDistanceCalculator.cgrc(line) < minLength)
          {
            continue;
          }
          // The clipped line is rotated with the opposite sign to the earlier polygon rotation.
          // The lattice is built in the rotated frame and the lines are brought back by this step.
          PathD rotatedLine = PathOffsetter2.cfis(line, rotateAngleD);
          if (rotatedLine.Count < ConstantProvider.GetConstant(5))
          {
            continue;
          }

          List<Segment> segment = new List<Segment>();
          // Consecutive point pairs become segments, so a line of 4 points yields 3 segments.
          for (int point1 = 0; point1 + 1 < rotatedLine.Count; point1++)
          {
            var A = PointFactory.cfvq(rotatedLine[point1], 0, 0);
            var B = PointFactory.cfvq(rotatedLine[point1 + 1], 0, 0);
            // sc.Offset is added to X and Y of both endpoints, while Z is kept as produced by the
            // point factory.
            segment.Add(new Segment(new ScaledPoint(A.X + sc.Offset.X, A.Y + sc.Offset.Y, A.Z), new ScaledPoint(B.X + sc.Offset.X, B.Y + sc.Offset.Y, B.Z)));
          }
          totalLines.Add(segment);
        }
      }
      return totalLines;
    }

    private static byte[] BuildBitReverseTable()
    {
      // Each entry depends only on its index. The index bits are combined into x and a shifted
      // copy into m, and the entry keeps the bits set in m but not in x, masked.
      byte[] table = new byte[ConstantProvider.GetConstant(36)];
      for (uint i = 0; i < (uint)ConstantProvider.GetConstant(36); ++i)
      {
        uint x = (i & 1) |
                 ((i >> 1) & (uint)ConstantProvider.GetConstant(14)) |
                 ((i << ConstantProvider.GetConstant(5)) & (uint)ConstantProvider.GetConstant(18));
        uint m = (x >> 1) | ((x << ConstantProvider.GetConstant(8)) & (uint)ConstantProvider.GetConstant(18));
        table[i] = (byte)((int)(~x & m) & ConstantProvider.GetConstant(6));
      }
      return table;
    }

    private static PathsD BuildZigZagPaths(InfillLayout lg, double skewD)
    {
      // A layout with no positive width or height produces an empty path collection.
      if (lg.Width2 <= 0 || lg.Height <= 0)
      {
        return PathsFactory2.ceto(PathKind.Default, 0);
      }

      // One mask word is computed per column, and the division plus one covers a partial last
      // column.
      int columns = (int)(lg.Extent / ConstantProvider.GetConstant(37)) + 1;
      uint[] system = new uint[columns];
      for (int i = 0; i < columns; i += 1)
      {
        system[i] = ComputeColumnMask(lg, i);
      }
      int cells = (int)(lg.Extent / ConstantProvider.GetConstant(18)) + 1;
      uint[] sections = new uint[cells];
      for (int i = 0; i < cells; i += 1)
      {
        sections[i] = PackRowBits(system, i, lg.Spacing, lg.Extent, columns);
      }
      var toolpath = GridRowSplitter.cgri(sections, lg.Spacing, lg.Extent);
      GridRowValidator.cgrk(lg, toolpath);
      var paths = PathsFactory2.ceto(PathKind.Default, toolpath.Count);
      // Each row run from the splitter becomes one closed path. The first point is appended again
      // at the end, and runs with too few cells are skipped.
      foreach (List<GridCell> segment in toolpath)
      {
        if (segment.Count < ConstantProvider.GetConstant(5))
        {
          continue;
        }
        PathD path = PathFactory.ceuc(PathKind.Default, 0);
        foreach (GridCell p in segment)
        {
          path.Add(GridCellPointResolver.cgrm(lg, p.Column, p.Row));
        }
        path.Add(path[0]);
        // The skew step runs only for non-negative skewD. A negative value leaves the closed path
        // unchanged.
        if (skewD >= 0.0)
        {
          path = PathOffsetter3.cgro(path, skewD);
        }
        // The path is checked again after skewing, since that step may return fewer points.
        if (path.Count < ConstantProvider.GetConstant(5))
        {
          continue;
        }
        paths.Add(path);
      }
      return paths;

    }

    private static uint ComputeColumnMask(InfillLayout lg, int column)
    {
      // The walk starts at the column's first bit position, expressed as a row and an offset
      // within a row of lg.Spacing positions.
      long start = (long)column * ConstantProvider.GetConstant(37);
      long row = start / lg.Spacing;
      long offset = start % lg.Spacing;
      uint mask = 0;
      for (int bit = 0; bit < ConstantProvider.GetConstant(37); bit++)
      {
        long x = (row - 1) * lg.RowStride;
        long y = (offset - 1) * lg.RowStride;
        // Coordinates come from the row and offset, each shifted down by one and scaled by
        // RowStride. A bit is set only inside the layout bounds and where the tester's value
        // exceeds Threshold.
        bool inside = x >= 0 && x < lg.Width2 && y >= 0 && y < lg.Height;
        if (inside && GridThresholdTester.cgrq(lg, x, y) > lg.Threshold)
        {
          mask |= (uint)(1 << (bit & ConstantProvider.GetConstant(19)));
        }
        offset++;
        // When the offset reaches Spacing it wraps to 0 and the row advances, so the walk
        // continues across row boundaries.
        if (offset >= lg.Spacing)
        {
          row++;
          offset = 0;
        }
      }
      return mask;
    }

    private static uint PackRowBits(uint[] sections, int point, long lengthD, long cellCount, int yzStride)
    {
      long cellIndex = (long)point * ConstantProvider.GetConstant(18);
      // Two packed lookups, one at cellIndex and one lengthD further on, are merged into x, with
      // the second shifted into the high bits.
      uint x = GridBitPacker.cgrs(sections, cellIndex, cellCount, yzStride) |
               GridBitPacker.cgrs(sections, cellIndex + lengthD, cellCount, yzStride) << ConstantProvider.GetConstant(36);
      // An all-zero x, or x equal to that constant, gives 0 directly without the table loop.
      if (x == 0 || (int)x == ConstantProvider.GetConstant(209))
      {
        return 0;
      }
      uint finalResult = 0;
      for (int mask = 0; mask < ConstantProvider.GetConstant(37); mask += ConstantProvider.GetConstant(12))
      {
        // On each pass a small index is taken from x's low bits and a shifted group of higher
        // bits. The table value is OR-ed into the result at the pass's bit position, and x then
        // moves right by one.
        byte lowMask = (byte)(((int)x & ConstantProvider.GetConstant(8)) | ((int)(x >> ConstantProvider.GetConstant(48)) & ConstantProvider.GetConstant(148)));
        finalResult |= (uint)argr[lowMask] << (mask & ConstantProvider.GetConstant(19));
        x >>= 1;
      }
      return finalResult;
    }
    #endregion
  }
}

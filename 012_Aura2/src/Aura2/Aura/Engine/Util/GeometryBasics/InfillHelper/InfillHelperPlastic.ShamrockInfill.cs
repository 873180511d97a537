/*
 * Generates infill for a layer as lists of connected line segments. The island overload runs the
 * outline overload once per island and concatenates the non-empty results. For each island, the
 * outlines are converted to double paths, optionally inflated, rotated by the negative of a
 * computed angle, and padded to a bounding box. BuildInfillPaths then turns that box into closed
 * pattern paths: it sets a flag per grid cell, converts neighbouring flags into per-cell codes and
 * traces chains of cells. The pattern is clipped against each outer outline minus its holes,
 * rotated back and split into segments; the remaining helpers do rounding division, point
 * de-duplication and bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
	public partial class InfillHelperPlastic
	{
		/// <summary>
		/// Takes X from the edge itself and Y from the edge's b-th point, with Z fixed at 0.
		/// </summary>
		private static ScaledPoint MakeScaledPoint(InfillEdge2 a, int b)
		{
			return new ScaledPoint(EdgeCoordinateReader2.GetX(a), PointYAccess.GetY(EdgeGroupAccessor.GetPoints(a)[b]), 0L);
		}

		/// <summary>
		/// Appends b when the list is empty or when its last point differs from b, so only
		/// consecutive duplicates are kept out.
		/// </summary>
		private static void AddDistinctPoint(List<ScaledPoint> a, ScaledPoint b)
		{
			int num;
			if (a.Count != 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			if (num == 0)
			{
				int num2;
				if (SingletonHolder1254.IsDifferent(a[a.Count - 1], b))
				{
					num2 = 0;
				}
				else
				{
					num2 = 1;
				}
				if (num2 != 0)
				{
					return;
				}
			}
			a.Add(b);
		}

		/// <summary>
		/// Walks from the end down to index 1 and removes each point that
		/// SingletonHolder2635.IsSame matches to its predecessor. Going backwards keeps the
		/// unvisited indices valid; [A, A, B] becomes [A, B], and an empty list skips the loop.
		/// </summary>
		private static void RemoveCollinearPoints2(List<ScaledPoint> a)
		{
			int num = a.Count - 1;
			while (num > 0)
			{
				int num2;
				if (SingletonHolder2635.IsSame(a[num], a[num - 1]))
				{
					num2 = 0;
				}
				else
				{
					num2 = 1;
				}
				if (num2 == 0)
				{
					a.RemoveAt(num);
				}
				num--;
			}
		}

		/// <summary>
		/// Counts how many whole steps of b fit into a-1, then stretches the spacing so that many
		/// steps cover a-1 exactly. For example, a=101 and b=30 give 3 steps and a spacing of 33.
		/// If no step fits, b is returned; a spacing too far above b, compared through configured
		/// factors, is capped.
		/// </summary>
		private static long AdjustSpacing(long a, long b)
		{
			long num = Math.Max(0L, (a - 1L) / b);
			if (num == 0L)
			{
				return b;
			}
			long num2 = (a - 1L) / num;
			if ((double)num2 / (double)b > ConstantProvider.NumericConstants(43))
			{
				num2 = (long)Math.Floor(b * ConstantProvider.NumericConstants(43) + ConstantProvider.NumericConstants(16));
			}
			return num2;
		}

		/// <summary>
		/// Returns (minX, minY, maxX, maxY) over every point of every list, or all zeros when there
		/// are no points.
		/// </summary>
		private static (long, long, long, long) GetPointExtremes(IEnumerable<List<ScaledPoint>> a)
		{
			List<ScaledPoint> list = a.SelectMany(p => p).ToList();
			if (list.Count == 0)
			{
				return (0L, 0L, 0L, 0L);
			}
			long item = list.Min(p => p.X);
			long item2 = list.Min(p => p.Y);
			long item3 = list.Max(p => p.X);
			return (item, item2, item3, list.Max(p => p.Y));
		}

		/// <summary>
		/// Both lower values are the smaller of the box's minimum X and Y, and both upper values
		/// the larger of its maximum X and Y, so the range is square. Each value is multiplied by
		/// the square root of a configured constant, and the checked casts throw OverflowException
		/// on overflow.
		/// </summary>
		private static (long, long, long, long) GetScaledBoundsDiagonal(BoundingBox a)
		{
			long num = Math.Min(SingletonHolder4265.GetMin(a).X, SingletonHolder4265.GetMin(a).Y);
			long num2 = Math.Min(SingletonHolder4265.GetMin(a).Y, SingletonHolder4265.GetMin(a).X);
			long num3 = Math.Max(SingletonHolder4275.GetMax(a).X, SingletonHolder4275.GetMax(a).Y);
			long num4 = Math.Max(SingletonHolder4275.GetMax(a).Y, SingletonHolder4275.GetMax(a).X);
			double num5 = Math.Sqrt(ConstantProvider.NumericConstants(3));
			return (checked((long)((double)num * num5)), checked((long)((double)num2 * num5)), checked((long)((double)num3 * num5)), checked((long)((double)num4 * num5)));
		}

		/// <summary>
		/// C# division truncates toward zero, so an inexact quotient with negative a is lowered by
		/// one. For example, -7/2 gives -3, which becomes -4; with positive b this is the floor.
		/// The checked cast throws if the result is outside int.
		/// </summary>
		private static int DivideRoundDownToInt(long a, long b)
		{
			long num = a / b;
			int num2;
			if (a % b != 0L)
			{
				num2 = 0;
			}
			else
			{
				num2 = 1;
			}
			if (num2 == 0 && a < 0)
			{
				num--;
			}
			return checked((int)num);
		}

		/// <summary>
		/// Same floor rule as DivideRoundDownToInt but keeps the long result: -7/2 gives -4 and 7/2
		/// gives 3.
		/// </summary>
		private static long DivideRoundDown(long a, long b)
		{
			long num = a / b;
			int num2;
			if (a % b != 0L)
			{
				num2 = 0;
			}
			else
			{
				num2 = 1;
			}
			if (num2 == 0 && a < 0)
			{
				num--;
			}
			return num;
		}

		/// <summary>
		/// An inexact quotient with positive a is raised by one, so 7/2 gives 4 while -7/2 stays at
		/// -3; with positive b this is the ceiling.
		/// </summary>
		private static int DivideRoundUpToInt(long a, long b)
		{
			long num = a / b;
			int num2;
			if (a % b != 0L)
			{
				num2 = 0;
			}
			else
			{
				num2 = 1;
			}
			if (num2 == 0 && a > 0)
			{
				num++;
			}
			return checked((int)num);
		}

		/// <summary>
		/// Adds half of b (rounded down) to the magnitude of a before dividing, so halves round
		/// away from zero. For example, 7/2 gives 4, -7/2 gives -4, 5/4 gives 1 and 6/4 gives 2; a
		/// non-positive b throws.
		/// </summary>
		private static long DivideRoundHalfAway(long a, long b)
		{
			if (b <= 0)
			{
				throw new ArgumentOutOfRangeException(StringTable.GetFormatString(17013));
			}
			if (a < 0)
			{
				return -((-a + b / 2) / b);
			}
			return (a + b / 2) / b;
		}

		/// <summary>
		/// The output keeps island order, and islands that produce no pieces add nothing.
		/// </summary>
		public virtual List<List<Segment>> GetShamrockInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox, long extrusionWidthUM, int infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
		{
			List<List<Segment>> list = new List<List<Segment>>();
			foreach (List<List<ScaledPoint>> item in areaIslands)
			{
				List<List<Segment>> shamrockInfill = GetShamrockInfill(item, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM);
				int num;
				if (shamrockInfill.Any())
				{
					num = 0;
				}
				else
				{
					num = 1;
				}
				if (num == 0)
				{
					list.AddRange(shamrockInfill);
				}
			}
			return list;
		}

		public List<List<Segment>> GetShamrockInfill(List<List<ScaledPoint>> areaOutlines, BoundingBox partBoundingBox, long extrusionWidthUM, int infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
		{
			List<List<Segment>> list2 = new List<List<Segment>>();
			// Missing outlines, a non-positive extrusion width or a non-positive infill percent
			// yield an empty result before any geometry work.
			if (areaOutlines == null || !areaOutlines.Any() || extrusionWidthUM <= 0 || infillPercent <= 0)
			{
				return list2;
			}
			PathsD pathsD = PathsConverter.ToPathsD(areaOutlines);
			PathsD inflated = infillExtensionUM != 0L
				? PathInflater2.InflatePaths(pathsD, UnitConverter.ToMillimeters(infillExtensionUM), InfillJoinType.Square, DefaultJoinSettings.GetEndType(), ConstantProvider.GetConstant(2), false, ConstantProvider.GetConstant(194), ConstantProvider.GetConstant(195), ConstantProvider.GetConstant(18), ConstantProvider.NumericConstants(3))
				: PathCopier2.Copy(pathsD);
			// The outlines are rotated by -angle so the pattern can be built in a fixed
			// orientation, and every clipped piece is rotated by +angle afterwards to match the
			// part again.
			double angle = infillAngleDegree * ConstantProvider.NumericConstants(38) / ConstantProvider.NumericConstants(58) + ConstantProvider.NumericConstants(7);
			PathsD rotatedPathsD = PathRotator.Rotate(inflated, -angle);
			// The mapped density is clamped between two configured bounds and then capped once
			// more; at or below a threshold, no infill is produced.
			double density = Math.Max(ConstantProvider.NumericConstants(7), Math.Min(ConstantProvider.NumericConstants(2), InfillDensityMapper.ToDensity(infillPercent)));
			double limitedDensity = Math.Min(ConstantProvider.NumericConstants(87), density);
			if (limitedDensity <= ConstantProvider.NumericConstants(4))
			{
				return list2;
			}
			double extrusionWidth = UnitConverter.ToMillimeters(extrusionWidthUM);
			// Spacing is inversely proportional to density, so doubling the density halves the gap
			// between pattern lines.
			double lineSpacing = ConstantProvider.NumericConstants(142) * extrusionWidth / limitedDensity;
			(PointD min, PointD max) = BoundsCalculator.GetBounds(rotatedPathsD);
			// Padding the bounds on every side by a multiple of the extrusion width lets the
			// pattern reach past the outline before clipping.
			double margin = ConstantProvider.NumericConstants(3) * UnitConverter.ToMillimeters(extrusionWidthUM);
			min = new PointD(PointXReader.GetX(ref min) - margin, PointYReader.GetY(ref min) - margin, ConstantProvider.NumericConstants(7));
			max = new PointD(PointXReader.GetX(ref max) + margin, PointYReader.GetY(ref max) + margin, ConstantProvider.NumericConstants(7));
			double z = UnitConverter.ToMillimeters(absoluteZUM);
			// The pattern is built once per island and reused to clip every outer outline of that
			// island.
			PathsD pattern = BuildInfillPaths(new InfillContext2(min, max, z, lineSpacing), ConstantProvider.NumericConstants(76));
			(PathsD outlines, PathsD holes) = PathPairSplitter.Split(rotatedPathsD);
			double minDiagonal = ConstantProvider.NumericConstants(97) * UnitConverter.ToMillimeters(extrusionWidthUM);
			IEnumerator<PathD> enumerator = PathEnumeratorFactory.GetEnumerator(outlines);
			try
			{
				while (enumerator.MoveNext())
				{
					PathHolderL holder = new PathHolderL();
					holder.Path = enumerator.Current;
					// Each outer outline is clipped only with the holes that holder.IsInside
					// places inside it.
					List<PathD> outlineHoles = holes.Where(holder.IsInside).ToList();
					// Clips the pattern to the outline minus its holes using the non-zero fill
					// rule, keeping the open pieces.
					IEnumerator<PathD> enumerator2 = PathEnumeratorFactory.GetEnumerator(InfillPathFiller.Fill(pattern, holder.Path, PathCollector.Collect(outlineHoles, PathKind.Hole), DefaultJoinSettings.GetEndType(), InfillFillRule.NonZero, ConstantProvider.GetConstant(18), InfillOpenPathMode.Keep));
					try
					{
						while (enumerator2.MoveNext())
						{
							PathD current = enumerator2.Current;
							// Drops pieces with fewer than two points or with a diagonal shorter
							// than a multiple of the extrusion width.
							if (PathCounter.Count(current) < 2 || PathMeasure.GetDiagonalLength(current) < minDiagonal)
							{
								continue;
							}
							PathD rotatedPathD = PathOffsetter2.Rotate(current, angle);
							if (PathCounter.Count(rotatedPathD) < 2)
							{
								continue;
							}
							List<Segment> list3 = new List<Segment>();
							// Each pair of consecutive points becomes one segment, so n points
							// give n-1 segments, kept together as one list per piece.
							for (int num11 = 0; num11 + 1 < PathCounter.Count(rotatedPathD); num11++)
							{
								list3.Add(SingletonHolder1305.CreateSegment(PointFactory.ToPoint(PathPointAccessor.GetPoint(rotatedPathD, num11), 0, 0), PointFactory.ToPoint(PathPointAccessor.GetPoint(rotatedPathD, num11 + 1), 0, 0)));
							}
							list2.Add(list3);
						}
					}
					finally
					{
						if (enumerator2 != null)
						{
							enumerator2.Dispose();
						}
					}
				}
			}
			finally
			{
				// Both enumerators are disposed in finally blocks, so they are released even when
				// clipping throws.
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			return list2;
		}

		/// <summary>
		/// Fills one entry per index up to a configured count; each entry depends only on shifts
		/// and masks of its index.
		/// </summary>
		private static byte[] BuildReverseBitTable()
		{
			byte[] array = new byte[ConstantProvider.GetConstant(36)];
			for (uint num2 = 0u; num2 < (uint)ConstantProvider.GetConstant(36); num2++)
			{
				uint num3 = (num2 & 1u) | ((num2 >> 1) & (uint)ConstantProvider.GetConstant(14)) | ((num2 << 2) & (uint)ConstantProvider.GetConstant(18));
				uint num = (num3 >> 1) | ((num3 << ConstantProvider.GetConstant(8)) & (uint)ConstantProvider.GetConstant(18));
				array[(int)num2] = (byte)((int)(~num3 & num) & ConstantProvider.GetConstant(6));
			}
			return array;
		}

		/// <summary>
		/// Steps: flag words from ComputePatternBits, code words from BuildPatternWord, then chains
		/// from TraceChains ordered by OrderChains, each turned into a closed path. A non-positive
		/// StepX or StepY yields an empty path set.
		/// </summary>
		private static PathsD BuildInfillPaths(InfillContext2 a, double b)
		{
			if (a.StepX <= 0 || a.StepY <= 0)
			{
				return PathsFactory2.Create(PathKind.Default, 0);
			}
			// The +1 word holds the cells left over when CellCount is not a multiple of the cells
			// per word.
			int bitWordCount = (int)(a.CellCount / ConstantProvider.GetConstant(37)) + 1;
			uint[] bits = new uint[bitWordCount];
			for (int i = 0; i < bitWordCount; i++)
			{
				bits[i] = ComputePatternBits(a, i);
			}
			int patternWordCount = (int)(a.CellCount / ConstantProvider.GetConstant(18)) + 1;
			uint[] pattern = new uint[patternWordCount];
			for (int j = 0; j < patternWordCount; j++)
			{
				pattern[j] = BuildPatternWord(bits, j, a.CellY, a.CellCount, bitWordCount);
			}
			List<List<GridCell3>> chains = TraceChains(pattern, a.CellY, a.CellCount);
			OrderChains(a, chains);
			PathsD paths = PathsFactory2.Create(PathKind.Default, chains.Count);
			foreach (List<GridCell3> chain in chains)
			{
				if (chain.Count < 2)
				{
					continue;
				}
				// Capacity is one more than the cell count because the first point is repeated at
				// the end to close the path.
				PathD path = PathFactory.Create(PathKind.Default, chain.Count + 1);
				foreach (GridCell3 cell in chain)
				{
					PathAppender.Add(path, GetCellPoint(a, cell.Column, cell.Row));
				}
				PathAppender.Add(path, PathPointAccessor.GetPoint(path, 0));
				if (b >= ConstantProvider.NumericConstants(7))
				{
					path = SimplifyPath(path, b);
				}
				if (PathCounter.Count(path) >= 2)
				{
					PathsAppender.Add(paths, path);
				}
			}
			return paths;
		}

		/// <summary>
		/// Cells are numbered column by column, with CellY cells per column, so word b starts at
		/// column start / CellY and row start % CellY. Each cell samples ((column-1)*StepDivisor,
		/// (row-1)*StepDivisor); with CellY = 5, cell 12 is column 2, row 2, sampled at
		/// (StepDivisor, StepDivisor). Column 0 and row 0 sample negative positions and so stay
		/// unset.
		/// </summary>
		private static uint ComputePatternBits(InfillContext2 a, int b)
		{
			long num2 = (long)b * ConstantProvider.GetConstant(37);
			long num3 = num2 / a.CellY;
			long num4 = num2 % a.CellY;
			uint num = 0u;
			for (int i = 0; i < ConstantProvider.GetConstant(37); i++)
			{
				long num5 = (num3 - 1) * a.StepDivisor;
				long num6 = (num4 - 1) * a.StepDivisor;
				int num7;
				if (num5 < 0 || num5 >= a.StepX || num6 < 0)
				{
					num7 = 0;
				}
				else
				{
					num7 = num6 < a.StepY ? 1 : 0;
				}
				if (num7 != 0 && PointMetric.GetValue(a, num5, num6) > a.Margin)
				{
					num |= (uint)(1 << (i & ConstantProvider.GetConstant(19)));
				}
				num4++;
				if (num4 >= a.CellY)
				{
					num3++;
					num4 = 0;
				}
			}
			return num;
		}

		/// <summary>
		/// The flags at the start cell and at start + c, the same row in the next column, are
		/// joined into one value. Each step builds a lookup byte from both columns' neighbouring
		/// flags and writes its LookupTableD code into the next slot. An all-zero join, or a join
		/// equal to a configured value, returns 0.
		/// </summary>
		private static uint BuildPatternWord(uint[] a, int b, long c, long d, int e)
		{
			long num = (long)b * ConstantProvider.GetConstant(18);
			uint num2 = ReadBitsWindow(a, num, d, e) | (ReadBitsWindow(a, num + c, d, e) << ConstantProvider.GetConstant(36));
			int num3;
			if (num2 != 0)
			{
				num3 = 0;
			}
			else
			{
				num3 = 1;
			}
			if (num3 != 0 || (int)num2 == ConstantProvider.GetConstant(209))
			{
				return 0u;
			}
			uint num4 = 0u;
			for (int i = 0; i < ConstantProvider.GetConstant(37); i += ConstantProvider.GetConstant(12))
			{
				byte b2 = (byte)(((int)num2 & ConstantProvider.GetConstant(8)) | ((int)(num2 >> ConstantProvider.GetConstant(48)) & ConstantProvider.GetConstant(148)));
				num4 |= (uint)LookupTableD[b2] << (i & ConstantProvider.GetConstant(19));
				num2 >>= 1;
			}
			return num4;
		}

		/// <summary>
		/// Returns zero when b lies past the cell count or past the last word. When the window
		/// starts near the end of a word, its upper bits are taken from the following word.
		/// </summary>
		private static uint ReadBitsWindow(uint[] a, long b, long c, int d)
		{
			if (b >= c)
			{
				return 0u;
			}
			long num2 = b / ConstantProvider.GetConstant(37);
			int num = (int)(b % ConstantProvider.GetConstant(37));
			if (num2 >= d)
			{
				return 0u;
			}
			uint num3 = (a[num2] >> (num & ConstantProvider.GetConstant(19))) & (uint)ConstantProvider.GetConstant(210);
			if (num > ConstantProvider.GetConstant(150) && num2 + 1 < d)
			{
				num3 |= (a[num2 + 1] << ((ConstantProvider.GetConstant(37) - num) & ConstantProvider.GetConstant(19))) & (uint)ConstantProvider.GetConstant(210);
			}
			return num3;
		}

		/// <summary>
		/// Each word holds several cell codes of equal width, so cell b is found by its word (b /
		/// slots) and slot (b % slots).
		/// </summary>
		private static byte GetBitValue(uint[] a, long b)
		{
			long num = b / ConstantProvider.GetConstant(18);
			int num2 = (int)(b % ConstantProvider.GetConstant(18));
			return (byte)((int)(a[num] >> ((num2 * ConstantProvider.GetConstant(12)) & ConstantProvider.GetConstant(19))) & ConstantProvider.GetConstant(6));
		}

		/// <summary>
		/// Clears the bits given in c from cell b's code and leaves the other bits and cells
		/// untouched.
		/// </summary>
		private static void SetBitValue(uint[] a, long b, byte c)
		{
			long num = b / ConstantProvider.GetConstant(18);
			int num2 = (int)(b % ConstantProvider.GetConstant(18));
			a[num] &= ~((uint)c << ((num2 * ConstantProvider.GetConstant(12)) & ConstantProvider.GetConstant(19)));
		}

		/// <summary>
		/// Maps a direction code to a neighbouring cell index. With a=20 and c=5, code 1 gives 19,
		/// code 2 gives 25, code 3 gives 20 and code 4 gives 21. The configured code in the default
		/// branch gives 15, and any other code returns a unchanged.
		/// </summary>
		private static long OffsetByDirection2(long a, byte b, long c)
		{
			switch (b - 1)
			{
			case 0:
				return a - 1L;
			case 1:
				return a + c;
			case 2:
				return a;
			case 3:
				return a + 1;
			default:
				if (b != ConstantProvider.GetConstant(18))
				{
					return a;
				}
				return a - c;
			}
		}
	}
}

/*
 * Generates and reshapes infill toolpaths for a layer's area outlines. Line infill rotates the
 * outlines, lays vertical lines on a grid of the line spacing, clips them against the outlines and
 * rotates the pieces back; concentric infill shrinks the area inward again and again and collects
 * every ring. The other methods post-process segments: orient them, group them into parallel rows,
 * and prolong them onto island border segments. SplitIslandWithInnerInfills builds on GetLstPolys
 * and ProlongSegment to cut the island border at each line's ends, so that
 * GetTransitionBetweenSegments can then find border paths starting exactly at those endpoints. No
 * instance state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
#nullable enable
namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
	public partial class InfillHelperUtil
	{
		private const long ASCII = 1;
		private const double EXTENDED_FILL_AMOUNT_PERCENT = 1.2;

		public enum ProlongSegmentFlag
		{
			NONE,
			START,
			END
		}

		/// <summary>
		/// Folds an angle into 0..180 by whole steps of 180, keeping both ends: 370 gives 190 and
		/// then 10, -30 gives 150, and 180 stays 180 because only values above 180 are reduced.
		/// </summary>
		public static int RecalculateAngle(int inputAngleDegree)
		{
			while (inputAngleDegree > 180)
			{
				inputAngleDegree -= 180;
			}
			while (inputAngleDegree < 0)
			{
				inputAngleDegree += 180;
			}
			return inputAngleDegree;
		}

		/// <summary>
		/// Same folding into 0..360 with both ends kept, so 360 stays 360 and -90 becomes 270.
		/// </summary>
		public static double RecalculateAngle(double inputAngleDegree)
		{
			while (inputAngleDegree > 360.0)
			{
				inputAngleDegree -= 360.0;
			}
			while (inputAngleDegree < 0.0)
			{
				inputAngleDegree += 360.0;
			}
			return inputAngleDegree;
		}

		/// <summary>
		/// Normalises each entry in place. The X rule wins: the result has SecondPoint.X &gt;=
		/// FirstPoint.X. The Y rule decides only when X is equal, leaving SecondPoint.Y &lt;=
		/// FirstPoint.Y. For example, (10,0)-&gt;(0,5) is flipped by the Y rule to (0,5)-&gt;(10,0)
		/// and then kept; (0,0)-&gt;(0,10) is flipped to (0,10)-&gt;(0,0).
		/// </summary>
		public void OrientLines(List<Segment> segments)
		{
			ScaledPoint scaledPoint = default(ScaledPoint);
			for (int i = 0; i < segments.Count; i++)
			{
				ScaledPoint scaledPoint2 = segments[i].FirstPoint();
				scaledPoint = segments[i].SecondPoint();
				if (scaledPoint.Y > scaledPoint2.Y)
				{
					// Points are re-read after the flip so that the X test below compares the
					// flipped orientation.
					segments[i] = segments[i].Flip();
					scaledPoint2 = segments[i].FirstPoint();
					scaledPoint = segments[i].SecondPoint();
				}
				if (scaledPoint.X < scaledPoint2.X)
				{
					segments[i] = segments[i].Flip();
				}
			}
		}

		/// <summary>
		/// Groups segments into rows by their distance from the first point of the first segment,
		/// rounded to the nearest multiple of lineSpacingUM. With a spacing of 100, distances 149
		/// and 151 fall into keys 100 and 200. Rows come out in ascending key order, and within a
		/// row the input order is kept. Null or empty input gives an empty list.
		/// </summary>
		public List<List<Segment>> SortLines(List<Segment> segments, long lineSpacingUM)
		{
			List<List<Segment>> list = new List<List<Segment>>();
			Dictionary<long, List<Segment>> dictionary = new Dictionary<long, List<Segment>>();
			if (segments == null || !segments.Any())
			{
				return list;
			}
			ScaledPoint referencePointUM = segments.First().FirstPoint();
			foreach (Segment item in segments)
			{
				long roundedDistance = (int)(Math.Round((double)item.DistanceToPoint(referencePointUM) / (double)lineSpacingUM) * (double)lineSpacingUM);
				if (!dictionary.ContainsKey(roundedDistance))
				{
					dictionary.Add(roundedDistance, new List<Segment> { item });
				}
				else
				{
					dictionary[roundedDistance].Add(item);
				}
			}
			using IEnumerator<KeyValuePair<long, List<Segment>>> enumerator2 = dictionary.OrderBy((KeyValuePair<long, List<Segment>> kvp) => kvp.Key).GetEnumerator();
			// Enumerates the rows sorted by distance key, so the nearest row to the reference
			// point comes first.
			while (enumerator2.MoveNext())
			{
				KeyValuePair<long, List<Segment>> current2 = enumerator2.Current;
				list.Add(new List<Segment>(current2.Value));
			}
			return list;
		}

		/// <summary>
		/// For each line, collects start and end candidates from every island border segment and
		/// then moves the line's own StartPoint and EndPoint onto the nearest candidate. The
		/// Segment objects in lines are mutated; the list itself is not reassigned. Each candidate
		/// carries its polygon index i and its segment index j. On equal distances, FirstOrDefault
		/// keeps the earliest candidate in island order.
		/// </summary>
		public void ProlongSegments(ref List<Segment> lines, List<List<Segment>> island)
		{
			List<(Segment, long, int, int)> list = default(List<(Segment, long, int, int)>);
			List<(Segment, long, int, int)> list2 = default(List<(Segment, long, int, int)>);
			foreach (Segment line in lines)
			{
				list = new List<(Segment, long, int, int)>();
				list2 = new List<(Segment, long, int, int)>();
				for (int i = 0; i < island.Count; i++)
				{
					for (int j = 0; j < island[i].Count; j++)
					{
						var (segment, item, segment2, item2) = ProlongSegment(line, island[i][j]);
						if (segment != null)
						{
							list.Add((segment, item, i, j));
						}
						if (segment2 != null)
						{
							list2.Add((segment2, item2, i, j));
						}
					}
				}
				ScaledPoint? scaledPoint = null;
				ScaledPoint? scaledPoint2 = null;
				// Falls back to a ray search from the endpoint only when no border segment
				// qualified. Its distance is squared, but it is never compared with the unsquared
				// ProlongSegment distances because this branch runs only on an empty list.
				if (!list.Any())
				{
					(ScaledPoint, long, int, int)? tuple = island.FindRayIntersection(line.FirstPoint());
					if (tuple.HasValue)
					{
						Segment item3 = Segment.Create(tuple.Value.Item1, line.SecondPoint());
						long item4 = tuple.Value.Item2 * tuple.Value.Item2;
						list.Add((item3, item4, tuple.Value.Item3, tuple.Value.Item4));
					}
				}
				if (!list2.Any())
				{
					(ScaledPoint, long, int, int)? tuple2 = island.FindRayIntersection(line.SecondPoint());
					if (tuple2.HasValue)
					{
						Segment segment3 = Segment.Create(line.FirstPoint(), tuple2.Value.Item1);
						long item5 = tuple2.Value.Item2 * tuple2.Value.Item2;
						list2.Add((segment3, item5, tuple2.Value.Item3, tuple2.Value.Item4));
					}
				}
				if (list.Count > 0)
				{
					long min = list.Min((item) => item.Item2);
					var val = list.FirstOrDefault<(Segment, long, int, int)>((item) => item.Item2 == min);
					scaledPoint = val.Item1.FirstPoint();
				}
				if (list2.Count > 0)
				{
					long min2 = list2.Min((item) => item.Item2);
					var val2 = list2.FirstOrDefault<(Segment, long, int, int)>((item) => item.Item2 == min2);
					scaledPoint2 = val2.Item1.SecondPoint();
				}
				// An endpoint without any candidate is left where it was.
				if (scaledPoint.HasValue)
				{
					line.StartPoint = scaledPoint.Value;
				}
				if (scaledPoint2.HasValue)
				{
					line.EndPoint = scaledPoint2.Value;
				}
			}
		}

		/// <summary>
		/// Casts the segment as a ray onto one border segment and accepts the hit only if the hit
		/// lies on that border segment. Each endpoint closer to the hit than
		/// ConstantProvider.GetConstant(216) yields a segment with that endpoint replaced by the
		/// hit point, together with the distance. A short segment can yield both. Missing results
		/// are null with -1. An endpoint exactly at the limit passes the first rejection but fails
		/// both &lt; tests, so the method returns two nulls.
		/// </summary>
		public (Segment, long, Segment, long) ProlongSegment(Segment segmentToProlong, Segment segmentAsBorderline)
		{
			ScaledPoint? rayCutPoint = null;
			if (!segmentToProlong.RayCutSegment(segmentAsBorderline, out rayCutPoint) || !rayCutPoint.HasValue)
			{
				return (null, -1L, null, -1L);
			}
			if (!segmentAsBorderline.ContainsPoint(rayCutPoint.Value))
			{
				return (null, -1L, null, -1L);
			}
			// Distances are truncated to whole units by the long cast before they are compared
			// with the limit.
			long firstDistance = (long)segmentToProlong.FirstPoint().DistanceToPoint(rayCutPoint.Value);
			long secondDistance = (long)segmentToProlong.SecondPoint().DistanceToPoint(rayCutPoint.Value);
			if (firstDistance > ConstantProvider.GetConstant(216) && secondDistance > ConstantProvider.GetConstant(216))
			{
				return (null, -1L, null, -1L);
			}
			Segment segment = null;
			long item = -1L;
			long num3 = -1L;
			Segment segment2 = null;
			if (firstDistance < ConstantProvider.GetConstant(216))
			{
				segment = Segment.Create(rayCutPoint.Value, new ScaledPoint(segmentToProlong.SecondPoint()));
				item = firstDistance;
			}
			if (secondDistance < ConstantProvider.GetConstant(216))
			{
				segment2 = Segment.Create(new ScaledPoint(segmentToProlong.FirstPoint()), rayCutPoint.Value);
				num3 = secondDistance;
			}
			return (segment, item, segment2, num3);
		}

		/// <summary>
		/// Collects the same start and end candidates as ProlongSegments, including the
		/// squared-distance ray fallback, but returns them without touching the line. Item3 and
		/// Item4 are the polygon and segment indexes in island that the caller uses to cut the
		/// border.
		/// </summary>
		public (List<(Segment, long, int, int)> firstPoints, List<(Segment, long, int, int)> secondPoints) GetLstPolys(List<List<Segment>> island, Segment line)
		{
			List<(Segment, long, int, int)> list = new List<(Segment, long, int, int)>();
			List<(Segment, long, int, int)> list2 = new List<(Segment, long, int, int)>();
			for (int i = 0; i < island.Count; i++)
			{
				for (int j = 0; j < island[i].Count; j++)
				{
					var (segment, item, segment2, item2) = ProlongSegment(line, island[i][j]);
					if (segment != null)
					{
						list.Add((segment, item, i, j));
					}
					if (segment2 != null)
					{
						list2.Add((segment2, item2, i, j));
					}
				}
			}
			if (!list.Any())
			{
				(ScaledPoint, long, int, int)? tuple = island.FindRayIntersection(line.FirstPoint());
				if (tuple.HasValue)
				{
					Segment item3 = Segment.Create(tuple.Value.Item1, line.SecondPoint());
					long item4 = tuple.Value.Item2 * tuple.Value.Item2;
					list.Add((item3, item4, tuple.Value.Item3, tuple.Value.Item4));
				}
			}
			if (!list2.Any())
			{
				(ScaledPoint, long, int, int)? tuple2 = island.FindRayIntersection(line.SecondPoint());
				if (tuple2.HasValue)
				{
					Segment segment3 = Segment.Create(line.FirstPoint(), tuple2.Value.Item1);
					long item5 = tuple2.Value.Item2 * tuple2.Value.Item2;
					list2.Add((segment3, item5, tuple2.Value.Item3, tuple2.Value.Item4));
				}
			}
			return (firstPoints: list, secondPoints: list2);
		}

		/// <summary>
		/// For each line, takes its nearest start and end hits on the island border and cuts the
		/// two hit border segments at those points. Each cut border segment is replaced by its
		/// pieces of nonzero length, and the line is rebuilt between the two hit points. The work
		/// is done on the lists returned by CloneListWithItems, and those lists are returned.
		/// Precondition: every line needs at least one candidate at each end, otherwise Min throws
		/// InvalidOperationException on the empty list.
		/// </summary>
		public (List<List<Segment>> island, List<List<Segment>> lines) SplitIslandWithInnerInfills(List<List<Segment>> island, List<List<Segment>> lines)
		{
			ScaledPoint firstPointOne = default(ScaledPoint);
			ScaledPoint secondPointOne = default(ScaledPoint);
			Segment one = null;
			Segment two = null;
			List<Segment> list = null;
			Segment one2 = null;
			Segment two2 = null;
			List<Segment> list2 = null;
			Segment one3 = null;
			Segment two3 = null;
			List<Segment> list3 = null;
			List<List<Segment>> list4 = island.CloneListWithItems();
			List<List<Segment>> list5 = lines.CloneListWithItems();
			using (List<List<Segment>>.Enumerator enumerator = list5.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					List<Segment> current = enumerator.Current;
					for (int i = 0; i < current.Count; i++)
					{
						(List<(Segment, long, int, int)>, List<(Segment, long, int, int)>) lstPolys = GetLstPolys(list4, current[i]);
						long minLength = lstPolys.Item1.Min((z) => z.Item2);
						long minLength2 = lstPolys.Item2.Min((z) => z.Item2);
						(Segment, long, int, int) valueTuple = lstPolys.Item1.FirstOrDefault((w) => w.Item2 == minLength);
						(Segment, long, int, int) valueTuple2 = lstPolys.Item2.FirstOrDefault((w) => w.Item2 == minLength2);
						firstPointOne = valueTuple.Item1.FirstPoint();
						secondPointOne = valueTuple2.Item1.SecondPoint();
						// Cutting the higher-indexed border segment of a polygon first keeps the
						// lower index still pointing at the right segment if Replace changes the
						// polygon's length. Across different polygons, the order does not matter.
						if (valueTuple.Item4 < valueTuple2.Item4 || valueTuple.Item3 != valueTuple2.Item3)
						{
							(one, two) = list4[valueTuple2.Item3][valueTuple2.Item4].CutSegmentIntoMultipleSegments(secondPointOne);
							list = new List<Segment>();
							if (one != null && Extensions.NonZeroLength(one) > 0)
							{
								list.Add(one);
							}
							if (two != null && Extensions.NonZeroLength(two) > 0)
							{
								list.Add(two);
							}
							list4[valueTuple2.Item3].Replace(valueTuple2.Item4, list);
							(Segment, Segment) tuple2 = list4[valueTuple.Item3][valueTuple.Item4].CutSegmentIntoMultipleSegments(firstPointOne);
							one2 = tuple2.Item1;
							two2 = tuple2.Item2;
							list2 = new List<Segment>();
							if (one2 != null && Extensions.NonZeroLength(one2) > 0)
							{
								list2.Add(one2);
							}
							if (two2 != null && Extensions.NonZeroLength(two2) > 0)
							{
								list2.Add(two2);
							}
							list4[valueTuple.Item3].Replace(valueTuple.Item4, list2);
						}
						else
						{
							(Segment, Segment) tuple3 = list4[valueTuple.Item3][valueTuple.Item4].CutSegmentIntoMultipleSegments(firstPointOne);
							one3 = tuple3.Item1;
							two3 = tuple3.Item2;
							list3 = new List<Segment>();
							if (one3 != null && Extensions.NonZeroLength(one3) > 0)
							{
								list3.Add(one3);
							}
							if (two3 != null && Extensions.NonZeroLength(two3) > 0)
							{
								list3.Add(two3);
							}
							list4[valueTuple.Item3].Replace(valueTuple.Item4, list3);
							(Segment, Segment) tuple4 = list4[valueTuple2.Item3][valueTuple2.Item4].CutSegmentIntoMultipleSegments(secondPointOne);
							one = tuple4.Item1;
							two = tuple4.Item2;
							list = new List<Segment>();
							if (one != null && Extensions.NonZeroLength(one) > 0)
							{
								list.Add(one);
							}
							if (two != null && Extensions.NonZeroLength(two) > 0)
							{
								list.Add(two);
							}
							list4[valueTuple2.Item3].Replace(valueTuple2.Item4, list);
						}
						// The line now runs exactly between the two cut points, which match the
						// start points of border pieces that GetTransitionBetweenSegments searches
						// for.
						current[i] = Segment.Create(firstPointOne, secondPointOne);
					}
				}
				return (island: list4, lines: list5);
			}
		}

		/// <summary>
		/// Searches the island border for a path from one.FirstPoint to two.FirstPoint and a path
		/// from one.SecondPoint to two.SecondPoint. Each search first walks forward from the border
		/// segment starting at that point and, if the forward walk fails, walks backward using
		/// flipped segments. A walk stops without success once its summed length exceeds
		/// maxTransitionLengthUM, or when it reaches the other end of one, where it would run along
		/// the line itself. The result is (found, path) for each pair of endpoints; a path is null
		/// unless it was found.
		/// </summary>
		public (bool, List<Segment>?, bool, List<Segment>?) GetTransitionBetweenSegments(Segment one, Segment two, List<List<Segment>> island, int maxTransitionLengthUM)
		{
			(bool, int, List<Segment>) tuple = default((bool, int, List<Segment>));
			(bool, int, List<Segment>) tuple2 = default((bool, int, List<Segment>));
			(bool, int, List<Segment>) tuple3 = default((bool, int, List<Segment>));
			(bool, int, List<Segment>) tuple4 = default((bool, int, List<Segment>));
			List<Segment> list = null;
			int startIndex = -1;
			tuple = (false, 0, new List<Segment>());
			tuple2 = (false, 0, new List<Segment>());
			tuple3 = (false, 0, new List<Segment>());
			tuple4 = (false, 0, new List<Segment>());
			foreach (List<Segment> item in island)
			{
				bool loopAbortionFlag = false;
				for (int num = 0; num < item.Count; num++)
				{
					ScaledPoint null1 = one.FirstPoint();
					if (Extensions.Equals(ref null1, item[num].FirstPoint()))
					{
						startIndex = num;
						list = item;
						loopAbortionFlag = true;
						break;
					}
				}
				if (!loopAbortionFlag)
				{
					continue;
				}
				break;
			}
			// No border segment starts at one.FirstPoint, so neither transition is attempted.
			if (list == null)
			{
				return (false, null, false, null);
			}
			for (int i = 0; i < list.Count; i++)
			{
				int directIndex = GetDirectIndex(list.Count, startIndex, i);
				tuple.Item2 += list[directIndex].NonZeroLength();
				tuple.Item3.Add(list[directIndex]);
				// The segment that crosses the length limit has already been added, but the path
				// is discarded because its flag stays false.
				if (tuple.Item2 > maxTransitionLengthUM)
				{
					break;
				}
				ScaledPoint null2 = list[directIndex].SecondPoint();
				if (Extensions.Equals(ref null2, one.SecondPoint()))
				{
					break;
				}
				ScaledPoint null3 = list[directIndex].SecondPoint();
				if (Extensions.Equals(ref null3, two.FirstPoint()))
				{
					tuple.Item1 = true;
					break;
				}
			}
			if (!tuple.Item1)
			{
				for (int j = 0; j < list.Count; j++)
				{
					// An offset of j + 1 starts one segment before the start index, and the walk
					// ends on the start segment itself when j + 1 equals the count.
					int reverseIndex = GetReverseIndex(list.Count, startIndex, j + 1);
					tuple2.Item2 += list[reverseIndex].NonZeroLength();
					tuple2.Item3.Add(list[reverseIndex].Flip());
					if (tuple2.Item2 > maxTransitionLengthUM)
					{
						break;
					}
					ScaledPoint null4 = list[reverseIndex].FirstPoint();
					if (Extensions.Equals(ref null4, one.SecondPoint()))
					{
						break;
					}
					ScaledPoint null5 = list[reverseIndex].FirstPoint();
					if (Extensions.Equals(ref null5, two.FirstPoint()))
					{
						tuple2.Item1 = true;
						break;
					}
				}
			}
			// Only startIndex is reset; list still holds the polygon from the first search, so a
			// miss is detected by startIndex and not by null.
			startIndex = -1;
			foreach (List<Segment> item2 in island)
			{
				bool loopAbortionFlag2 = false;
				for (int num2 = 0; num2 < item2.Count; num2++)
				{
					ScaledPoint null6 = one.SecondPoint();
					if (!Extensions.Equals(ref null6, item2[num2].FirstPoint()))
					{
						continue;
					}
					startIndex = num2;
					list = item2;
					loopAbortionFlag2 = true;
					break;
				}
				if (!loopAbortionFlag2)
				{
					continue;
				}
				break;
			}
			// A miss here discards a first transition that may already have been found.
			if (startIndex == -1)
			{
				return (false, null, false, null);
			}
			for (int k = 0; k < list.Count; k++)
			{
				int directIndex2 = GetDirectIndex(list.Count, startIndex, k);
				tuple3.Item2 += list[directIndex2].NonZeroLength();
				tuple3.Item3.Add(list[directIndex2]);
				if (tuple3.Item2 > maxTransitionLengthUM)
				{
					break;
				}
				ScaledPoint null7 = list[directIndex2].SecondPoint();
				if (Extensions.Equals(ref null7, one.FirstPoint()))
				{
					break;
				}
				ScaledPoint null8 = list[directIndex2].SecondPoint();
				if (Extensions.Equals(ref null8, two.SecondPoint()))
				{
					tuple3.Item1 = true;
					break;
				}
			}
			if (!tuple3.Item1)
			{
				for (int l = 0; l < list.Count; l++)
				{
					int reverseIndex2 = GetReverseIndex(list.Count, startIndex, l + 1);
					tuple4.Item2 += list[reverseIndex2].NonZeroLength();
					tuple4.Item3.Add(list[reverseIndex2].Flip());
					if (tuple4.Item2 > maxTransitionLengthUM)
					{
						break;
					}
					ScaledPoint null9 = list[reverseIndex2].FirstPoint();
					if (Extensions.Equals(ref null9, one.FirstPoint()))
					{
						break;
					}
					ScaledPoint null10 = list[reverseIndex2].FirstPoint();
					if (Extensions.Equals(ref null10, two.SecondPoint()))
					{
						tuple4.Item1 = true;
						break;
					}
				}
			}
			bool item3 = false;
			List<Segment> item4 = null;
			bool item5 = false;
			List<Segment> item6 = null;
			// A backward result can only exist when the forward walk failed, so at most one of
			// each pair sets the output.
			if (tuple.Item1)
			{
				item3 = true;
				item4 = tuple.Item3;
			}
			if (tuple2.Item1)
			{
				item3 = true;
				item4 = tuple2.Item3;
			}
			if (tuple3.Item1)
			{
				item5 = true;
				item6 = tuple3.Item3;
			}
			if (tuple4.Item1)
			{
				item5 = true;
				item6 = tuple4.Item3;
			}
			return (item3, item4, item5, item6);
		}

		/// <summary>
		/// Wraps forward around a closed ring: with count 5, start 3 and offset 4, (3 + 4) % 5
		/// gives index 2. start must not be negative.
		/// </summary>
		public static int GetDirectIndex(int count, int start, int offset)
		{
			return (start + offset) % count;
		}

		/// <summary>
		/// Wraps backward: with count 5, start 1 and offset 3, the index is -2 and count + index
		/// gives 3. The result stays in range for offsets up to count.
		/// </summary>
		public static int GetReverseIndex(int count, int start, int offset)
		{
			int index = start - offset;
			if (index < 0)
			{
				return count + index;
			}
			return index;
		}

		/// <summary>
		/// Returns an empty list on empty outlines or an empty area at any step. The outlines are
		/// first grown by infillExtensionUM, or only polygonized when the extension is zero. The
		/// area is then offset once by an amount derived from extrusionWidthUM and two numeric
		/// constants. After that, the area is shrunk repeatedly by spacingUM plus half of b until
		/// nothing remains, and the result holds the outer ring plus every inner ring.
		/// </summary>
		public List<List<Segment>> GetConcentricInfillPaths(List<List<ScaledPoint>> areaOutlines, long lineSpacingUM, double infillAngleDegree, long infillExtensionUM, long extrusionWidthUM, int offsetUM = 0)
		{
			long height = default(long);
			Polygons polygons = default(Polygons);
			List<List<Segment>> list = new List<List<Segment>>();
			if (!areaOutlines.Any())
			{
				return list;
			}
			List<List<ScaledPoint>> list2 = ((infillExtensionUM != 0L) ? areaOutlines.FillInfillOffset(infillExtensionUM, ConstantProvider.GetConstant(2), removeSmallGaps: false) : Extensions.Polygonize(areaOutlines));
			GeometryJoinType jt = GeometryJoinType.Miter;
			long item = extrusionWidthUM;
			long b = item;
			long spacingUM = lineSpacingUM;
			double minAngleRad = ConstantProvider.NumericConstants(7);
			ExPolygon exPolygon = list2.CreatePolygon();
			if (exPolygon == null || exPolygon.IsEmpty())
			{
				return list;
			}
			ExPolygon exPolygon2 = exPolygon.OffsetEx((float)(minAngleRad * extrusionWidthUM - ConstantProvider.NumericConstants(16) * item), jt, minAngleRad);
			if (exPolygon2 == null || exPolygon2.IsEmpty())
			{
				return list;
			}
			var (minX, minY, maxX, maxY) = exPolygon2.AreaOutlines().GetBoundingBox();
			// An all-zero bounding box is treated as an empty area.
			if (minX == 0L && minY == 0L && maxX == 0L && maxY == 0L)
			{
				return list;
			}
			long width = maxX - minX;
			if (width <= 0)
			{
				return list;
			}
			height = maxY - minY;
			if (height <= 0)
			{
				return list;
			}
			// The spacing is bounded by the area's width before the loop uses it.
			spacingUM = width.GetBoundedLineSpacing(spacingUM);
			item = spacingUM;
			// From here on, b holds the constant that each inward offset adds (halved) to the
			// spacing, instead of the extrusion width it held above.
			b = ConstantProvider.GetConstant(2);
			polygons = exPolygon2.AreaOutlines();
			if (polygons == null || polygons.IsEmpty())
			{
				return list;
			}
			ExPolygons exPolygons = new ExPolygons();
			exPolygons.SetExPolygon(exPolygon2);
			while (!exPolygons.IsEmpty())
			{
				// Each pass offsets the previous result, not the original, so the rings step
				// inward by a constant amount.
				exPolygons = exPolygons.GetPolygonTree(-(spacingUM + b / 2L), b / 2L, jt, minAngleRad);
				if (exPolygons == null || exPolygons.IsEmpty())
				{
					break;
				}
				if (exPolygons.Count != 0)
				{
					Polygons polygons2 = exPolygons.AreaOutlines();
					if (polygons2 != null && !polygons2.IsEmpty())
					{
						polygons.AddRange(polygons2);
					}
				}
			}
			if (!polygons.IsEmpty())
			{
				list = polygons.CreatePolylineListListFromPolygons();
			}
			return list;
		}

		/// <summary>
		/// Spreads lines evenly across a width without exceeding 1.2 times the requested distance.
		/// Width 1001 and distance 300 give 3 gaps and a spacing of 333. Width 500 gives 1 gap and
		/// a spacing of 499, which is capped to 360. Width 200 gives 0 gaps and returns 300
		/// unchanged. A width of 0 passes the check and also returns distanceUM.
		/// </summary>
		public static long AdjustSolidSpacing(long widthUM, long distanceUM)
		{
			if (widthUM < 0)
			{
				throw new ArgumentException("widthUM must be larger than 0", "widthUM");
			}
			if (distanceUM <= 0)
			{
				throw new ArgumentException("distanceUM must be larger than 0", "distanceUM");
			}
			long gapCount = (widthUM - 1) / distanceUM;
			long spacing = ((gapCount != 0) ? ((widthUM - 1) / gapCount) : distanceUM);
			if ((double)spacing / (double)distanceUM > 1.2)
			{
				spacing = (long)Math.Floor((double)distanceUM * 1.2);
			}
			return spacing;
		}

		public List<List<Segment>> GetLineInfill(List<List<ScaledPoint>> areaOutlines, BoundingBox partBoundingBox, long extrusionWidthUM, int infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
		{
			List<List<ScaledPoint>> newAreaOutlines = areaOutlines;
			if (newAreaOutlines == null || !newAreaOutlines.Any() || partBoundingBox == null || infillPercent <= 0)
			{
				return new List<List<Segment>>();
			}
			// The spacing grows as the percentage falls: an extrusion width of 400 at 20% gives
			// 2000, and at 100% gives 400. Values above 100% pack lines closer than the extrusion
			// width.
			int lineSpacingUM = (int)((double)extrusionWidthUM / ((double)infillPercent / 100.0));
			List<Segment> lineInfillPaths = GetLineInfillPaths(newAreaOutlines, partBoundingBox, lineSpacingUM, infillAngleDegree, infillExtensionUM, extrusionWidthUM);
			// Each segment becomes its own one-segment path.
			return lineInfillPaths.Select((Segment g) => new List<Segment> { g }).ToList();
		}

		/// <summary>
		/// Runs the single-area overload for each island, skipping null or empty islands, and
		/// concatenates the results in island order.
		/// </summary>
		public List<List<Segment>> GetLineInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox, long extrusionWidthUM, int infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
		{
			List<List<Segment>> list = new List<List<Segment>>();
			if (areaIslands == null || !areaIslands.Any() || partBoundingBox == null || infillPercent <= 0)
			{
				return list;
			}
			foreach (List<List<ScaledPoint>> areaIsland in areaIslands)
			{
				if (areaIsland == null || !areaIsland.Any())
				{
					continue;
				}
				List<List<Segment>> lineInfill = GetLineInfill(areaIsland, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM);
				if (lineInfill != null && lineInfill.Count != 0)
				{
					list.AddRange(lineInfill);
				}
			}
			return list;
		}

		/// <summary>
		/// Shifts the outlines so that the point from partBoundingBox.GetArea() becomes the origin,
		/// so the rotation and the spacing grid are anchored to that point and not to the absolute
		/// zero. The returned segments are then shifted back by mutating their StartPoint and
		/// EndPoint.
		/// </summary>
		public virtual List<Segment> GetLineInfillPaths(List<List<ScaledPoint>> areaOutlines, BoundingBox partBoundingBox, long lineSpacingUM, double infillAngleDegree, long infillExtensionUM, long extrusionWidthUM, int offsetUM = 0, long shiftUM = 0L)
		{
			ScaledPoint origin = default(ScaledPoint);
			List<List<ScaledPoint>> newAreaOutlines = default(List<List<ScaledPoint>>);
			IEnumerable<Segment> enumerable = default(IEnumerable<Segment>);
			if (areaOutlines == null || !areaOutlines.Any() || partBoundingBox == null)
			{
				return new List<Segment>();
			}
			origin = partBoundingBox.GetArea();
			newAreaOutlines = areaOutlines.Select((List<ScaledPoint> area) => area.Select((ScaledPoint point) => new ScaledPoint(point.X - origin.X, point.Y - origin.Y)).ToList()).ToList();
			enumerable = GetLineInfillPaths(newAreaOutlines, lineSpacingUM, infillAngleDegree, infillExtensionUM, extrusionWidthUM, offsetUM, shiftUM);
			foreach (Segment item in enumerable)
			{
				item.StartPoint = new ScaledPoint(item.FirstPoint().X + origin.X, item.FirstPoint().Y + origin.Y);
				item.EndPoint = new ScaledPoint(item.SecondPoint().X + origin.X, item.SecondPoint().Y + origin.Y);
			}
			return enumerable.ToList();
		}

		/// <summary>
		/// Forwards to the double overload; an integer angle argument binds here.
		/// </summary>
		public virtual List<Segment> GetLineInfillPaths(List<List<ScaledPoint>> areaOutlines, long lineSpacingUM, int infillAngleDegree, long infillExtensionUM, long extrusionWidthUM, int offsetUM = 0, long shiftUM = 0L)
		{
			double infillAngleDegree2 = infillAngleDegree;
			return GetLineInfillPaths(areaOutlines, lineSpacingUM, infillAngleDegree2, infillExtensionUM, extrusionWidthUM, offsetUM, shiftUM);
		}

		/// <summary>
		/// The grid produces vertical lines, so the outlines are rotated by -(angle + 90) before
		/// the lines are generated and the lines are rotated back by +(angle + 90). An angle of 0
		/// therefore ends with lines along the X axis. Any clipped path with more than two points
		/// raises an exception. Single-point paths are dropped, and each two-point path becomes one
		/// segment.
		/// </summary>
		public virtual List<Segment> GetLineInfillPaths(List<List<ScaledPoint>> areaOutlines, long lineSpacingUM, double infillAngleDegree, long infillExtensionUM, long extrusionWidthUM, int offsetUM = 0, long shiftUM = 0L)
		{
			List<List<ScaledPoint>> list = ((infillExtensionUM != 0L) ? areaOutlines.FillInfillOffset(infillExtensionUM, ConstantProvider.GetConstant(2), removeSmallGaps: false) : Extensions.Polygonize(areaOutlines));
			var pointMatrix = new PointMatrix(0.0 - (infillAngleDegree + 90.0));
			list.TransformPoints(pointMatrix);
			List<List<ScaledPoint>> list2 = GetLineInfillPathsPoints(list, lineSpacingUM, offsetUM, extrusionWidthUM, shiftUM);
			pointMatrix = new PointMatrix(infillAngleDegree + 90.0);
			list2.TransformPoints(pointMatrix);
			List<List<ScaledPoint>> list3 = list2;
			if (list3.Where((List<ScaledPoint> item) => item.Count > 2).ToList().Any())
			{
				throw new Exception("Defect condition of GetLineInfillPaths method has been detected");
			}
			return list3.Where((List<ScaledPoint> t) => t.Count > 1).Select((List<ScaledPoint> a) => Segment.Create(a[0], a[1])).ToList();
		}

		/// <summary>
		/// Lays one vertical line per grid step across the full Y range of the outlines and clips
		/// the lines against the outlines. The first X is snapped to a multiple of the spacing and
		/// moved back one step: minX 1250 with spacing 500 gives 500. With maxX 3100, the end is
		/// snapped up to 3500, giving 6 lines at 500 to 3000, which are all then shifted by
		/// offsetUM + shiftUM.
		/// </summary>
		public List<List<ScaledPoint>> GetLineInfillPathsPoints(List<List<ScaledPoint>> newAreaOutlines, long lineSpacingUM, int offsetUM, long extrusionWidthUM, long shiftUM = 0L)
		{
			List<List<ScaledPoint>> list = default(List<List<ScaledPoint>>);
			if (!newAreaOutlines.TrueAny())
			{
				return new List<List<ScaledPoint>>();
			}
			long firstX = newAreaOutlines.Min((List<ScaledPoint> t) => t.Min((ScaledPoint a) => a.X));
			long maxX = newAreaOutlines.Max((List<ScaledPoint> t) => t.Max((ScaledPoint a) => a.X));
			long foundMinY = newAreaOutlines.Min((List<ScaledPoint> t) => t.Min((ScaledPoint a) => a.Y));
			long foundMaxY = newAreaOutlines.Max((List<ScaledPoint> t) => t.Max((ScaledPoint a) => a.Y));
			firstX = (firstX / lineSpacingUM - 1) * lineSpacingUM;
			long lineCount = ((maxX / lineSpacingUM + 1) * lineSpacingUM - firstX) / lineSpacingUM;
			list = new List<List<ScaledPoint>>();
			for (int lineIndex = 0; lineIndex < lineCount; lineIndex++)
			{
				long x = firstX + lineIndex * lineSpacingUM;
				ScaledPoint bottom = new ScaledPoint(x + offsetUM + shiftUM, foundMinY);
				ScaledPoint top = new ScaledPoint(x + offsetUM + shiftUM, foundMaxY);
				list.Add(new List<ScaledPoint> { bottom, top });
			}
			PolygonTree polygonTree = new PolygonTree();
			PolygonClipper polygonClipper = new PolygonClipper();
			// The lines are open subject paths and the outlines are closed clip paths.
			polygonClipper.AddPaths(list, GeometryPathRole.Subject, false);
			polygonClipper.AddPaths(newAreaOutlines, GeometryPathRole.Clip, true);
			// Even-odd on the clip side means that nested outlines cut holes, so lines are split
			// where they cross an inner outline.
			polygonClipper.Execute(GeometryClipType.Intersection, polygonTree, GeometryFillRule.NonZero, GeometryFillRule.EvenOdd);
			// The clipped pieces are post-processed with a minimum size scaled from
			// extrusionWidthUM and with two further configured constants.
			return polygonTree.PassEnd().GetInfillPaths((int)(extrusionWidthUM * ConstantProvider.NumericConstants(112)), cleanFlag: false, ConstantProvider.GetConstant(194), ConstantProvider.GetConstant(195));
		}
	}
}

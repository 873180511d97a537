/*
 * Turns closed regions (an outer contour plus holes) into lists of segments, offset paths, Clipper
 * paths and point lists for support and infill generation. CollectPathSegments converts each
 * contour and calls ProjectOntoEdges, which extends the contour's last point onto the nearest edge
 * of a slicing loop tagged with that contour's index. That walk covers a length budget, and
 * TrimPathLength removes a given length from a path's end. The remaining helpers reorient
 * contours, index edges by endpoints, build sort keys, and forward settings to InfillGenerator;
 * the static constructor sets up shared caches and lazily resolved reflection lookups.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller.TreeGeometry;
using Aura2.Geometry;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Numerics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
	static SupportHelper()
	{
		// Caches come in pairs: an AsyncLocal holder whose value flows with the current async
		// context, and a process-wide ConcurrentDictionary. The Lazy wrappers defer each property
		// lookup until its Value is first read.
		GetLayerPathsFunc = DelegateCache2.Instance.FlattenLayerPolygons;
		PathsCacheAsync = new AsyncLocal<ConcurrentDictionary<PathCacheKey, List<PathsD>>>();
		PathsCache = new ConcurrentDictionary<PathCacheKey, List<PathsD>>();
		SupportNodeComparer = ReferenceEqualityComparer.Instance;
		IntBoolPathsCacheAsync = new AsyncLocal<ConcurrentDictionary<(int, bool), List<PathsD>>>();
		IntBoolPathsCache = new ConcurrentDictionary<(int, bool), List<PathsD>>();
		ReflectedPropertyFirst = new Lazy<PropertyInfo>(DelegateCache2.Instance.FindLayerPropertyFirst);
		PrimaryValueProperty = new Lazy<PropertyInfo>(DelegateCache2.Instance.FindLayerPropertySecond);
		ReflectedPropertyThird = new Lazy<PropertyInfo>(DelegateCache2.Instance.FindLayerPropertyThird);
		FallbackValueProperty = new Lazy<PropertyInfo>(DelegateCache2.Instance.FindLayerPropertyFourth);
	}

	private static List<List<Segment>> BuildRegionSegments(ClosedRegionD region, double correctionOffset)
	{
		List<List<Segment>> list = new List<List<Segment>>();
		// The loop runs Holes.Count + 1 times, so index 0 is the outer contour and index i is hole
		// i - 1.
		for (int i = 0; i <= region.Holes.Count; i++)
		{
			List<ScaledPoint> points = ((i == 0) ? region.Outer : region.Holes[i - 1]).ToScaledPointList();
			// Appending the first point closes the ring before duplicates are removed, and holes
			// are reversed so they run opposite to the outer contour.
			points.Add(points[0]);
			if (i > 0)
			{
				points.Reverse();
			}
			points.RemoveDuplicates(correctionOffset);
			// Contours left with fewer than three points after removing duplicates within
			// correctionOffset are dropped, not resolved.
			if (points.Count >= 3)
			{
				list.Add(points.Resolve(false, 1.0));
			}
		}
		return list;
	}

	private static List<List<Segment>> CollectPathSegments(ClosedRegionD region, long supportGap, double correctionOffset, double shift)
	{
		PathsD slicingPaths = region.GetSlicingPaths(supportGap);
		foreach (PathD item in slicingPaths)
		{
			// After this loop no slicing path has positive area, so all loops share one
			// orientation before their edges are searched.
			if (PathDExtensions.Area(item) > 0.0)
			{
				PathDExtensions.Reverse(item);
			}
		}
		List<List<ScaledPoint>> loops = ToScaledPointLists(slicingPaths);
		int i = 0;
		int count = 1 + region.Holes.Count;
		List<List<Segment>> list = new List<List<Segment>>();
		for (; i < count; i++)
		{
			List<ScaledPoint> points = ((i == 0) ? region.Outer : region.Holes[i - 1]).ToScaledPointList();
			if (i == 0)
			{
				// Here the outer contour is reversed before closing, unlike in
				// BuildRegionSegments. ProjectOntoEdges appends its lead-in to the tail, and the
				// later full reversal moves that lead-in to the start.
				points.Reverse();
			}
			points.Add(points[0]);
			points.RemoveDuplicates(correctionOffset);
			if (points.Count < 3)
			{
				continue;
			}
			ProjectOntoEdges(points, i, loops, supportGap, shift);
			points.Reverse();
			list.Add(points.Resolve(false, 1.0));
		}
		return list;
	}

	/// <summary>
	/// The outer contour is scaled with the negated step and each hole with the positive step. The
	/// holes are then subtracted from the outer result with a NonZero difference. An empty outer
	/// result, or a region without holes, returns the outer result unchanged.
	/// </summary>
	private static PathsD UnionRegionPaths(ClosedRegionD region, long stepOffset)
	{
		PathsD val = PathsD.Simplify(PathsDExtensions.Scale(region.Outer, (double)(-stepOffset), ConstantProvider.NumericConstants(43)), 0);
		if (val.Count == 0)
		{
			return val;
		}
		if (region.Holes.Count == 0)
		{
			return val;
		}
		PathsD val2 = Tree.HelperFactoryExtensions.PathsComplex(PathKind.Closed, 0);
		for (int i = 0; i < region.Holes.Count; i++)
		{
			// Holes are simplified with index i + 1 and the outer contour with 0, matching the
			// contour numbering used elsewhere in this class.
			foreach (PathD item in PathsD.Simplify(PathsDExtensions.Scale(region.Holes[i], (double)stepOffset, ConstantProvider.NumericConstants(43)), i + 1))
			{
				PathDExtensions.Add(val2, item);
			}
		}
		if (val2.Count != 0)
		{
			return TreeHelper.UnionTest(val, val2, TreeClipOperation.Difference, -1L, TreeFillRule.NonZero, ConstantProvider.GetConstant(18));
		}
		return val;
	}

	private static PathsD InflatePath(PathD src, double divisions, double shift)
	{
		PathD val = EntityFiller.TreeGeometry.PathDCommon.TransformedClosedCurve(src);
		// A negative-area result is reversed so that a non-negative orientation is always passed
		// to SimplifyClosedCurveTest.
		if (PathDExtensions.Area(val) < 0.0)
		{
			PathDExtensions.Reverse(val);
		}
		PathsD val2 = Tree.HelperFactoryExtensions.PathsComplex(PathKind.Closed, 0);
		PathDExtensions.Add(val2, val);
		return Tree.HelperFactoryExtensions.SimplifyClosedCurveTest(val2, divisions, shift);
	}

	private static PathsD TransformPaths(PathsD paths, int value)
	{
		PathOffsetContext context = new PathOffsetContext();
		context.TransformIndex = value;
		return TreeComplexExtensions.ForcedAsComplexPaths(Enumerable.Select<PathD, PathD>((IEnumerable<PathD>)paths, context.Transform), PathKind.Closed);
	}

	private static List<List<ScaledPoint>> ToScaledPointLists(PathsD paths)
	{
		List<List<ScaledPoint>> list = new List<List<ScaledPoint>>(paths.Count);
		foreach (PathD item in paths)
		{
			list.Add(Enumerable.ToList<ScaledPoint>(Enumerable.Select<PointD, ScaledPoint>((IEnumerable<PointD>)item, DelegateCache2.Instance.ConvertToScaledPoint)));
		}
		return list;
	}

	/// <summary>
	/// Finds the point on a tagged loop edge nearest to the contour's last point. It appends that
	/// point, then follows the loop forward for the rest of the supportPad budget, adding vertices
	/// and one final interpolated point. Candidate edges need at least one endpoint whose Z equals
	/// contourIndex. All added points have Z = 0 and truncated coordinates.
	/// </summary>
	private static void ProjectOntoEdges(List<ScaledPoint> offset, int contourIndex, List<List<ScaledPoint>> loops, long stepOffset, double supportPad)
	{
		List<ScaledPoint> bestLoop = null;
		int bestIndex = -1;
		double bestFraction = 0.0;
		double bestX = 0.0;
		double bestY = 0.0;
		double bestDistanceSquared = ConstantProvider.NumericConstants(52);
		ScaledPoint last = offset[offset.Count - 1];
		foreach (List<ScaledPoint> loop in loops)
		{
			for (int j = 0; j < loop.Count; j++)
			{
				int next = (j + 1) % loop.Count;
				if (loop[j].Z != contourIndex && loop[next].Z != contourIndex)
				{
					continue;
				}
				double edgeX = loop[next].X - loop[j].X;
				double edgeY = loop[next].Y - loop[j].Y;
				double toPointX = last.X - loop[j].X;
				double toPointY = last.Y - loop[j].Y;
				double lengthSquared = edgeX * edgeX + edgeY * edgeY;
				// The fraction is the clamped projection parameter along the edge; zero-length
				// edges use 0 so there is no division by zero.
				double fraction = (lengthSquared == 0.0) ? 0.0 : Math.Clamp((edgeX * toPointX + edgeY * toPointY) / lengthSquared, 0.0, 1.0);
				// A projection near an untagged endpoint is rejected. If the start is untagged,
				// the fraction must exceed one threshold; if the end is untagged, it must stay
				// below another.
				if ((loop[j].Z == contourIndex || !(fraction <= ConstantProvider.NumericConstants(10))) && (loop[next].Z == contourIndex || !(fraction >= ConstantProvider.NumericConstants(213))))
				{
					double projectedX = loop[j].X + edgeX * fraction;
					double projectedY = loop[j].Y + edgeY * fraction;
					double dx = projectedX - last.X;
					double dy = projectedY - last.Y;
					double distanceSquared = dx * dx + dy * dy;
					if (distanceSquared < bestDistanceSquared)
					{
						bestDistanceSquared = distanceSquared;
						bestLoop = loop;
						bestIndex = j;
						bestFraction = fraction;
						bestX = projectedX;
						bestY = projectedY;
					}
				}
			}
		}
		double maxDistance = stepOffset * ConstantProvider.NumericConstants(17);
		// No projection is added when nothing qualified or the nearest point lies at or beyond
		// stepOffset times a constant.
		if (bestLoop == null || bestDistanceSquared >= maxDistance * maxDistance)
		{
			return;
		}
		offset.Add(new ScaledPoint((long)bestX, (long)bestY, 0L));
		// The distance already used to reach the loop is charged against the pad. For example,
		// with pad 10 and distance 4, the remaining 6 is compared with the rest of the edge. With
		// edge length 20 and fraction 0.5 that rest is 10, so a point 6 units along the edge is
		// added.
		double remaining = supportPad - Math.Sqrt(bestDistanceSquared);
		int current = bestIndex;
		int following = (current + 1) % bestLoop.Count;
		double fromX = bestLoop[current].X;
		double fromY = bestLoop[current].Y;
		double toX = bestLoop[following].X;
		double toY = bestLoop[following].Y;
		double stepX = toX - fromX;
		double stepY = toY - fromY;
		double stepLength = Math.Sqrt(stepX * stepX + stepY * stepY);
		if (stepLength > 0.0 && remaining < (1.0 - bestFraction) * stepLength)
		{
			offset.Add(new ScaledPoint((long)(bestX + stepX * (remaining / stepLength)), (long)(bestY + stepY * (remaining / stepLength)), 0L));
			return;
		}
		offset.Add(new ScaledPoint((long)toX, (long)toY, 0L));
		remaining -= (1.0 - bestFraction) * stepLength;
		fromX = toX;
		fromY = toY;
		current = following;
		// The walk continues only through vertices tagged with this contour. It stops after
		// returning to the starting edge, so a fully tagged loop is not traversed twice.
		while (bestLoop[current].Z == contourIndex && remaining > 0.0)
		{
			following = (current + 1) % bestLoop.Count;
			toX = bestLoop[following].X;
			toY = bestLoop[following].Y;
			stepX = toX - fromX;
			stepY = toY - fromY;
			stepLength = Math.Sqrt(stepX * stepX + stepY * stepY);
			if (current == bestIndex)
			{
				break;
			}
			if (stepLength > 0.0 && remaining <= stepLength)
			{
				offset.Add(new ScaledPoint((long)(fromX + stepX * (remaining / stepLength)), (long)(fromY + stepY * (remaining / stepLength)), 0L));
				return;
			}
			offset.Add(new ScaledPoint((long)toX, (long)toY, 0L));
			remaining -= stepLength;
			current = following;
			fromX = toX;
			fromY = toY;
		}
	}

	/// <summary>
	/// Removes length shift from the end of the path. For example, with shift 5, a last segment of
	/// 3 is dropped and shift becomes 2. On a next segment of 10, the new end sits 2 units in from
	/// the old one.
	/// </summary>
	private static void TrimPathLength(List<ScaledPoint> offset, double shift)
	{
		double lengthSquared = 0.0;
		// The loop's update step subtracts the length measured in the body, including after
		// continue. A path that is used up entirely leaves the list empty.
		for (; shift > 0.0 && offset.Count > 0; shift -= Math.Sqrt(lengthSquared))
		{
			ScaledPoint end = offset[offset.Count - 1];
			offset.RemoveAt(offset.Count - 1);
			if (offset.Count == 0)
			{
				return;
			}
			ScaledPoint val = offset[offset.Count - 1];
			double num = val.X - end.X;
			double num2 = val.Y - end.Y;
			lengthSquared = num * num + num2 * num2;
			if (!(lengthSquared > shift * shift))
			{
				continue;
			}
			double num4 = shift / Math.Sqrt(lengthSquared);
			offset.Add(new ScaledPoint((long)(end.X + num * num4), (long)(end.Y + num2 * num4), 0L));
			return;
		}
	}

	internal static void IndexItem(GridEdge edge, ref ContactIndex index)
	{
		int count = index.Items.Count;
		index.Items.Add(edge);
		// Edges sharing the same From and To pair collect all their positions in Items under a
		// single key.
		if (!index.ItemsByKey.TryGetValue((edge.From, edge.To), out List<int> value))
		{
			value = new List<int>();
			index.ItemsByKey.Add((edge.From, edge.To), value);
		}
		value.Add(count);
	}

	internal static (int, int, int, int, long, long) GetKeyTuple(Cell2 cell, Candidate candidate)
	{
		// Terminal candidates map to 0, so under ascending tuple order they sort before
		// non-terminal ones. Ties are broken by cost, candidate index, then the cell's range end
		// and range start.
		int value = candidate.IsTerminal ? 0 : 1;
		CostPair cost = candidate.Cost;
		int value2 = cost.Primary;
		cost = candidate.Cost;
		return (value, value2, cost.Secondary, candidate.Index, cell.RangeEnd, cell.RangeStart);
	}

	internal static List<List<Segment>> SegmentRegions(List<List<ScaledPoint>> bkld, ref InfillSettings settings)
	{
		// A default CancellationToken is passed, so this call cannot be cancelled.
		return InfillGenerator.FillRegions(bkld, settings.StartOffset, settings.EndOffset, settings.Density, settings.Spacing, settings.BodyInfillType, default(CancellationToken));
	}

	internal static List<List<Segment>> SegmentPathsWithMask(long little, double sphereTypeMask, ref InfillArguments arguments)
	{
		// Only whether Seed has a value decides between the seeded and unseeded fill; the seed
		// value itself is not passed on.
		if (!arguments.Seed.HasValue)
		{
			return InfillGenerator.FillPaths(arguments.Helper, arguments.Paths2, arguments.Bounds, little, arguments.Angle, sphereTypeMask);
		}
		return InfillGenerator.FillPathsSeeded(arguments.Helper, arguments.Paths2, arguments.Bounds, little, arguments.Angle, sphereTypeMask);
	}

	internal static List<List<Segment>> SegmentPathsWithSettings(long little, double sphereTypeMask, ref InfillContextSecond context)
	{
		if (!context.Seed.HasValue)
		{
			return InfillGenerator.FillPaths(context.Helper, context.Paths2, context.Bounds, little, context.Angle, sphereTypeMask);
		}
		return InfillGenerator.FillPathsSeeded(context.Helper, context.Paths2, context.Bounds, little, context.Angle, sphereTypeMask);
	}

	internal static Clipper2Lib.Paths64 ToClipperPaths(IEnumerable<List<List<ScaledPoint>>> outlines)
	{
		Clipper2Lib.Paths64 val = new Clipper2Lib.Paths64();
		foreach (List<List<ScaledPoint>> current in Enumerable.ToList(outlines))
		{
			for (int i = 0; i < current.Count; i++)
			{
				List<ScaledPoint> coordinates = current[i];
				Clipper2Lib.Path64 val2 = new Clipper2Lib.Path64(Enumerable.Select<ScaledPoint, Clipper2Lib.Point64>((IEnumerable<ScaledPoint>)coordinates, DelegateCache2.Instance.ConvertToPoint64));
				// The first contour of each outline ends with positive area and every later one
				// with non-positive area. Any contour whose sign does not match its position is
				// reversed.
				if ((Clipper2Lib.Clipper.Area(val2) > 0.0) != (i == 0))
				{
					val2.Reverse();
				}
				val.Add(val2);
			}
		}
		return val;
	}

	internal static List<List<List<ScaledPoint>>> SplitIntoRegionPoints(PathsD a)
	{
		// Intersecting a single path set under NonZero resolves overlaps into separate closed
		// regions, each then converted into its own contour lists.
		ClosedRegionsD source = TreeHelper.Intersection(a, TreeFillRule.NonZero, 0.0, ConstantProvider.GetConstant(18));
		return Enumerable.ToList<List<List<ScaledPoint>>>(Enumerable.Select<ClosedRegionD, List<List<ScaledPoint>>>((IEnumerable<ClosedRegionD>)source, DelegateCache2.Instance.ExtractRegionContours));
	}

	internal static void AddAllToBag(ConcurrentBag<List<List<ScaledPoint>>> dest, IEnumerable<List<List<ScaledPoint>>> src)
	{
		// Each Add on the ConcurrentBag is thread-safe, so several producers can fill the same
		// bag.
		foreach (List<List<ScaledPoint>> current in src)
		{
			dest.Add(current);
		}
	}
}

/*
 * Converts between nested point-list islands (an outer contour followed by its holes) and
 * ExPolygons, measures how far a point is from polygon boundaries, and roughly compares two
 * islands. It also exposes the collision path cache. That cache is the per-async-flow dictionary
 * when PathsCacheAsync holds one, and the shared PathsCache otherwise.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
	/// <summary>
	/// Entry 0 of each island is the outer contour and later entries become holes. A null island,
	/// an empty island or one with an empty contour is skipped, and empty holes are dropped, so a
	/// null input gives an empty collection.
	/// </summary>
	public static ExPolygons IslandsToExPolygons(List<List<List<ScaledPoint>>>? islands)
	{
		ExPolygons exPolygons = new ExPolygons();
		if (islands == null)
		{
			return exPolygons;
		}
		foreach (List<List<ScaledPoint>> island in islands)
		{
			if (island != null && island.Any() && island[0] != null && island[0].Count > 0)
			{
				ExPolygon ex = new ExPolygon(island[0]);
				for (int i = 1; i < island.Count; i++)
				{
					if (island[i] != null && island[i].Count > 0)
					{
						ex.AddHole(island[i]);
					}
				}
				exPolygons.Add(ex);
			}
		}
		return exPolygons;
	}

	/// <summary>
	/// Reverses IslandsToExPolygons. Each island is the contour followed by its non-empty holes,
	/// and ExPolygons with a null or empty contour add no island.
	/// </summary>
	public static List<List<List<ScaledPoint>>> ExPolygonsToIslands(ExPolygons? exPolygons)
	{
		List<List<ScaledPoint>> list = default(List<List<ScaledPoint>>);
		List<List<List<ScaledPoint>>> list2 = new List<List<List<ScaledPoint>>>();
		if (exPolygons == null)
		{
			return list2;
		}
		foreach (ExPolygon item2 in exPolygons)
		{
			if (item2 == null || item2.Contour == null)
			{
				continue;
			}
			
			list = new List<List<ScaledPoint>> { item2.Contour };
			if (item2.Contour != null && item2.Contour.Count > 0)
			{
				if (item2.Holes != null)
				{
					foreach (List<ScaledPoint> hole in item2.Holes)
					{
						if (hole != null && hole.Count > 0)
						{
							list.Add(hole);
						}
					}
				}
				list2.Add(list);
			}
		}
		return list2;
	}

	/// <summary>
	/// Wraps a copy of the points as a one-contour island without holes, or returns an empty island
	/// for null or empty input.
	/// </summary>
	private static List<List<ScaledPoint>> ToIslandIfLarge(List<ScaledPoint> points)
	{
		List<List<ScaledPoint>> list = new List<List<ScaledPoint>>();
		if (points != null && points.Count > 0)
		{
			list.Add(new List<ScaledPoint>(points));
		}
		return list;
	}

	private static double MinDistanceToExPolygons(ScaledPoint point, ExPolygons? polygons)
	{
		// 20000 caps the result, so it is returned when no contour or hole edge lies closer.
		double num = 20000.0;
		foreach (ExPolygon item2 in polygons)
		{
			if (item2 == null || item2.Contour == null)
			{
				continue;
			}
			
			double num2 = MinDistanceToPolygon(point, item2.Contour);
			num = Math.Min(num, num2);
			if (item2.Holes == null)
			{
				continue;
			}
			
			foreach (List<ScaledPoint> hole in item2.Holes)
			{
				if (hole != null)
				{
					double num3 = MinDistanceToPolygon(point, hole);
					num = Math.Min(num, num3);
				}
			}
		}
		return num;
	}

	private static double MinDistanceToPolygon(ScaledPoint point, List<ScaledPoint>? boundary)
	{
		double num = 20000.0;
		// The modulo adds the closing edge: with 4 points the last edge runs from index 3 back to
		// 0.
		for (int i = 0; i < boundary.Count; i++)
		{
			ScaledPoint point2 = boundary[i];
			ScaledPoint num4 = boundary[(i + 1) % boundary.Count];
			double distanceToLineSegment = DistanceToSegment2(point, point2, num4);
			num = Math.Min(num, distanceToLineSegment);
		}
		return num;
	}

	private static double DistanceToSegment2(ScaledPoint point, ScaledPoint lineStart, ScaledPoint lineEnd)
	{
		long num = lineEnd.X - lineStart.X;
		long num2 = lineEnd.Y - lineStart.Y;
		// A zero-length segment makes the projection divide by zero, so the plain point distance
		// is used instead.
		if (num == 0L && num2 == 0L)
		{
			return Distance3(point, lineStart);
		}
		// t is the projection of the point onto the segment line, clamped to [0,1] so the nearest
		// point stays on the segment. Example: segment (0,0)-(10,0) and point (15,5) give t=1.5,
		// clamped to 1, nearest point (10,0), distance about 7.07.
		double num3 = (double)((point.X - lineStart.X) * num + (point.Y - lineStart.Y) * num2) / (double)(num * num + num2 * num2);
		num3 = Math.Max(0.0, Math.Min(1.0, num3));
		double num4 = lineStart.X + num3 * (double)num;
		double num5 = lineStart.Y + num3 * (double)num2;
		double num6 = (double)point.X - num4;
		double num7 = (double)point.Y - num5;
		return Math.Sqrt(num6 * num6 + num7 * num7);
	}

	private static double Distance3(ScaledPoint point1, ScaledPoint point2)
	{
		long num = point1.X - point2.X;
		long num2 = point1.Y - point2.Y;
		return Math.Sqrt((double)(num * num + num2 * num2));
	}

	/// <summary>
	/// True only when both islands have the same number of rings, their outer contours have equal
	/// vertex counts, and those contours' vertex averages lie under 75 units apart. Null or empty
	/// islands are never equal.
	/// </summary>
	private static bool IslandsNearlyEqual(List<List<ScaledPoint>>? points1, List<List<ScaledPoint>>? points2)
	{
		if (points1 == null || points2 == null)
		{
			return false;
		}
		if (points1.Count != points2.Count)
		{
			return false;
		}
		if (points1.Count > 0)
		{
			if (points2.Count <= 0)
			{
				return false;
			}
			if (points1[0].Count != points2[0].Count)
			{
				return false;
			}
			ScaledPoint a = Centroid(points1[0]);
			ScaledPoint b = Centroid(points2[0]);
			if (Distance3(a, b) < 75.0)
			{
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Plain average of the vertices, not an area centroid. Integer division truncates, and an
	/// empty or null list yields the origin.
	/// </summary>
	private static ScaledPoint Centroid(List<ScaledPoint> points)
	{
		if (points == null || points.Count == 0)
		{
			return new ScaledPoint(0L, 0L, 0L);
		}
		long num = 0L;
		long num2 = 0L;
		foreach (ScaledPoint point in points)
		{
			num += point.X;
			num2 += point.Y;
		}
		return new ScaledPoint(num / points.Count, num2 / points.Count, 0L);
	}

	private static ConcurrentDictionary<PathCacheKey, List<TreeGeometry.PathsD>> CollisionCache
	{
		get
		{
			return PathsCacheAsync.Value ?? PathsCache;
		}
	}

	/// <summary>
	/// When the current flow already has a cache, a no-op scope is returned; otherwise a new
	/// CacheScope is made.
	/// </summary>
	private static IDisposable CollisionCacheScope()
	{
		if (PathsCacheAsync.Value != null)
		{
			return EmptyScope.Instance;
		}
		return new CacheScope();
	}

	/// <summary>
	/// Clears and counts whichever cache is current for the calling flow.
	/// </summary>
	public static void ClearCollisionCache()
	{
		CollisionCache.Clear();
	}

	public static int GetCollisionCacheSize()
	{
		return CollisionCache.Count;
	}

	private static List<List<List<ScaledPoint>>> GetLayerIslands(SupportLayerData? layer)
	{
		// The layer's own list is returned when it is non-empty; otherwise a fresh empty list is
		// returned.
		if (layer != null && layer.OverhangRegions != null && layer.OverhangRegions.Any())
		{
			return layer.OverhangRegions;
		}
		return new List<List<List<ScaledPoint>>>();
	}

	/// <summary>
	/// Overload that cannot be cancelled.
	/// </summary>
	private static List<ScaledPoint> GenerateTreeSupportPoints(List<SupportLayerData> layers, TreeSupportConfig config)
	{
		return GenerateTreeSupportPoints(layers, config, CancellationToken.None);
	}
}

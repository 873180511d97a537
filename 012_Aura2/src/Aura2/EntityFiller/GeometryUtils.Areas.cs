/*
 * Computes areas, nearest points and bounding boxes for closed polygons stored as lists of
 * ScaledPoint or Point2D, with multi-contour "island" lists where the first contour is usually the
 * outer boundary and later ones are holes. Most area methods hand each contour to
 * PolygonClipper.Area and then combine the results by sign or by magnitude.
 * CalculateFilledAreaMicrons instead unions its input through PolygonClipper into a PolygonTree
 * and walks it with SumPolygonNodeAreas, and several CalculateAreaWithHoles overloads build on
 * that. Apart from this, the methods share no state and need no call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.EntityFiller
{
	public static partial class SupportHelper
	{
		public static partial class GeometryUtils
		{
			public static Point2D ProjectionOntoPath(List<ScaledPoint> path, Point2D point)
			{
				// The path is treated as closed: the modulo index adds a final segment from the
				// last vertex back to the first. On ties the strict comparison keeps the earlier
				// candidate, starting with the first vertex.
				if (path == null || path.Count == 0) return point;
				Point2D nearest = new Point2D(path[0].X, path[0].Y);
				double nearestDistanceSquared = DistanceSquared(point, nearest);
				for (int i = 0; i < path.Count; i++)
				{
					Point2D segmentStart = new Point2D(path[i].X, path[i].Y);
					Point2D segmentEnd = new Point2D(path[(i + 1) % path.Count].X, path[(i + 1) % path.Count].Y);
					Point2D projection = ProjectPointOntoSegment(point, segmentStart, segmentEnd);
					double distanceSquared = DistanceSquared(point, projection);
					if (distanceSquared < nearestDistanceSquared)
					{
						nearestDistanceSquared = distanceSquared;
						nearest = projection;
					}
				}
				return nearest;
			}

			public static Point2D ProjectPointOntoSegment(Point2D point, Point2D lineStart, Point2D lineEnd)
			{
				long dx = lineEnd.X - lineStart.X;
				long dy = lineEnd.Y - lineStart.Y;
				if (dx == 0L && dy == 0L)
				{
					return lineStart;
				}
				// Finds the projection parameter along the segment. For a segment (0,0)-(10,0) and
				// point (4,5), t = 40/100 = 0.4 and the result is (4,0). For point (15,3), t = 1.5
				// is clamped to 1 and the result is the endpoint (10,0).
				double t = ((point.X - lineStart.X) * dx + (point.Y - lineStart.Y) * dy) / (double)(dx * dx + dy * dy);
				t = Math.Max(0.0, Math.Min(1.0, t));
				// The cast to long truncates toward zero, so the returned point can sit up to one
				// unit short of the exact projection.
				return new Point2D(lineStart.X + (long)(t * dx), lineStart.Y + (long)(t * dy));
			}

			public static double DistanceSquared(Point2D p1, Point2D p2)
			{
				long dx = p2.X - p1.X;
				long dy = p2.Y - p1.Y;
				// The sum is computed in long and widened to double on return; for example, (0,0)
				// and (3,4) give 25.
				return dx * dx + dy * dy;
			}

			public static List<List<ScaledPoint>> DifferenceInternal(List<List<ScaledPoint>> subject, List<List<ScaledPoint>> clip)
			{
				PolygonClipper polygonClipper = new PolygonClipper();
				List<List<ScaledPoint>> list = new List<List<ScaledPoint>>();
				// Both inputs are added as closed paths, so the result is the region of subject
				// not covered by clip.
				polygonClipper.AddPaths(subject, GeometryPathRole.Subject, closed: true);
				polygonClipper.AddPaths(clip, GeometryPathRole.Clip, closed: true);
				polygonClipper.Execute(GeometryClipType.Difference, list);
				return list;
			}

			public static List<List<ScaledPoint>> DoDifference(List<List<ScaledPoint>> subject, List<List<ScaledPoint>> clip)
			{
				return DifferenceInternal(subject, clip);
			}

			public static long CalculateAreaMicrons(List<Point2D> polygon)
			{
				if (polygon == null || polygon.Count < 3)
				{
					return 0L;
				}
				// Shoelace sum over consecutive vertex pairs, wrapping from the last vertex to the
				// first. For the square (0,0),(10,0),(10,10),(0,10) it totals 200, which gives an
				// area of 100.
				long shoelaceSum = 0L;
				try
				{
					for (int i = 0; i < polygon.Count; i++)
					{
						int index = (i + 1) % polygon.Count;
						shoelaceSum += polygon[i].X * polygon[index].Y;
						shoelaceSum -= polygon[index].X * polygon[i].Y;
					}
					// The division is integer division, so an odd sum is truncated (a sum of 3
					// gives 1). Any exception inside the try also yields 0.
					return Math.Abs(shoelaceSum) / 2L;
				}
				catch (Exception)
				{
					return 0L;
				}
			}

			public static double CalculateAreaMM(List<Point2D> polygon)
			{
				if (polygon == null || polygon.Count < 3)
				{
					return 0.0;
				}
				return Math.Abs(PolygonClipper.Area(polygon.Select(p => new ScaledPoint(p.X, p.Y)).ToList()));
			}

			public static double CalculatePolygonArea(List<ScaledPoint> polygon)
			{
				if (polygon == null || polygon.Count < 3)
				{
					return 0.0;
				}
				return Math.Abs(PolygonClipper.Area(polygon));
			}

			public static double CalculateSignedPolygonArea(List<ScaledPoint> polygon)
			{
				if (polygon == null || polygon.Count < 3)
				{
					return 0.0;
				}
				return PolygonClipper.Area(polygon);
			}

			public static double CalculateSignedPolygonArea(List<Clipper2Lib.PointD> polygon)
			{
				if (polygon == null || polygon.Count < 3)
				{
					return 0.0;
				}
				return Clipper2Lib.Clipper.Area(new Clipper2Lib.PathD(polygon));
			}

			public static double CalculateSignedPolygonAreaUM(List<ScaledPoint> polygon)
			{
				if (polygon == null || polygon.Count < 3)
				{
					return 0.0;
				}
				return PolygonClipper.Area(polygon);
			}

			public static double CalculateAreaWithHoles(List<ScaledPoint> shape, List<List<ScaledPoint>> holes)
			{
				double area = Math.Abs(PolygonClipper.Area(shape));
				if (holes != null)
				{
					foreach (List<ScaledPoint> hole in holes)
					{
						double holeArea = PolygonClipper.Area(hole);
						// Hole areas are subtracted by magnitude, so the result does not depend
						// on hole winding. Only the final total is made
						// positive.
						area -= Math.Abs(holeArea);
					}
				}
				return Math.Abs(area);
			}

			public static double CalculateAreaWithHoles(List<List<ScaledPoint>> shape, List<List<List<ScaledPoint>>> holes)
			{
				// Each shape and hole group is measured as a union, so overlapping contours within
				// a group count once. The total is not clamped and goes negative if the holes
				// outweigh the shape.
				double area = CalculateFilledAreaMicrons(shape);
				if (holes != null)
				{
					foreach (List<List<ScaledPoint>> hole in holes)
					{
						double holeArea = CalculateFilledAreaMicrons(hole);
						area -= holeArea;
					}
				}
				return area;
			}

			public static double CalculateAreaWithHoles(List<List<List<ScaledPoint>>> polygons)
			{
				if (polygons == null || polygons.Count == 0)
				{
					return 0.0;
				}
				// polygons[0] is the filled part; every later group is subtracted from it.
				double area = CalculateFilledAreaMicrons(polygons[0]);
				for (int i = 1; i < polygons.Count; i++)
				{
					double holeArea = CalculateFilledAreaMicrons(polygons[i]);
					area -= holeArea;
				}
				return area;
			}

			public static double CalculateAreaWithHoles(List<ScaledPoint> outerContour, List<List<List<ScaledPoint>>> holes)
			{
				// The outer contour keeps its signed area while the hole unions are subtracted,
				// and only the total is made positive.
				double area = PolygonClipper.Area(outerContour);
				if (holes != null)
				{
					foreach (List<List<ScaledPoint>> hole in holes)
					{
						double holeArea = CalculateFilledAreaMicrons(hole);
						area -= holeArea;
					}
				}
				return Math.Abs(area);
			}

			public static double CalculateAreaMM(List<List<ScaledPoint>> island)
			{
				if (island == null || !island.Any())
				{
					return 0.0;
				}
				double area = 0.0;
				for (int i = 0; i < island.Count; i++)
				{
					List<ScaledPoint> contour = island[i];
					// A contour with fewer than 3 points is skipped but still uses up its index.
					// If island[0] is degenerate, every remaining contour is subtracted and the
					// result clamps to 0.
					if (contour != null && contour.Count >= 3)
					{
						double contourArea = PolygonClipper.Area(contour);
						area = ((i != 0) ? (area - Math.Abs(contourArea)) : (area + Math.Abs(contourArea)));
					}
				}
				return Math.Max(0.0, area);
			}

			public static double CalculateSignedArea(List<ScaledPoint> polygon)
			{
				if (polygon == null || polygon.Count < 3)
				{
					return 0.0;
				}
				return Math.Abs(PolygonClipper.Area(polygon));
			}

			public static double CalculateIslandArea1(List<List<ScaledPoint>> island)
			{
				if (island == null || island.Count == 0)
				{
					return 0.0;
				}
				double area = 0.0;
				for (int i = 0; i < island.Count; i++)
				{
					List<ScaledPoint> contour = island[i];
					if (contour == null || contour.Count < 3)
					{
						continue;
					}
					double contourArea = PolygonClipper.Area(contour);
					bool orientation = PolygonClipper.Orientation(contour);
					// Either orientation of the first contour adds its magnitude, and every later
					// contour subtracts its magnitude.
					if (i == 0)
					{
						if (orientation)
						{
							area += Math.Abs(contourArea);
						}
						else
						{
							area += Math.Abs(contourArea);
						}
					}
					else
					{
						area -= Math.Abs(contourArea);
					}
				}
				return area;
			}

			public static double CalculateFilledAreaMicrons(List<List<ScaledPoint>> paths)
			{
				if (paths == null || paths.Count == 0)
				{
					return 0.0;
				}
				// path?.Count yields null for a null path, and the comparison is then false, so
				// null and degenerate paths are both dropped.
				List<List<ScaledPoint>> input = (from path in paths
					where path?.Count >= 3
					select path).ToList();
				if (input.Count == 0)
				{
					return 0.0;
				}
				try
				{
					PolygonClipper polygonClipper = new PolygonClipper();
					polygonClipper.AddPaths(input, GeometryPathRole.Subject, true);
					PolygonTree polygonTree = new PolygonTree();
					if (polygonClipper.Execute(GeometryClipType.Union, polygonTree))
					{
						return SumPolygonNodeAreas(polygonTree);
					}
					// This fallback, also used when the union throws, sums signed areas directly.
					// Overlaps are counted twice and contours of opposite winding cancel each
					// other.
					return Math.Abs(input.Sum(PolygonClipper.Area));
				}
				catch
				{
					return Math.Abs(input.Sum(PolygonClipper.Area));
				}
			}

			private static double SumPolygonNodeAreas(PolygonNode node)
			{
				double area = 0.0;
				// Only the children are measured, not the node itself. Holes subtract, and
				// recursion adds back any islands nested inside holes.
				foreach (PolygonNode item in node.Childs)
				{
					double nodeArea = ((item.Contour != null) ? Math.Abs(PolygonClipper.Area(item.Contour)) : 0.0);
					area += (item.IsHole ? (0.0 - nodeArea) : nodeArea);
					area += SumPolygonNodeAreas(item);
				}
				return area;
			}

			public static double CalculateIslandAreaUM(List<List<ScaledPoint>> island)
			{
				if (island == null || island.Count == 0 || island[0].Count < 3)
				{
					return 0.0;
				}
				double area = PolygonClipper.Area(island[0]);
				// The result keeps the outer contour's sign, and each hole moves it toward zero.
				// Outer -100 with a hole of 30 gives -100 + 30 = -70.
				double outerSign = (area < 0.0) ? -1.0 : 1.0;
				for (int i = 1; i < island.Count; i++)
				{
					double holeArea = PolygonClipper.Area(island[i]);
					area -= outerSign * Math.Abs(holeArea);
				}
				return area;
			}

			public static double CalculateIslandArea2(List<List<ScaledPoint>> island)
			{
				if (island == null || !island.Any())
				{
					return 0.0;
				}
				double area = 0.0;
				// Every contour adds its magnitude, so holes increase this total rather than
				// reducing it.
				foreach (List<ScaledPoint> item in island)
				{
					if (item != null && item.Count >= 3)
					{
						area += Math.Abs(PolygonClipper.Area(item));
					}
				}
				return area;
			}

			public static List<List<ScaledPoint>> FlattenPolygonLists(List<List<List<ScaledPoint>>> islands, string typeName)
			{
				List<List<ScaledPoint>> list = new List<List<ScaledPoint>>();
				if (islands == null || islands.Count == 0)
				{
					return list;
				}
				foreach (List<List<ScaledPoint>> island in islands)
				{
					// Null and empty islands contribute nothing; the contours of every other
					// island are appended in order.
					if (island != null)
					{
						if (island.Count > 0)
						{
							list.AddRange(island);
						}
					}
				}
				return list;
			}

			public static BoundingBox2D CalculateBoundingBox(List<List<ScaledPoint>> island)
			{
				if (island == null || !island.Any())
				{
					return null;
				}
				long minX = long.MaxValue;
				long minY = long.MaxValue;
				long maxX = long.MinValue;
				long maxY = long.MinValue;
				foreach (List<ScaledPoint> item in island)
				{
					if (item == null)
					{
						continue;
					}
					foreach (ScaledPoint point in item)
					{
						minX = Math.Min(minX, point.X);
						minY = Math.Min(minY, point.Y);
						maxX = Math.Max(maxX, point.X);
						maxY = Math.Max(maxY, point.Y);
					}
				}
				// The min and max sentinels are only replaced if some contour has a point, so this
				// also returns null when every contour is null or empty.
				if (minX > maxX || minY > maxY)
				{
					return null;
				}
				return new BoundingBox2D(new Point2D(minX, minY), new Point2D(maxX, maxY));
			}
		}
	}
}

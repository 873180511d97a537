/*
 * Simplifies, cleans and validates polygons held as lists of ScaledPoint, with tolerances given in
 * millimetres and converted to scaled units through SingletonHolder2087.MmToScaled. The cleaning
 * methods catch exceptions from the cleaning call and fall back to their input, or to that input
 * piece, when cleaning fails or leaves fewer than three points. The clip wrappers turn null or
 * empty arguments into an empty PolygonTree, or into a plain union, before calling the clipping
 * engine. The point helpers use clamped segment projection, and no method keeps state between
 * calls.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        public static partial class GeometryUtils
        {
            /// <summary>
            /// Drops vertices that lie within toleranceMM of the line through their neighbours;
            /// inputs that are null or have fewer than three points come back unchanged.
            /// </summary>
            public static List<ScaledPoint> SimplifyPolygon(List<ScaledPoint> polygon, double toleranceMM = 0.01) 
            {
                if (polygon == null || polygon.Count < 3)
                    return polygon;

                long scaledTolerance = SingletonHolder2087.MmToScaled(toleranceMM); // Convert mm to scaled units
                var simplified = new List<ScaledPoint>();

                // Each vertex is tested against the last point already kept and its original next
                // neighbour. Removing one vertex changes the test for the next, so a run of nearly
                // collinear points cannot all be dropped together.
                for (int i = 0; i < polygon.Count; i++)
                {
                    // For the first vertex nothing is kept yet, so the polygon's last vertex is
                    // used, which treats the path as closed.
                    var prev = simplified.Count > 0 ? simplified[simplified.Count - 1] : polygon[(i - 1 + polygon.Count) % polygon.Count];
                    var current = polygon[i];
                    // The next neighbour always comes from the original list, so the last vertex
                    // is tested against polygon[0] even if polygon[0] was dropped.
                    var next = polygon[(i + 1) % polygon.Count];

                    // Calculate distance from current to line between prev and next
                    long dx = next.X - prev.X;
                    long dy = next.Y - prev.Y;
                    long lengthSquared = dx * dx + dy * dy;

                    // When prev and next coincide there is no line to measure against, so the
                    // vertex is kept rather than risk dividing by zero.
                    if (lengthSquared == 0)
                    {
                        simplified.Add(current);
                        continue;
                    }

                    // t is not clamped, so this measures distance to the infinite line, not the
                    // segment. Example: prev (0,0), next (10,0), current (5,3) gives t = 50/100 =
                    // 0.5, projection (5,0), distSquared 9.
                    double t = (double)((current.X - prev.X) * dx + (current.Y - prev.Y) * dy) / lengthSquared;

                    double projX = prev.X + t * dx;
                    double projY = prev.Y + t * dy;

                    double distSquared = (current.X - projX) * (current.X - projX) + (current.Y - projY) * (current.Y - projY);

                    // Squared values are compared to avoid a square root; with a scaled tolerance
                    // of 2 the example above gives 9 > 4, so (5,3) is kept.
                    if (distSquared > scaledTolerance * scaledTolerance)
                    {
                        simplified.Add(current);
                    }
                }

                // If simplification leaves fewer than three vertices, the original list is
                // returned, not the partial result.
                return simplified.Count >= 3 ? simplified : polygon;
            }

            /// <summary>
            /// A null input gives a new empty list, a short input is returned as is, and any
            /// exception or degenerate result from Holder4782.CleanPath gives back the original
            /// polygon.
            /// </summary>
            public static List<ScaledPoint> CleanPolygon(List<ScaledPoint> polygon, double distanceMM = 0.01) 
            {
                if (polygon == null || polygon.Count < 3)
                    return polygon ?? new List<ScaledPoint>();

                try
                {
                    var cleaned = Holder4782.CleanPath(
                        polygon,
                        SingletonHolder2087.MmToScaled(distanceMM),
                        true
                    );

                    // Fewer than three points cannot form a polygon, so such a result is discarded
                    // in favour of the input.
                    return cleaned != null && cleaned.Count >= 3
                        ? cleaned
                        : polygon;
                }
                catch (Exception)
                {
                    return polygon;
                }
            }

            /// <summary>
            /// Null yields a new empty list while an empty list is returned itself; null entries in
            /// the cleaned result are removed, and a null result becomes an empty list rather than
            /// the input.
            /// </summary>
            public static List<List<ScaledPoint>> CleanPolygons(List<List<ScaledPoint>> polygons, double distanceMM = 0.01) 
            {
                if (polygons == null || !polygons.Any())
                    return polygons ?? new List<List<ScaledPoint>>();

                try
                {
                    var cleaned = IslandCleaner.Clean(polygons, SingletonHolder2087.MmToScaled(distanceMM));
                    return cleaned?.Where(p => p != null).ToList() ?? new List<List<ScaledPoint>>();
                }
                catch (Exception)
                {
                    return polygons;
                }
            }

            /// <summary>
            /// Same steps and fallbacks as CleanPolygons, applied to the loops of one island.
            /// </summary>
            public static List<List<ScaledPoint>> CleanIsland(List<List<ScaledPoint>> island, double distanceMM = 0.01)
            {
                if (island == null || !island.Any())
                    return island ?? new List<List<ScaledPoint>>();

                try
                {
                    var cleaned = IslandCleaner.Clean(island, SingletonHolder2087.MmToScaled(distanceMM));
                    return cleaned?.Where(p => p != null).ToList() ?? new List<List<ScaledPoint>>();
                }
                catch (Exception)
                {
                    return island;
                }
            }

            /// <summary>
            /// Null input yields a new empty collection. Null or empty ExPolygons are dropped from
            /// the result, as is any ExPolygon whose contour is missing, shorter than three points
            /// or degenerate after cleaning.
            /// </summary>
            public static ExPolygons CleanExPolygons(ExPolygons expolygons, double distanceMM = 0.01) 
            {
                if (expolygons == null || !expolygons.Any())
                    return expolygons ?? Holder0842.CreateExPolygons();

                var result = Holder0842.CreateExPolygons();
                long scaledDistance = SingletonHolder2087.MmToScaled(distanceMM);

                foreach (var expoly in expolygons)
                {
                    if (expoly == null || Holder0852.IsEmpty(expoly))
                        continue;

                    try
                    {
                        // A new ExPolygon is built, so the input is never modified and only the
                        // parts that survive cleaning are copied in.
                        var cleanedExpoly = Holder0722.CreateExPolygon();

                        // Clean contour
                        if (Holder0582.GetContour(expoly) == null || Holder0582.GetContour(expoly).Count < 3)
                            continue;

                        var cleanedContour = Holder4782.CleanPath(
                            Holder0582.GetContour(expoly),
                            scaledDistance,
                            true
                        );

                        // The continue leaves the loop without adding anything, so the whole
                        // ExPolygon, holes included, is dropped.
                        if (cleanedContour == null || cleanedContour.Count < 3)
                            continue;

                        Holder0752.SetContour(cleanedExpoly, cleanedContour);

                        // Clean holes
                        if (Holder0602.GetHoles(expoly) != null)
                        {
                            foreach (var hole in Holder0602.GetHoles(expoly))
                            {
                                // Holes are filtered one at a time: a null, short or degenerate
                                // hole is left out while its contour and the other holes are kept.
                                if (hole != null && hole.Count >= 3)
                                {
                                    var cleanedHole = Holder4782.CleanPath(
                                        hole,
                                        scaledDistance,
                                        true
                                    );

                                    if (cleanedHole != null && cleanedHole.Count >= 3)
                                    {
                                        Holder0572.AddPath(Holder0602.GetHoles(cleanedExpoly), cleanedHole);
                                    }
                                }
                            }
                        }

                        // Reached only when the contour survived; an exception anywhere above adds
                        // the uncleaned original instead of a partly built copy.
                        Holder0872.AddExPolygon(result, cleanedExpoly);
                    }
                    catch (Exception)
                    {
                        // If cleaning fails, add original expolygon
                        Holder0872.AddExPolygon(result, expoly);
                    }
                }

                return result;
            }


            /// <summary>
            /// Unions the ExPolygons with an empty clip set using the Positive fill rule and no
            /// safety offset; null or empty input gives an empty tree.
            /// </summary>
            public static PolygonTree ClipperUnionPolyTree(ExPolygons expolygons)
            {
                if (expolygons == null || expolygons.Count == 0)
                    return Holder3622.CreatePolygonTree();

                return ClipperEngine.Clip(GeometryClipType.Union, expolygons, Holder0842.CreateExPolygons(), GeometryFillRule.Positive, ApplySafetyOffset.No);
            }

            public static PolygonTree ClipperUnionPolyTree(List<List<ScaledPoint>> paths)
            {
                if (paths == null || paths.Count == 0)
                    return Holder3622.CreatePolygonTree();

                var expolygons = Holder0842.CreateExPolygons();

                foreach (var path in paths)
                {
                    // Null paths and paths with fewer than three points are skipped; each
                    // remaining path becomes the contour of its own ExPolygon with no holes.
                    if (path != null && path.Count >= 3)
                    {
                        var expoly = Holder0722.CreateExPolygon();
                        Holder0752.SetContour(expoly, path);
                        Holder0872.AddExPolygon(expolygons, expoly);
                    }
                }

                // Unlike the ExPolygons overload, this goes through PolyTreeBuilder.Build instead
                // of ClipperEngine.Clip.
                return PolyTreeBuilder.Build(expolygons);
            }

            /// <summary>
            /// The safety offset defaults to Yes here, while the intersection wrapper defaults to
            /// No.
            /// </summary>
            public static PolygonTree ClipperDiffPolyTree(ExPolygons subject, ExPolygons clip, ApplySafetyOffset applySafetyOffset = ApplySafetyOffset.Yes)
            {
                if (subject == null || subject.Count == 0)
                    return Holder3622.CreatePolygonTree();

                // With nothing to subtract the subject is just unioned, so the caller still gets a
                // tree built the same way; applySafetyOffset is ignored on this path.
                if (clip == null || clip.Count == 0)
                    return ClipperEngine.Clip(GeometryClipType.Union, subject, Holder0842.CreateExPolygons(), GeometryFillRule.Positive, ApplySafetyOffset.No);

                return ClipperEngine.Clip(GeometryClipType.Difference, subject, clip, GeometryFillRule.Positive, applySafetyOffset);
            }

            /// <summary>
            /// If either side is null or empty the intersection must be empty, so an empty tree is
            /// returned without clipping.
            /// </summary>
            public static PolygonTree ClipperIntersectionPolyTree(ExPolygons subject, ExPolygons clip, ApplySafetyOffset applySafetyOffset = ApplySafetyOffset.No)
            {
                if (subject == null || subject.Count == 0 || clip == null || clip.Count == 0)
                    return Holder3622.CreatePolygonTree();

                return ClipperEngine.Clip(GeometryClipType.Intersection, subject, clip, GeometryFillRule.Positive, applySafetyOffset);
            }

            public static PolygonTree ClipPolytree(GeometryClipType clipType, 
                IEnumerable<List<ScaledPoint>> subject, 
                IEnumerable<List<ScaledPoint>> clip, 
                GeometryFillRule fillType, 
                ApplySafetyOffset doSafetyOffset)
            {
                // A safety offset combined with Union is rejected with an ArgumentException before
                // any clipping runs.
                if (doSafetyOffset == ApplySafetyOffset.Yes && clipType == GeometryClipType.Union)
                {
                    throw new ArgumentException("Either set doSafetyOffset to false or change your clipType or change your function");
                }

                if (doSafetyOffset == ApplySafetyOffset.Yes)
                {
                    // Only on the safety-offset path is the clip set passed through
                    // PathListConverter.Convert; the subject is passed unchanged on both paths.
                    return ClipperRunner3.Run(clipType, subject, PathListConverter.Convert(clip), fillType, ApplySafetyOffset.Yes);
                }

                return ClipperRunner3.Run(clipType, subject, clip, fillType, ApplySafetyOffset.No);
            }


            /// <summary>
            /// A polygon is invalid if it has fewer than three points, an absolute area below 4.0
            /// from SingletonHolder4235.Area, or two consecutive identical points.
            /// </summary>
            public static bool IsValidPolygon(List<ScaledPoint> polygon)
            {
                if (polygon == null || polygon.Count < 3)
                    return false;

                var area = Math.Abs(SingletonHolder4235.Area(polygon));
                if (area < 4.0)
                    return false;

                // The wraparound pair is also checked, so a list that repeats its first point at
                // the end, such as [A, B, C, A], is rejected.
                for (int i = 0; i < polygon.Count; i++)
                {
                    var current = polygon[i];
                    var next = polygon[(i + 1) % polygon.Count];

                    if (current.X == next.X && current.Y == next.Y)
                        return false;
                }

                return true;
            }


            /// <summary>
            /// An island is valid only if it has at least one loop and every loop passes
            /// IsValidPolygon; a null loop fails that check.
            /// </summary>
            public static bool IsValidIsland(List<List<ScaledPoint>> island)
            {
                if (island == null || !island.Any())
                    return false;

                foreach (var loop in island)
                {
                    if (!IsValidPolygon(loop))
                        return false;
                }

                return true;
            }

            /// <summary>
            /// Keeps the valid polygons in their original order; null input gives a new empty list.
            /// </summary>
            public static List<List<ScaledPoint>> FilterValidPolygons(List<List<ScaledPoint>> polygons)
            {
                if (polygons == null)
                    return new List<List<ScaledPoint>>();

                return polygons.Where(IsValidPolygon).ToList();
            }


            /// <summary>
            /// An empty or null polygon returns the query point itself with a z of 0.
            /// </summary>
            public static ScaledPoint FindClosestPointOnPolygon(List<ScaledPoint> polygon, Point2D point)
            {
                if (polygon == null || polygon.Count == 0)
                    return new ScaledPoint(point.X, point.Y, 0L);

                var closest = polygon[0];
                var minDistance = double.MaxValue;

                // Every edge is tested, including the closing edge from the last point back to the
                // first.
                for (int i = 0; i < polygon.Count; i++)
                {
                    var start = polygon[i];
                    var end = polygon[(i + 1) % polygon.Count];

                    var projected = ProjectionCalculator3.Project(point, start, end);
                    var distance = DistanceCalculator3.Distance(point, projected);

                    // The comparison is strict, so on a tie the earlier edge's point is kept.
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        closest = projected;
                    }
                }

                return closest;
            }

            /// <summary>
            /// The clamp keeps the result on the segment, and a zero-length segment returns
            /// lineStart.
            /// </summary>
            public static ScaledPoint ProjectPointOntoSegmentScaledPoint(Point2D point, ScaledPoint lineStart, ScaledPoint lineEnd)
            {
                long dx = lineEnd.X - lineStart.X;
                long dy = lineEnd.Y - lineStart.Y;

                if (dx == 0 && dy == 0)
                    return lineStart;

                double t = (double)((point.X - lineStart.X) * dx + (point.Y - lineStart.Y) * dy) / (dx * dx + dy * dy);
                // Example: start (0,0), end (10,0); point (15,4) gives t = 150/100 = 1.5, clamped
                // to 1, result (10,0); point (-3,2) gives t = -0.3, clamped to 0, result (0,0).
                t = Math.Max(0, Math.Min(1, t));

                // The offset t*dx is truncated toward zero before it is added to the integer start
                // coordinate.
                return new ScaledPoint(lineStart.X + (long)(t * dx), lineStart.Y + (long)(t * dy), 0L);
            }

            public static Point2D ProjectPointOntoSegmentPoint2D(Point2D point, ScaledPoint a, ScaledPoint b)
            {
                long dx = b.X - a.X;
                long dy = b.Y - a.Y;

                if (dx == 0 && dy == 0)
                    return new Point2D(a.X, a.Y);

                double t = (double)((point.X - a.X) * dx + (point.Y - a.Y) * dy) / (dx * dx + dy * dy);
                t = Math.Max(0, Math.Min(1, t));

                // Unlike the ScaledPoint variant, the sum is truncated, so with negative
                // coordinates the two variants can differ by one unit.
                return new Point2D((long)(a.X + t * dx), (long)(a.Y + t * dy));
            }

            /// <summary>
            /// Returns the squared distance without a square root, so callers must compare it
            /// against squared thresholds; (0,0) to (3,4) gives 25.
            /// </summary>
            public static double DistanceSquaredScaledPoint(Point2D p1, ScaledPoint p2)
            {
                long dx = p2.X - p1.X;
                long dy = p2.Y - p1.Y;
                return dx * dx + dy * dy;
            }

        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        /// <summary>
        /// Geometry utilities used by support generation
        /// </summary>
        public static partial class GeometryUtils
        {
            /// <summary>
            /// Calculate distance from point to line segment
            /// </summary>
            public static double DistanceToSegment(Point2D point, Point2D segStart, Point2D segEnd)
            {
                try
                {
                    double segmentLength = segEnd.X - segStart.X;
                    double segmentLength2 = segEnd.Y - segStart.Y;
                    
                    // A segment shorter than 0.0001 on both axes is treated as a single point.
                    // This avoids dividing by a near-zero squared length below.
                    if (Math.Abs(segmentLength2) < 0.0001 && Math.Abs(segmentLength) < 0.0001)
                    {
                        return point.DistanceTo(segStart);
                    }

                    // Projection parameter along the segment: 0 at segStart, 1 at segEnd. For
                    // example, a segment from (0,0) to (10,0) and the point (4,3) give t = 40/100
                    // = 0.4.
                    double t = ((point.X - segStart.X) * segmentLength + (point.Y - segStart.Y) * segmentLength2) / 
                              (segmentLength * segmentLength + segmentLength2 * segmentLength2);
                    // Clamping keeps the nearest point on the segment, not on the infinite line.
                    // The point (15,3) gives t = 1.5, which clamps to 1, so its distance is
                    // measured to segEnd: sqrt(25+9) ≈ 5.83.
                    t = Math.Max(0, Math.Min(1, t));
                    
                    double projX = segStart.X + t * segmentLength;
                    double projY = segStart.Y + t * segmentLength2;
                    
                    double dx = point.X - projX;
                    double dy = point.Y - projY;
                    // For the 0.4 example, the projection is (4,0) and the distance is 3.
                    return Math.Sqrt(dx * dx + dy * dy);
                }
                catch (Exception)
                {
                    // A failure reports the largest possible distance, so callers looking for the
                    // nearest segment never pick this one.
                    return double.MaxValue;
                }
            }

            /// <summary>
            /// Check if point is in or on ExPolygons
            /// </summary>
            public static bool IsPointInOrOnExPolygons(Point2D point, ExPolygons expolygons, long toleranceMicrons = 100)
            {
                // No regions means no point can be inside or on one.
                if (expolygons == null || expolygons.Count == 0)
                {
                    return false;
                }

                try
                {
                    foreach (var expolygon in expolygons)
                    {
                        if (expolygon != null && !expolygon.IsEmpty())
                        {
                            // Check if point is inside the expolygon
                            if (IsPointInExPolygon(point, expolygon))
                            {
                                return true;
                            }
                            
                            // Check if point is on the boundary of the expolygon
                            if (ContainsPointOnBoundary(point, expolygon.ToPolygons(), toleranceMicrons))
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }
                catch (Exception)
                {
                    // Any failure is reported as not contained.
                    return false;
                }
            }

            /// <summary>
            /// Check if point is inside polygon using Clipper
            /// </summary>
            public static bool IsPointInPolygonClipper(Point2D point, List<ScaledPoint> polygon)
            {
                if (polygon == null || polygon.Count < 3)
                {
                    return false;
                }

                try
                {
                    var scaledPoint = new ScaledPoint(point.X, point.Y);
                    // Both the inside result and the boundary result (non-zero) count as
                    // contained.
                    return PolygonClipper.PointInPolygon(scaledPoint, polygon) != 0;
                }
                catch (Exception)
                {
                    // If the Clipper test throws, this falls back to the plain polygon test on the
                    // same points.
                    return IsPointInPolygon(point, polygon);
                }
            }

            /// <summary>
            /// Check multiple points in ExPolygons, one result per point
            /// </summary>
            public static List<bool> ArePointsInExPolygons(List<Point2D> points, ExPolygons expolygons)
            {
                var results = new List<bool>();
                
                if (points == null || points.Count == 0)
                {
                    return results;
                }

                if (expolygons == null || expolygons.Count == 0)
                {
                    // With no regions, each point gets false, keeping one result per point.
                    results.AddRange(Enumerable.Repeat(false, points.Count));
                    return results;
                }

                try
                {
                    foreach (var point in points)
                    {
                        results.Add(IsPointInExPolygons(point, expolygons));
                    }
                }
                catch (Exception)
                {
                    // If anything fails, return the results collected so far
                }
                
                return results;
            }

            /// <summary>
            /// Filter points that are INSIDE ExPolygons (interior points only)
            /// </summary>
            public static List<Point2D> FilterPointsInsideExPolygons(List<Point2D> points, ExPolygons expolygons)
            {
                var filteredPoints = new List<Point2D>();
                
                // Nothing can be inside an empty region set, so the result is empty.
                if (points == null || points.Count == 0 || expolygons == null || expolygons.Count == 0)
                {
                    return filteredPoints;
                }

                try
                {
                    foreach (var point in points)
                    {
                        // Keep points that are inside ExPolygons
                        if (IsPointInExPolygons(point, expolygons))
                        {
                            filteredPoints.Add(point);
                        }
                    }
                }
                catch (Exception)
                {
                    // If filtering fails, return the points collected so far
                }
                
                return filteredPoints;
            }

            /// <summary>
            /// Filter points that are OUTSIDE ExPolygons (outside containment only)
            /// </summary>
            public static List<Point2D> FilterPointsOutsideExPolygons(List<Point2D> points, ExPolygons expolygons)
            {
                var filteredPoints = new List<Point2D>();
                
                if (points == null || points.Count == 0)
                {
                    return filteredPoints;
                }

                if (expolygons == null || expolygons.Count == 0)
                {
                    // If no ExPolygons, all points are "outside"
                    return new List<Point2D>(points);
                }

                try
                {
                    foreach (var point in points)
                    {
                        // Keep points that are NOT inside ExPolygons (outside containment)
                        if (!IsPointInExPolygons(point, expolygons))
                        {
                            filteredPoints.Add(point);
                        }
                    }
                }
                catch (Exception)
                {
                    // If filtering fails, return the points collected so far
                }
                
                return filteredPoints;
            }

            /// <summary>
            /// Create island offsets using polygon offsetting with rounded joins.
            /// Optionally works on a copy of the island with corrected orientation.
            /// </summary>
            /// <param name="island">Island polygon data</param>
            /// <param name="offsetMicrons">Distance to offset in microns</param>
            /// <param name="autoFixOrientation">Automatically detect and fix incorrect island orientation</param>
            public static List<List<ScaledPoint>> OffsetIsland(List<List<ScaledPoint>> island, long offsetMicrons, bool autoFixOrientation = true)
            {
                if (island == null || island.Count == 0)
                {
                    return new List<List<ScaledPoint>>();
                }

                // Validate and fix orientation before processing
                if (autoFixOrientation)
                {
                    // The copy lets orientation fixing reverse lists without changing the caller's
                    // island. Null polygons are dropped by the copy, so the first non-null polygon
                    // becomes the one treated as outer.
                    island = CopyIslands(island);
                    // This runs before offsetting because the offset uses winding to tell outlines
                    // from holes. That means index 0 must be CCW and the rest CW.
                    ValidateAndFixIslandOrientation(island);
                }

                var offset = new PolygonOffset(0.04125, 4.0, 0.0); // Default parameters

                foreach (var polygon in island)
                {
                    // Paths with fewer than 3 points enclose no area and are not offset.
                    if (polygon != null && polygon.Count >= 3)
                    {
                        offset.AddPath(polygon, GeometryJoinType.Round, GeometryEndType.Polygon);
                    }
                }

                var offsetResult = new List<List<ScaledPoint>>();
                // A positive value grows outlines. A negative value shrinks them, and shrinking
                // can make a thin island vanish, which gives an empty result.
                offset.Execute(ref offsetResult, offsetMicrons);

                var result = new List<List<ScaledPoint>>();
                foreach (var offsetPolygon in offsetResult)
                {
                    // Degenerate output rings with fewer than 3 points are dropped, so every
                    // returned polygon is a closed area.
                    if (offsetPolygon != null && offsetPolygon.Count >= 3)
                    {
                        result.Add(offsetPolygon);
                    }
                }

                return result;
            }

            /// <summary>
            /// Validate and fix island orientation automatically
            /// Checks if outer boundary is CCW and holes are CW, fixes if needed
            /// </summary>
            public static void ValidateAndFixIslandOrientation(List<List<ScaledPoint>> island)
            {
                if (island == null || island.Count == 0)
                    return;

                for (int polygonIndex = 0; polygonIndex < island.Count; polygonIndex++)
                {
                    var polygon = island[polygonIndex];
                    if (polygon == null || polygon.Count < 3)
                        continue;

                    bool isOuter = PolygonClipper.Orientation(polygon);
                    // The position in the list decides the role, not the geometry: only index 0 is
                    // made CCW, and every later polygon is made CW. This method reverses the
                    // caller's lists in place.
                    bool shouldBeOuter = (polygonIndex == 0); // First polygon should be outer boundary

                    // Fix orientation if needed
                    if (shouldBeOuter && !isOuter)
                    {
                        // Outer boundary should be CCW, reverse it
                        polygon.Reverse();
                    }
                    else if (!shouldBeOuter && isOuter)
                    {
                        // Holes should be CW, reverse them
                        polygon.Reverse();
                    }
                }
            }

            /// <summary>
            /// Create deep copy of polygon data structure
            /// </summary>
            private static List<List<ScaledPoint>> CopyIslands(List<List<ScaledPoint>> island)
            {
                var result = new List<List<ScaledPoint>>();
                foreach (var polygon in island)
                {
                    if (polygon != null)
                    {
                        // A new list per polygon, so reversing it leaves the source untouched.
                        result.Add(new List<ScaledPoint>(polygon));
                    }
                }
                return result;
            }

            /// <summary>
            /// Create island offsets without orientation handling.
            /// All polygons of the island are offset together in one pass.
            /// </summary>
            public static List<List<ScaledPoint>> OffsetIsland2(List<List<ScaledPoint>> island, long offsetMicrons)
            {
                if (island == null || island.Count == 0)
                {
                    return new List<List<ScaledPoint>>();
                }

                // This uses the same offset settings as OffsetIsland. Input winding is used as
                // given, so the caller must supply a CCW outline and CW holes.
                var offset = new PolygonOffset(0.04125, 4.0, 0.0); // Default parameters
                
                // First add all polygons for offsetting
                foreach (var polygon in island)
                {
                    if (polygon != null && polygon.Count >= 3)
                    {
                        offset.AddPath(polygon, GeometryJoinType.Round, GeometryEndType.Polygon);
                    }
                }

                var offsetResult = new List<List<ScaledPoint>>();
                
                // Execute the offset
                offset.Execute(ref offsetResult, offsetMicrons);

                var result = new List<List<ScaledPoint>>();
                foreach (var offsetPolygon in offsetResult)
                {
                    if (offsetPolygon != null && offsetPolygon.Count >= 3)
                    {
                        result.Add(offsetPolygon);
                    }
                }

                return result;
            }

            /// <summary>
            /// Check if point is inside island using ScaledPoint data structures
            /// </summary>
            public static bool IsPointInIsland(ScaledPoint point, List<List<ScaledPoint>> island)
            {
                if (island == null || island.Count == 0)
                {
                    return false;
                }

                // Check if inside outer boundary (first polygon should be the outermost)
                if (island.Count > 0 && PolygonClipper.PointInPolygon(point, island[0]) == 0)
                {
                    return false; // Point is outside the outer boundary
                }

                // Check if inside any hole (don't support points)
                for (int i = 1; i < island.Count; i++)
                {
                    // Any non-zero result rejects the point, so a point lying on a hole's edge
                    // counts as unsupported.
                    if (PolygonClipper.PointInPolygon(point, island[i]) != 0)
                    {
                        return false; // Point is inside a hole, so it's not supported
                    }
                }

                return true;
            }

            /// <summary>
            /// Check if point is inside island (ExPolygon)
            /// </summary>
            public static bool IsPointInIsland(Point2D point, ExPolygon island)
            {
                if (island == null || island.IsEmpty())
                {
                    return false;
                }

                try
                {
                    // Check if inside outer boundary
                    if (!IsPointInPolygon(point, island.Contour))
                    {
                        return false; // Point is outside the outer boundary
                    }

                    // Check if inside any holes (don't support points)
                    var holes = island.Holes;
                    if (holes != null && holes.Count > 0)
                    {
                        foreach (var hole in holes)
                        {
                            // Holes with fewer than 3 points are ignored rather than rejecting the
                            // point.
                            if (hole != null && hole.Count >= 3 && IsPointInPolygon(point, hole))
                            {
                                return false; // Point is inside a hole, so it's not supported
                            }
                        }
                    }

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            /// <summary>
            /// Check if point is inside islands (ExPolygons)
            /// </summary>
            public static bool IsPointInIslands(Point2D point, ExPolygons islands)
            {
                if (islands == null || islands.Count == 0)
                {
                    return false;
                }

                try
                {
                    foreach (var island in islands)
                    {
                        // True for the first island that contains the point. Islands are not
                        // combined, so overlapping islands do not cancel out.
                        if (IsPointInIsland(point, island))
                        {
                            return true;
                        }
                    }
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            /// <summary>
            /// Check if point is inside island (using List<List<ScaledPoint>> structure)
            /// </summary>
            public static bool IsPointInIsland(Point2D point, List<List<ScaledPoint>> island)
            {
                if (island == null || island.Count == 0)
                {
                    return false;
                }

                try
                {
                    // First polygon is the outer boundary
                    var outerBoundary = island[0];
                    // An outline that is missing or degenerate makes the island contain nothing,
                    // whatever its holes are.
                    if (outerBoundary == null || outerBoundary.Count < 3)
                    {
                        return false;
                    }

                    // Check if point is inside outer boundary
                    if (!IsPointInPolygon(point, outerBoundary))
                    {
                        return false; // Point is outside the outer boundary
                    }

                    // Check if inside any holes (don't support points)
                    if (island.Count > 1)
                    {
                        for (int i = 1; i < island.Count; i++)
                        {
                            var hole = island[i];
                            // Null or degenerate holes are skipped, so they never exclude a point.
                            if (hole != null && hole.Count >= 3 && IsPointInPolygon(point, hole))
                            {
                                return false; // Point is inside a hole, so it's not supported
                            }
                        }
                    }

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            /// <summary>
            /// Check if point is inside polygons (new signature for compatibility)
            /// </summary>
            public static bool IsPointInPolygons(Point2D point, List<List<ScaledPoint>> polygons)
            {
                if (polygons == null || polygons.Count == 0)
                {
                    return false;
                }

                try
                {
                    bool isInside = false;
                    var scaledPoint = new ScaledPoint(point.X, point.Y);
                    
                    foreach (var polygon in polygons)
                    {
                        if (polygon != null && polygon.Count >= 3)
                        {
                            int result = PolygonClipper.PointInPolygon(scaledPoint, polygon);
                            // The boundary result (-1) ends the search at once as inside, whatever
                            // the even-odd count has reached so far.
                            if (result == -1) // Point on boundary - treat as inside
                            {
                                return true;
                            }
                            if (result != 0) // Point inside this polygon
                            {
                                // Even-odd rule across all polygons: a point inside an outline and
                                // inside one hole toggles twice and ends outside. Nesting and
                                // order do not matter, only the count of containing polygons.
                                isInside = !isInside; // Toggle for holes/islands
                            }
                        }
                    }
                    
                    return isInside;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            /// <summary>
            /// Check if point is inside any of multiple islands (List<List<List<ScaledPoint>>>)
            /// </summary>
            public static bool IsPointInIslands(Point2D point, List<List<List<ScaledPoint>>> islands)
            {
                if (islands == null || islands.Count == 0)
                {
                    return false;
                }

                try
                {
                    // Check if point is inside any island
                    foreach (var island in islands)
                    {
                        // Each island is tested on its own with index 0 as the outline, unlike the
                        // even-odd test over a flat list.
                        if (IsPointInIsland(point, island))
                        {
                            return true;
                        }
                    }
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }
}

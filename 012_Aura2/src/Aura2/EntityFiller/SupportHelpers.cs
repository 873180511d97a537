/**
 * SUPPORT GENERATION HELPER CLASSES
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
using g3;
using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        /// <summary>
        /// Helper class for geometric calculations
        /// </summary>
        public static partial class GeometryUtils
        {
            /// <summary>
            /// Find closest point on island polygon to given point
            /// </summary>
            public static Point2D ClosestPointOnIsland(Point2D point, List<List<ScaledPoint>> island)
            {
                // A null or empty island returns the query point itself, so the caller measures a
                // zero distance instead of getting an exception. The catch block below gives the
                // same fallback when any step fails.
                if (island == null || island.Count == 0)
                    return point;

                try
                {
                    // Use first polygon as outer boundary
                    Point2D closest = ClosestPointOnPolygon(point, island[0]);
                    // The nearest point on the ring at index 0 starts the running minimum. That
                    // ring is used without a size check, while the rings after it are skipped when
                    // null or shorter than three points.
                    double minDistance = Distance(point, closest);
                    
                    // Check holes if they exist
                    if (island.Count > 1)
                    {
                        // Each later ring replaces the current candidate only when it is strictly
                        // closer, so on a tie the earlier ring wins. Example: a point 5 away from
                        // ring 0 and 3 away from ring 1 gets the point on ring 1.
                        for (int i = 1; i < island.Count; i++)
                        {
                            var hole = island[i];
                            if (hole != null && hole.Count >= 3)
                            {
                                Point2D closestHole = ClosestPointOnPolygon(point, hole);
                                double distance = Distance(point, closestHole);
                                if (distance < minDistance)
                                {
                                    minDistance = distance;
                                    closest = closestHole;
                                }
                            }
                        }
                    }
                    
                    return closest;
                }
                catch (Exception ex)
                {
                    // If any step throws, the query point is returned, the same as for an empty
                    // island.
                    return point;
                }
            }
            
            /// <summary>
            /// Calculate distance from point to nearest island boundary
            /// </summary>
            public static double DistanceToIsland(Point2D point, List<List<ScaledPoint>> island)
            {
                // An empty island reports double.MaxValue, so when callers take a minimum over
                // several islands it never beats a real one.
                if (island == null || island.Count == 0)
                    return double.MaxValue;
                    
                try
                {
                    // The containment test runs before the edge search. A point that
                    // IsPointInIsland accepts reports 0 and skips the scan over every ring.
                    bool inside = IsPointInIsland(point, island);
                    if (inside)
                    {
                        return 0.0;
                    }
                    
                    // Otherwise the distance is measured to the nearest point over all rings, as
                    // chosen by ClosestPointOnIsland.
                    Point2D closest = ClosestPointOnIsland(point, island);
                    return Distance(point, closest);
                }
                catch (Exception ex)
                {
                    // A failure reports double.MaxValue, so this island is treated as infinitely
                    // far rather than as containing the point.
                    return double.MaxValue;
                }
            }
            
            /// <summary>
            /// Check if a point is on the boundary of an island (with given tolerance)
            /// </summary>
            public static bool IsPointOnIslandBoundary(Point2D point, List<List<ScaledPoint>> island, long toleranceMicrons = 100L)
            {
                // The result is true only when the point is within tolerance of none of the rings.
                // It is false when the point lies on ring 0 or on any valid later ring, and false
                // for an empty island. The tolerance is passed unchanged to every
                // IsPointOnPolygonBoundary call.
                if (island == null || island.Count == 0)
                    return false;
                
                try
                {

                        
                    // Check outer boundary (polygon at index 0)
                    if (!IsPointOnPolygonBoundary(point, island[0], toleranceMicrons))
                    {
                        // Not on outer boundary, check if it's inside an inner boundary (hole)
                        if (island.Count > 1)
                        {
                            // Check inner boundaries (holes) - start from index 1
                                for (int i = 1; i < island.Count; i++)
                            {
                                var hole = island[i];
                                if (hole != null && hole.Count >= 3)
                                {
                                   
                                    // A boundary hit on any later ring that has at least three
                                    // points ends the scan with false. Null or shorter rings are
                                    // ignored.
                                    if (IsPointOnPolygonBoundary(point, hole, toleranceMicrons))
                                    {
                                        // Point is on a hole boundary - no need to support it
                                        return false;
                                    }
                                }
                            }
                        }
                        // Reached only when neither ring 0 nor any qualifying later ring is within
                        // tolerance.
                        return true;
                    }
                    else
                    {
                        // Point is on outer boundary, doesn't need support
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // An exception gives the same answer as "not on any boundary", so the point is
                    // still treated as needing support.
                    return true; // Default to true if error occurs
                }
            }
            
            /// <summary>
            /// Keep only the points that are inside any island (positive regions)
            /// </summary>
            public static List<Point2D> FilterPointsInsideIslands(List<Point2D> points, List<List<List<ScaledPoint>>> islands)
            {
                // The result list is created before the guards, so every early return and the
                // exception path hand back a non-null list.
                var filteredPoints = new List<Point2D>();
                
                // Without points or without islands no point can be inside, so the result is
                // empty.
                if (points == null || points.Count == 0 || islands == null || islands.Count == 0)
                    return filteredPoints;

                try
                {
                    foreach (var point in points)
                    {
                        bool insideIsland = false;
                        
                        // Check if point is inside any island
                        foreach (var island in islands)
                        {
                            // The island loop stops at the first island that contains the point. A
                            // point is added at most once even when islands overlap, and the input
                            // order is kept.
                            if (IsPointInIsland(point, island))
                            {
                                insideIsland = true;
                                break;
                            }
                        }
                        
                        if (insideIsland)
                        {
                            filteredPoints.Add(point);
                        }
                    }
                }
                catch (Exception ex)
                {
                }
                // If IsPointInIsland throws partway, the exception is swallowed and the points
                // accepted so far are returned. The result can then be missing later points that
                // would have qualified.
                return filteredPoints;

            }
            
            /// <summary>
            /// Keep only the points that are outside all islands (negative regions)
            /// </summary>
            public static List<Point2D> FilterPointsOutsideIslands(List<Point2D> points, List<List<List<ScaledPoint>>> islands)
            {
                var filteredPoints = new List<Point2D>();
                
                if (points == null || points.Count == 0)
                    return filteredPoints;
                
                // With no islands every point is outside, so a new list with the same points is
                // returned instead of the caller's own list.
                if (islands == null || islands.Count == 0)
                    return new List<Point2D>(points);

                try
                {
                    foreach (var point in points)
                    {
                        bool insideIsland = false;
                        
                        // Check if point is inside any island
                        foreach (var island in islands)
                        {
                            // A single containing island is enough to reject the point, so the
                            // loop exits at the first match.
                            if (IsPointInIsland(point, island))
                            {
                                insideIsland = true;
                                break;
                            }
                        }
                        
                        // Only add points that are NOT inside any island
                        if (!insideIsland)
                        {
                            // Points kept here are exactly those rejected by every island's
                            // containment test, in input order.
                            filteredPoints.Add(point);
                        }
                    }
                }
                catch (Exception ex)
                {
                }
                
                // As in the inside filter, an exception returns only the points accepted before
                // the failure.
                return filteredPoints;
            }




            /// <summary>
            /// Find closest point on a line segment to given point
            /// </summary>
            public static Point2D ClosestPointOnSegment(Point2D point, Point2D segStart, Point2D segEnd)
            {
                try
                {
                    // Example with segment (0,0) to (10,0): dx=10 and dy=0. For point (3,5),
                    // t=(3*10)/100=0.3, which gives (3,0). For (15,2), t=1.5 is clamped to 1,
                    // which gives the end (10,0). For (-4,1), t=-0.4 is clamped to 0, which gives
                    // the start.
                    double dx = segEnd.X - segStart.X;
                    double dy = segEnd.Y - segStart.Y;
                    
                    // When both deltas are below 1e-9 the segment has no length. Returning the
                    // start here keeps the projection from dividing by zero.
                    if (Math.Abs(dx) < 1e-9 && Math.Abs(dy) < 1e-9)
                    {
                        // Degenerate case: segment is a point
                        return new Point2D(segStart.X, segStart.Y);
                    }
                    
                    // Calculate parameter t for closest point on line
                    double t = ((point.X - segStart.X) * dx + (point.Y - segStart.Y) * dy) / (dx * dx + dy * dy);
                    
                    // Clamp t to segment bounds
                    t = Math.Max(0.0, Math.Min(1.0, t));
                    
                    // Calculate closest point
                    long closestX = (long)(segStart.X + t * dx);
                    // The long casts truncate toward zero instead of rounding. A computed
                    // coordinate of 3.9 becomes 3, and -3.9 becomes -3, so the result can sit up
                    // to one unit off the exact projection.
                    long closestY = (long)(segStart.Y + t * dy);

                return new Point2D(closestX, closestY);
                }
                catch (Exception ex)
                {
                    // If any step throws, the segment start is returned instead of the projection.
                    return segStart; // Return segment start as fallback
                }
            }
            /// <summary>
            /// Converts both ScaledPoint endpoints with the Point2D constructor and delegates, so
            /// the same degenerate check, clamping and truncation apply.
            /// </summary>
            public static Point2D ClosestPointOnSegment(Point2D point, ScaledPoint segStart, ScaledPoint segEnd)
            {

                return  ClosestPointOnSegment(point, new Point2D(segStart), new Point2D(segEnd));
            }

            



            /// <summary>
            /// Find closest point on polygon boundary to given point
            /// </summary>
            public static Point2D ClosestPointOnPolygon(Point2D point, List<ScaledPoint> polygon)
            {
                // A null or vertex-less polygon returns the query point unchanged.
                if (polygon == null || polygon.Count == 0)
                    return point;
                
                try
                {

                    // Vertex 0 starts the minimum, so a one-vertex polygon still returns that
                    // vertex. The edge loop can only improve on it.
                    Point2D closest = new Point2D(polygon[0]);
                    double minDistance = Distance(point, closest);
                    
                    // Check each polygon edge
                    for (int i = 0; i < polygon.Count; i++)
                    {
                        Point2D edgeStart = new Point2D(polygon[i]);
                        // The modulo wraps the last index back to 0, so the closing edge is tested
                        // too. With three vertices, i=2 pairs vertex 2 with vertex 0. With one
                        // vertex the edge is degenerate and resolves to that vertex.
                        Point2D edgeEnd = new Point2D(polygon[(i + 1) % polygon.Count]);
                        
                        Point2D closestOnEdge = ClosestPointOnSegment(point, edgeStart, edgeEnd);
                        double distance = Distance(point, closestOnEdge);
                        
                        // The comparison is strict, so when two edges give equal distances the
                        // earlier edge's point is kept.
                        if (distance < minDistance)
                        {
                            minDistance = distance;
                            closest = closestOnEdge;
                        }
                    } 
                    
                    return closest;
                }
                catch (Exception ex)
                {
                        // Any failure returns the query point, as with an empty polygon.
                        return point;
                }
            }


            /// <summary>
            /// Find closest point on Aura2.Aura.Engine.Util.GeometryBasics.ExPolygon perimeter to given point
            /// </summary>
            public static Point2D ClosestPointOnExPolygon(Point2D point, ExPolygon expoly)
            {
                // A null ExPolygon, or one that IsEmpty reports empty, returns the query point.
                if (expoly == null || expoly.IsEmpty())
                    return point;

                try
                {
                    // Check boundary first
                    Point2D closest = ClosestPointOnPolygon(point, expoly.Contour);
                    // This follows the list-based ClosestPointOnIsland, with Contour in place of
                    // ring 0 and Holes in place of the later rings. A hole replaces the candidate
                    // only when strictly closer, and holes that are null or shorter than three
                    // points are skipped.
                    double minDistance = Distance(point, closest);
                    
                    // Check holes
                    if (expoly.Holes != null && expoly.Holes.Count > 0)
                    {
                        foreach (var hole in expoly.Holes)
                        {
                            if (hole != null && hole.Count >= 3)
                            {
                                Point2D closestHole = ClosestPointOnPolygon(point, hole);
                                double distance = Distance(point, closestHole);
                                if (distance < minDistance)
                                {
                                    minDistance = distance;
                                    closest = closestHole;
                                }
                            }
                        }
                    }
                    
                    return closest;
                }
                catch (Exception ex)
                {
                    // Any failure returns the query point.
                    return point;
                }
            }


            /// <summary>
            /// Find closest point on SupportMask islands to given point
            /// </summary>
            public static Point2D ClosestPointOnIslands(Point2D point, ExPolygons islands)
            {
                if (islands == null || islands.Count == 0)
                    return point;
                
                try
                {
                    // Starting from the query point and double.MaxValue means that if every island
                    // is null or empty, no candidate is accepted and the query point comes back
                    // unchanged.
                    Point2D closest = point;
                    double minDistance = double.MaxValue;

                    foreach (var islandExPoly in islands)
                    {
                        if (islandExPoly == null) continue;

                        // Find closest point on the island's boundary
                        if (islandExPoly ==null || islandExPoly.IsEmpty())
                        {
                            continue;
                        }
                        else
                        {
                            // Each island's nearest perimeter point is compared across the whole
                            // collection. A strictly closer one replaces the current best, so the
                            // first island wins ties.
                            Point2D closestOnIsland = ClosestPointOnExPolygon(point, islandExPoly);
                            double distance = Distance(point, closestOnIsland);
                            
                            if (distance < minDistance)
                            {
                                minDistance = distance;
                                closest = closestOnIsland;
                            }
                        }
                    }

                    return closest;
                }
                catch (Exception ex)
                {
                    // Any failure returns the query point.
                    return point;
                }
            }

                /// <summary>
                /// Check if point is on the boundary of an ExPolygon
                /// </summary>
                public static bool IsPointOnIslandBoundary(Point2D point, ExPolygon island, long toleranceMicrons = 100L)
                {
                    // Same convention as the list-based overload: false for an empty island, false
                    // when within tolerance of the contour or of any hole with at least three
                    // points, and true otherwise.
                    if (island == null || island.IsEmpty())
                        return false;

                    try
                    {
                        // Check boundary
                        if (IsPointOnPolygonBoundary(point, island.Contour, toleranceMicrons))
                            return false;
                        
                        // Check holes
                        if (island.Holes != null && island.Holes.Count > 0)
                        {
                            foreach (var hole in island.Holes)
                            {
                                if (hole != null && hole.Count >= 3)
                                {
                                    // Any single hole boundary within tolerance is enough to
                                    // return false. Later holes are not examined.
                                    if (IsPointOnPolygonBoundary(point, hole, toleranceMicrons))
                                        return false;
                                }
                            }
                        }
                        
                        // Point is not on boundary - needs support
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // An exception counts as "not on a boundary" and returns true.
                        return true;
                    }
                }

                /// <summary>
                /// Calculate distance from point to ExPolygon boundary
                /// </summary>
                public static double DistanceToIsland(Point2D point, ExPolygon island)
                {
                    // An empty island reports double.MaxValue, so it never wins a minimum taken by
                    // DistanceToIslands.
                    if (island == null || island.IsEmpty())
                        return double.MaxValue;
                        
                    try
                    {
                        // First check if point is inside the island
                        bool inside = IsPointInExPolygon(point, island);
                        // Containment by IsPointInExPolygon short-circuits to 0 before any
                        // perimeter search.
                        if (inside)
                        {
                            return 0.0; // Point is inside the island
                        }
                        
                        // Point is outside, find closest point on boundary
                        Point2D closest = ClosestPointOnExPolygon(point, island);
                        // For an outside point, the distance is measured to the nearest point over
                        // the contour and holes that ClosestPointOnExPolygon picks.
                        return Distance(point, closest);
                    }
                    catch (Exception ex)
                    {
                        // A failure reports double.MaxValue, the same as an empty island.
                        return double.MaxValue;
                    }
                }

                /// <summary>
                /// Calculate distance from point to nearest ExPolygon boundary in collection
                /// </summary>
                public static double DistanceToIslands(Point2D point, ExPolygons islands)
                {
                    // No islands means no finite distance, so double.MaxValue is returned.
                    if (islands == null || islands.Count == 0)
                        return double.MaxValue;

                    try
                    {
                        // Starting at double.MaxValue means that a collection whose islands are
                        // all null or empty also returns double.MaxValue.
                        double minDistance = double.MaxValue;
                        
                        foreach (var island in islands)
                        {
                            if (island == null || island.IsEmpty())
                                continue;
                                
                            // Each call returns 0, a perimeter distance, or double.MaxValue on
                            // failure. A failing island therefore never lowers the minimum.
                            double distance = DistanceToIsland(point, island);
                            if (distance < minDistance)
                            {
                                minDistance = distance;
                            }

                            // Point is inside this island
                            if (distance == 0.0)
                            {
                                // Zero is the smallest possible distance. It occurs when the point
                                // is contained or sits exactly on a perimeter point, so the
                                // remaining islands are skipped.
                                return 0.0;
                            }
                        }
                        
                        // The smallest distance over all usable islands.
                        return minDistance;
                    }
                    catch (Exception ex)
                    {
                        return double.MaxValue;
                    }
                }

                /// <summary>
                /// Keep only the points that are inside any ExPolygon island (positive regions)
                /// </summary>
                public static List<Point2D> FilterPointsInsideIslands(List<Point2D> points, ExPolygons islands)
                {
                    // The list is created first so every return path yields a non-null list.
                    var filteredPoints = new List<Point2D>();
                    
                    // Missing points or islands give an empty result, because no point can be
                    // inside.
                    if (points == null || points.Count == 0 || islands == null || islands.Count == 0)
                        return filteredPoints;

                    try
                    {
                        foreach (var point in points)
                        {
                            bool insideIsland = false;
                            
                            // Check if point is inside any island
                            foreach (var island in islands)
                            {
                                // Null islands are skipped. The first island whose IsPointInIsland
                                // check accepts the point ends the search, so each point is added
                                // at most once.
                                if (island != null && IsPointInIsland(point, island))
                                {
                                    insideIsland = true;
                                    break;
                                }
                            }
                            
                            if (insideIsland)
                            {
                                filteredPoints.Add(point);
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    // After an exception the points accepted before the failure are returned and
                    // the rest are dropped.
                    return filteredPoints;
                }
                
                /// <summary>
                /// Keep only the points that are outside all ExPolygon islands (negative regions)
                /// </summary>
                public static List<Point2D> FilterPointsOutsideIslands(List<Point2D> points, ExPolygons islands)
                {
                    // The list is created first so every return path yields a non-null list.
                    var filteredPoints = new List<Point2D>();
                    
                    if (points == null || points.Count == 0)
                        return filteredPoints;
                    
                    // With no islands nothing can contain a point, so a new list holding every
                    // input point is returned.
                    if (islands == null || islands.Count == 0)
                        return new List<Point2D>(points);

                    try
                    {
                        foreach (var point in points)
                        {
                            bool insideIsland = false;
                            
                            // Check if point is inside any island
                            foreach (var island in islands)
                            {
                                // Null islands are skipped. One containing island is enough to
                                // exclude the point.
                                if (island != null && IsPointInIsland(point, island))
                                {
                                    insideIsland = true;
                                    break;
                                }
                            }
                            
                            // Only add points that are NOT inside any island
                            if (!insideIsland)
                            {
                                // Only points that no island accepted are kept, in input order.
                                filteredPoints.Add(point);
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }                    


                    // As in the inside filter, an exception leaves only the points accepted before
                    // the failure.
                    return filteredPoints;
                }
        }
    }
}

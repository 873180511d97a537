using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util;

namespace Aura2.EntityFiller
{
    /// <summary>
    /// Helper class for support generation with advanced geometry utilities for basic support functionality
    /// </summary>
    public static partial class SupportHelper
    {
        #region Basic Geometry Utilities
        
        /// <summary>
        /// Geometry utilities for support generation
        /// </summary>
        public static partial class GeometryUtils
        {
            /// <summary>
            /// Print island information for debugging
            /// </summary>
            /// <param name="island">Island to print</param>
            /// <param name="name">Island name for identification</param>
            public static void PrintIslandInfo(List<List<ScaledPoint>> island, string name = "PolygonRegion")
            {
                if (island == null) return;
                
                for (int i = 0; i < island.Count; i++)
                {
                    var contour = island[i];
                    PrintPolygonInfo(contour, $"{name} Contour {i}:");
                }
            }
            
            /// <summary>
            /// Print ExPolygons information for debugging
            /// </summary>
            /// <param name="expolygons">ExPolygons to print</param>
            /// <param name="name">Name for identification</param>
            public static void PrintExPolygonsInfo(ExPolygons expolygons, string name = "ExPolygons")
            {
                if (expolygons == null) return;
                
                for (int i = 0; i < expolygons.Count; i++)
                {
                    var ep = expolygons[i];
                }
            }
            
            /// <summary>
            /// Validate and fix polygon orientation
            /// </summary>
            /// <param name="polygon">Input polygon</param>
            /// <param name="ensureCCW">Ensure counter-clockwise orientation</param>
            /// <returns>Fixed polygon</returns>
            public static List<ScaledPoint> ValidateAndFixPolygon(List<ScaledPoint> polygon, bool ensureCCW = true)
            {
                if (polygon == null || polygon.Count < 3)
                    return new List<ScaledPoint>();
                
                // Distinct drops repeated points anywhere in the list, not only consecutive ones,
                // so a path that revisits a vertex loses it.
                var result = polygon.Distinct();
                // Fewer than three distinct points cannot enclose an area, so the polygon is
                // rejected as empty.
                if (result.Count() < 3)
                    return new List<ScaledPoint>();
                
                if (ensureCCW)
                {
                    // Ensure CCW orientation
                    result = result.CW_to_CCW();
                }
                
                return result.ToList();
            }
            
            /// <summary>
            /// Validate and fix list of polygons
            /// </summary>
            /// <param name="polygons">Input polygons</param>
            /// <param name="ensureCCW">Ensure counter-clockwise orientation</param>
            /// <returns>Fixed polygons</returns>
            public static List<List<ScaledPoint>> ValidateAndFixPolygons(List<List<ScaledPoint>> polygons, bool ensureCCW = true)
            {
                if (polygons == null)
                    return new List<List<ScaledPoint>>();
                
                var result = new List<List<ScaledPoint>>();
                
                foreach (var polygon in polygons)
                {
                    var fixedPolygon = ValidateAndFixPolygon(polygon, ensureCCW);
                    // Rejected polygons come back empty, so this filter drops them and keeps the
                    // output free of degenerate entries.
                    if (fixedPolygon.Count >= 3)
                    {
                        result.Add(fixedPolygon);
                    }
                }
                
                return result;
            }
            
            /// <summary>
            /// Interpolate point on contour by distance
            /// </summary>
            /// <param name="contour">Contour points</param>
            /// <param name="distanceMM">Distance to interpolate</param>
            /// <returns>Interpolated point</returns>
            public static Point2D InterpolateOnContour(List<ScaledPoint> contour, double distanceMM)
            {
                if (contour == null || contour.Count < 2)
                    return new Point2D(0, 0);
                
                // Scale the millimetre distance to integer units so it can be compared with
                // segment lengths measured on scaled coordinates.
                double distance = distanceMM.mm2();
                
                // Calculate total perimeter
                var totalLength = 0.0;
                // The perimeter includes the closing segment from the last point back to the
                // first, so the contour is always treated as closed.
                for (int i = 0; i < contour.Count; i++)
                {
                    var current = contour[i];
                    var next = contour[(i + 1) % contour.Count];
                    totalLength += Math.Sqrt(Math.Pow(next.X - current.X, 2) + Math.Pow(next.Y - current.Y, 2));
                }
                
                if (totalLength > 0)
                {
                    // Wrap the distance into [0, totalLength): with a perimeter of 100 units, 250
                    // maps to 50 and -30 maps to 70.
                    distance = distance % totalLength;
                    if (distance < 0) distance += totalLength;
                }
                else
                {
                    // A zero perimeter means every point coincides, so the first point is the only
                    // answer.
                    return new Point2D(contour[0].X, contour[0].Y);
                }
                
                // Find point at distance
                var currentDistance = 0.0;
                for (int i = 0; i < contour.Count; i++)
                {
                    var current = contour[i];
                    var next = contour[(i + 1) % contour.Count];
                    
                    double dx = next.X - current.X;
                    double dy = next.Y - current.Y;
                    var segmentLength = Math.Sqrt(dx * dx + dy * dy);
                    
                    // Skip degenerate segments
                    if (segmentLength < 1e-9)
                        continue;
                    
                    // Using >= lets a distance equal to a vertex position resolve on the segment
                    // ending there, with ratio 1.
                    if (currentDistance + segmentLength >= distance)
                    {
                        var remainingDistance = distance - currentDistance;
                        var ratio = remainingDistance / segmentLength;
                        
                        var resultX = current.X + ratio * dx;
                        var resultY = current.Y + ratio * dy;
                        
                        return new Point2D((long)Math.Round(resultX), (long)Math.Round(resultY));
                    }
                    
                    currentDistance += segmentLength;
                }
                
                // Reached only through floating-point drift near the end of the loop; the wrap of
                // a closed contour makes the start point the right answer.
                return new Point2D(contour[0].X, contour[0].Y);
            }
            
            /// <summary>
            /// Interpolate point on contour starting from a specific point
            /// </summary>
            /// <param name="contour">Contour points</param>
            /// <param name="distance">Distance to interpolate</param>
            /// <param name="startFromBeginning">True to start from beginning, false to start from end</param>
            /// <returns>Interpolated point</returns>
            public static Point2D InterpolateOnContour(List<ScaledPoint> contour, double distance, bool startFromBeginning = true)
            {
                if (contour == null || contour.Count < 2)
                    return new Point2D(0, 0);

                // distance arrives in millimetres and is scaled to integer units here; a distance
                // past the perimeter runs off the loop and falls back to the last point.
                long intDistance = distance.mm2();
                var totalDistance = 0.0;
                var startIndex = startFromBeginning ? 0 : contour.Count - 1;
                var direction = startFromBeginning ? 1 : -1;

                for (int i = 0; i < contour.Count; i++)
                {
                    // currentIndex stays within one lap because i never exceeds Count-1; the two
                    // corrections below keep it in range for either direction.
                    var currentIndex = startIndex + i * direction;
                    if (currentIndex < 0) currentIndex += contour.Count;
                    if (currentIndex >= contour.Count) currentIndex -= contour.Count;

                    var current = contour[currentIndex];

                    // Adding Count before the modulo keeps the index non-negative when direction
                    // is -1 at index 0, since C# % can return a negative value.
                    var nextIndex = (currentIndex + direction + contour.Count) % contour.Count;
                    var next = contour[nextIndex];

                    var dx = next.X - current.X;
                    var dy = next.Y - current.Y;
                    var segmentLength = Math.Sqrt(dx * dx + dy * dy);

                    // Skip degenerate segments so the ratio below never divides by zero.
                    if (segmentLength < 1e-9)
                        continue;

                    if (totalDistance + segmentLength >= intDistance)
                    {
                        // Interpolate on this segment
                        var remainingDistance = intDistance - totalDistance;
                        var ratio = remainingDistance / segmentLength;

                        var resultX = current.X + ratio * dx;
                        var resultY = current.Y + ratio * dy;

                        // The coordinates are truncated toward zero, unlike the distance-only
                        // overload, which rounds to the nearest unit.
                        return new Point2D((long)resultX, (long)resultY);
                    }

                    totalDistance += segmentLength;
                }

                // If we get here, return the last point (should not happen with proper distance)
                return new Point2D(contour[contour.Count - 1]);
            }
            
            /// <summary>
            /// Interpolate point on contour by ratio
            /// </summary>
            /// <param name="contour">Contour points</param>
            /// <param name="ratio">Ratio (0.0 to 1.0)</param>
            /// <returns>Interpolated point</returns>
            public static Point2D InterpolateOnContourByRatio(List<ScaledPoint> contour, double ratio)
            {
                if (contour == null || contour.Count < 2)
                    return new Point2D(0, 0);
                
                // Clamp the ratio so out-of-range input snaps to the start or to the full
                // perimeter instead of wrapping.
                ratio = Math.Max(0.0, Math.Min(1.0, ratio));
                
                // Calculate total perimeter
                var totalLength = 0.0;
                // The perimeter here is in scaled units, the same units the distance overload
                // works in after conversion.
                for (int i = 0; i < contour.Count; i++)
                {
                    var current = contour[i];
                    var next = contour[(i + 1) % contour.Count];
                    var dx = next.X - current.X;
                    var dy = next.Y - current.Y;
                    totalLength += Math.Sqrt(dx * dx + dy * dy);
                }
                
                // A ratio of 1.0 gives the full perimeter, which lands back on the start point of
                // the closed contour.
                var distance = totalLength * ratio;
                
                // Use the original interpolation method with calculated distance
                return InterpolateOnContour(contour, distance.mm(), true);
            }
            
            /// <summary>
            /// Sample points on contour
            /// </summary>
            /// <param name="contour">Contour points</param>
            /// <param name="count">Number of points to sample</param>
            /// <returns>Sampled points</returns>
            public static List<Point2D> SamplePointsOnContour(List<ScaledPoint> contour, int count)
            {
                var points = new List<Point2D>();
                
                if (contour == null || count <= 0 || contour.Count < 2)
                    return points;
                    
                for (int i = 0; i < count; i++)
                {
                    // Ratios run from 0 up to (count-1)/count, never reaching 1, so the start
                    // point is not sampled twice on the closed contour. With count = 4 the ratios
                    // are 0, 0.25, 0.5 and 0.75.
                    var ratio = (double)i / count;
                    // Each sample recomputes the perimeter, so the cost grows with count times
                    // contour size.
                    points.Add(InterpolateOnContourByRatio(contour, ratio));
                }
                
                return points;
            }
            
            /// <summary>
            /// Find closest point on polygon to a given point
            /// </summary>
            /// <param name="polygon">Input polygon</param>
            /// <param name="point">Reference point</param>
            /// <returns>Closest point on polygon</returns>
            public static Point2D FindClosestPoint(List<ScaledPoint> polygon, Point2D point)
            {
                if (polygon == null || polygon.Count == 0)
                    return point;
                
                return new Point2D(polygon.FindClosestPointOnContour(point));
            }
            
            /// <summary>
            /// Find closest point on island (as vector of points) to a given point
            /// </summary>
            /// <param name="island">Input island (vector of points)</param>
            /// <param name="point">Reference point</param>
            /// <returns>Closest point on island</returns>
            public static Point2D FindClosestPoint(List<List<ScaledPoint>> island, Point2D point)
            {
                if (island == null || island.Count == 0)
                    return point;
                
                return new Point2D(island.FindClosestPointOnContour(point));
            }
            
            /// <summary>
            /// Find closest point on the outer contours of ExPolygons to a given point
            /// </summary>
            /// <param name="expolygons">Input ExPolygons</param>
            /// <param name="point">Reference point</param>
            /// <returns>Closest point on ExPolygons</returns>
            public static Point2D FindClosestPoint(ExPolygons expolygons, Point2D point)
            {
                if (expolygons == null || expolygons.Count == 0)
                    return point;
                
                var closestPoint = point;
                var minDistance = double.MaxValue;
                
                foreach (var expoly in expolygons)
                {
                    if (expoly != null && !expoly.IsEmpty())
                    {
                        // Check outer contour
                        var outerContour = expoly.GetOuterContour();
                        var outerClosest = outerContour.FindClosestPointOnContour(point);
                        // Holes are not checked; only the outer contour of each ExPolygon competes
                        // for the closest point.
                        var outerDistance = point.Dist(outerClosest);
                        
                        if (outerDistance < minDistance)
                        {
                            minDistance = outerDistance;
                            closestPoint = outerClosest;
                        }
                    }
                }
                
                return closestPoint;
            }
            
            /// <summary>
            /// Find closest distance between two polygons
            /// </summary>
            /// <param name="polygon1">First polygon</param>
            /// <param name="polygon2">Second polygon</param>
            /// <returns>Closest distance</returns>
            public static double FindClosestDistance(List<ScaledPoint> polygon1, List<ScaledPoint> polygon2)
            {
                if (polygon1 == null || polygon1.Count == 0 || 
                    polygon2 == null || polygon2.Count == 0)
                    return double.MaxValue;
                
                var minDistance = double.MaxValue;
                
                // Vertices of each polygon are measured against the contour of the other, so an
                // approach between two vertices of either polygon is still found.
                foreach (var point in polygon2)
                {
                    var currentPoint = new Point2D(point);
                    var otherClosest = polygon1.FindClosestPointOnContour(currentPoint);
                    minDistance = Math.Min(minDistance, currentPoint.Dist(otherClosest));
                }
                
                foreach (var point in polygon1)
                {
                    var currentPoint = new Point2D(point);
                    var otherClosest = polygon2.FindClosestPointOnContour(currentPoint);
                    var distance = currentPoint.Dist(otherClosest);
                    
                    minDistance = Math.Min(minDistance, distance);
                }
                
                // The search runs in scaled units and the result is converted to millimetres; the
                // empty-input value is double.MaxValue and is returned unconverted.
                return minDistance.mm();
            }
            
            /// <summary>
            /// Offset island (polygon with holes) using CCWtoCW orientation
            /// </summary>
            /// <param name="island">Input island (vector of contours, where first is outer, rest are holes)</param>
            /// <param name="delta">Offset distance (positive = expand, negative = shrink)</param>
            /// <param name="joinType">Join type for offset (default: Square)</param>
            /// <param name="miterLimit">Miter limit for Square join (default: 2.0)</param>
            /// <returns>Offset polygons</returns>
            public static List<List<ScaledPoint>> IslandOffset(List<List<ScaledPoint>> island, double delta, GeometryJoinType joinType = GeometryJoinType.Square, double miterLimit = 2.0)
            {
                if (island == null || island.Count == 0)
                    return new List<List<ScaledPoint>>();
                
                try
                {
                    var intDelta = delta.mm2();
                    // Square and miter joins both read the miter limit and round joins read the
                    // arc tolerance, so miterLimit is routed by join type.
                    var po = new PolygonOffset(2.0, 1.0, 0.0);
                    
                    // Set miter limit for Square joins to prevent spikes
                    if (joinType == GeometryJoinType.Square)
                    {
                        po.SetMiterLimit(miterLimit);
                    }
                    else
                    {
                        po.SetArcTolerance(miterLimit);
                    }
                    
                    // Add the island contours with CCW-to-CW orientation
                    po.AddCCWtoCW(island, joinType, GeometryEndType.ClosedPolygon);
                    // Execute offset operation
                    var result = new List<List<ScaledPoint>>();
                    // A positive delta grows the outer contour and shrinks the holes; a negative
                    // delta does the opposite.
                    po.Execute(ref result, (long)intDelta);
                    
                    // Contours the offset reduced to fewer than three points are dropped.
                    return result.Where(polys => polys != null && polys.Count >= 3).ToList();
                }
                catch (Exception)
                {
                    return new List<List<ScaledPoint>>();
                }
            }
            
            /// <summary>
            /// Offset island and merge the resulting polygons with a union
            /// Uses Union to merge offset polygons, handling self-intersections and complex shapes
            /// </summary>
            /// <param name="island">Input island (vector of contours, where first is outer, rest are holes)</param>
            /// <param name="delta">Offset distance (positive = expand, negative = shrink)</param>
            /// <param name="joinType">Join type for offset (default: Square)</param>
            /// <param name="miterLimit">Miter limit for Square join (default: 2.0)</param>
            /// <returns>Union of offset polygons</returns>
            public static List<List<ScaledPoint>> IslandOffsetWithUnion(List<List<ScaledPoint>> island, double delta, GeometryJoinType joinType = GeometryJoinType.Square, double miterLimit = 2.0)
            {
                if (island == null || island.Count == 0)
                    return new List<List<ScaledPoint>>();
                
                // Step 1: Offset the island
                var offsetResult = island.IslandOffset(delta, joinType, miterLimit);
                
                if (offsetResult == null || offsetResult.Count == 0)
                    return new List<List<ScaledPoint>>();
                
                // Step 2: For expansion (positive delta), use Union to merge overlapping regions
                // For shrinking (negative delta), the offset result is returned as is
                if (delta > 0 && offsetResult.Count > 1)
                {
                    // Multiple polygons from positive offset - use union to merge
                    return offsetResult.MergeOverlappingPolygons();
                }
                
                return offsetResult;
            }
            
            /// <summary>
            /// Shrink an island by the given distance
            /// </summary>
            /// <param name="island">Input island to shrink</param>
            /// <param name="shrinkDistance">Distance to shrink</param>
            /// <returns>Shrunk island</returns>
            public static List<List<ScaledPoint>> ShrinkIsland(List<List<ScaledPoint>> island, double shrinkDistance)
            {
                if (island == null || island.Count == 0)
                    return new List<List<ScaledPoint>>();
                
                // The sign is forced negative so that a positive or negative argument both shrink.
                return island.IslandOffset(-Math.Abs(shrinkDistance), GeometryJoinType.Square, 2.0);
            }
            
            /// <summary>
            /// Utility: SQ for int64 (multiply by itself)
            /// </summary>
            /// <param name="value">Value to square</param>
            /// <returns>Squared value</returns>
            public static long SQ(long value)
            {
                // No overflow check is made; a value above about 3.04e9 overflows long when
                // squared.
                return value * value;
            }
            
            /// <summary>
            /// Utility: SQ for double (multiply by itself)
            /// </summary>
            /// <param name="value">Value to square</param>
            /// <returns>Squared value</returns>
            public static double SQ(double value)
            {
                return value * value;
            }
            
            /// <summary>
            /// Expand an island by the given distance using polygon offset with CCWtoCW orientation
            /// </summary>
            /// <param name="island">Input island to expand</param>
            /// <param name="expandDistance">Distance to expand</param>
            /// <returns>Expanded island</returns>
            public static List<List<ScaledPoint>> ExpandIsland(List<List<ScaledPoint>> island, double expandDistance)
            {
                if (island == null || island.Count == 0)
                    return new List<List<ScaledPoint>>();
                
                // The sign is forced positive so that either sign of the argument expands.
                return IslandOffset(island, Math.Abs(expandDistance), GeometryJoinType.Square, 2.0);
            }
            
            /// <summary>
            /// Apply multiple offsets to an island (useful for complex operations)
            /// </summary>
            /// <param name="island">Input island</param>
            /// <param name="delta">Offset distance per iteration (positive = expand, negative = shrink)</param>
            /// <param name="iterations">Number of offset iterations</param>
            /// <param name="joinType">Join type for offset (default: Square)</param>
            /// <param name="miterLimit">Miter limit for Square join (default: 2.0)</param>
            /// <returns>Offset island after multiple iterations</returns>
            public static List<List<ScaledPoint>> IslandOffsetMultiple(List<List<ScaledPoint>> island, double delta, int iterations, GeometryJoinType joinType = GeometryJoinType.Square, double miterLimit = 2.0)
            {
                // With no iterations the caller's own list instance comes back, not a copy.
                if (island == null || island.Count == 0 || iterations <= 0)
                    return island ?? new List<List<ScaledPoint>>();
                
                // This copies only the outer list; the inner contours still belong to the caller,
                // and the first offset replaces the list with a new one anyway.
                var currentIsland = new List<List<ScaledPoint>>(island);
                
                for (int i = 0; i < iterations; i++)
                {
                    currentIsland = currentIsland.IslandOffset(delta, joinType, miterLimit);
                    // Stop as soon as a shrink removes the whole island, since offsetting nothing
                    // yields nothing.
                    if (currentIsland == null || currentIsland.Count == 0)
                        break;
                }
                
                return currentIsland;
            }
        }
        
        #endregion
    }
}

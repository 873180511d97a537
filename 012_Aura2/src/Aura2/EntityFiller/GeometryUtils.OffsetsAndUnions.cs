using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
using Aura2.Aura.Engine.Util.GeometryBasics;


namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        public static partial class GeometryUtils
        {      
            /// <summary>
            /// Generates multiple offset layers of an island outline with both outward and inward directions.
            /// </summary>
            /// <param name="island">The island outline points to offset from.</param>
            /// <param name="delta">The offset distance in scaled microns (positive=outward, negative=inward).</param>
            /// <param name="layerCount">Total number of layers to generate including the original outline.</param>
            /// <param name="joinType">The geometric join style for corner handling.</param>
            /// <param name="miterLimit">The miter limit for miter joins.</param>
            /// <returns>List of island outline layers, each containing a list of polygons with consistent winding order.</returns>
            public static List<List<List<ScaledPoint>>> IslandOffsetLayers(
                List<List<ScaledPoint>> island,
                double delta,
                int layerCount,
                GeometryJoinType joinType = GeometryJoinType.Square,
                double miterLimit = 2.0)
            {
                var result = new List<List<List<ScaledPoint>>>();
                
                // A zero or negative layerCount, or an empty island, yields an empty list rather
                // than a list holding only the original outline.
                if (island == null || island.Count == 0 || layerCount <= 0)
                    return result;
                
                // Start with the original island
                var currentIsland = new List<List<ScaledPoint>>(island);
                // The first layer is a shallow copy of the input list, so its inner point lists
                // are the caller's own lists and are not duplicated.
                result.Add(currentIsland);
                
                // Generate subsequent layers
                for (int i = 1; i < layerCount; i++)
                {
                    // Each layer is offset from the previous layer, not from the original island,
                    // so layer n lies about (n - 1) * delta from the input. With delta = 0.2 and
                    // layerCount = 4, the layers sit at 0, 0.2, 0.4 and 0.6 away from the outline.
                    currentIsland = PolygonsOffset(currentIsland, delta, joinType, miterLimit);
                    
                    // When an inward offset consumes the island, the loop stops early. The result
                    // can then hold fewer than layerCount entries, and it never holds an empty
                    // layer.
                    if (currentIsland == null || currentIsland.Count == 0)
                        break; // No more valid polygons
                        
                    result.Add(currentIsland);
                }
                
                return result;
            }
            
            /// <summary>
            /// Offsets a polygon by a specified distance.
            /// </summary>
            public static List<ScaledPoint> PolygonOffset(
                List<ScaledPoint> polygon,
                double delta,
                GeometryJoinType joinType = GeometryJoinType.Square,
                double miterLimit = 2.0)
            {
                // Fewer than three points cannot enclose an area, so the offsetter is never called
                // for such input and the caller gets an empty polygon.
                if (polygon == null || polygon.Count < 3)
                    return new List<ScaledPoint>();
                
                // Any exception from the offsetter is swallowed and turned into an empty result,
                // so callers cannot tell a failed offset from a shape that vanished.
                try
                {
                    var offset = new Aura2.Geometry.PolygonOffset();
                    if (joinType == GeometryJoinType.Miter)
                        offset.MiterLimit = miterLimit;
                    
                    // Add polygon to offsetter
                    offset.AddPath(polygon, joinType, GeometryEndType.Polygon);
                    
                    // Execute offset
                    var result = new List<List<ScaledPoint>>();
                    // The offsetter takes a distance in scaled units, so delta is treated as
                    // millimetres and converted here, even though the IslandOffsetLayers doc calls
                    // it scaled microns. A negative delta shrinks the path and a positive one
                    // grows it.
                    offset.Execute(ref result, Point2D.MMToUM(delta));
                    
                    // Only the first path the offsetter returns is kept. If an inward offset
                    // splits the polygon into several pieces, the rest are dropped, and an offset
                    // that removes the shape entirely gives an empty list.
                    return result.FirstOrDefault() ?? new List<ScaledPoint>();
                }
                catch (Exception)
                {
                    // Return empty polygon on failure
                    return new List<ScaledPoint>();
                }
            }
            
            /// <summary>
            /// Offsets multiple polygons by a specified distance.
            /// </summary>
            public static List<List<ScaledPoint>> PolygonsOffset(
                List<List<ScaledPoint>> polygons,
                double delta,
                GeometryJoinType joinType = GeometryJoinType.Square,
                double miterLimit = 2.0)
            {
                if (polygons == null || polygons.Count == 0)
                    return new List<List<ScaledPoint>>();
                
                try
                {
                    var offset = new Aura2.Geometry.PolygonOffset();
                    if (joinType == GeometryJoinType.Miter)
                        offset.MiterLimit = miterLimit;
                    
                    // Add all polygons to offsetter
                    offset.AddPaths(polygons, joinType, GeometryEndType.Polygon);
                    
                    // Execute offset
                    var result = new List<List<ScaledPoint>>();
                    // Like PolygonOffset, delta is read as millimetres here. For example, a delta
                    // of -0.5 shrinks every path by half a millimetre after conversion.
                    offset.Execute(ref result, Point2D.MMToUM(delta));
                    
                    // Results with fewer than three points are degenerate and are filtered out.
                    // Callers can then rely on every returned path being a closed area, and an
                    // empty list means the shapes were fully consumed.
                    return result.Where(p => p != null && p.Count >= 3).ToList();
                }
                catch (Exception)
                {
                    // Return empty result on failure
                    return new List<List<ScaledPoint>>();
                }
            }
            
            /// <summary>
            /// Offsets a single ExPolygon (outline + holes) by a specified distance.
            /// </summary>
            public static ExPolygon ExPolygonOffset(
                ExPolygon expoly,
                double delta,
                GeometryJoinType joinType = GeometryJoinType.Square,
                double miterLimit = 2.0)
            {
                if (expoly == null || expoly.IsEmpty())
                    return new ExPolygon();
                
                // Convert ExPolygon to ExPolygons for offsetting
                var expolygons = new ExPolygons();
                expolygons.Add(expoly);
                
                // Perform offset
                var result = OffsetEx(expolygons, delta, joinType, miterLimit);
                
                // Return first result or empty ExPolygon
                return result.FirstOrDefault() ?? new ExPolygon();
            }
            
            /// <summary>
            /// Shrinks ExPolygons by a specified distance.
            /// </summary>
            public static Aura2.Aura.Engine.Util.GeometryBasics.ExPolygons ShrinkExPolygons(
                Aura2.Aura.Engine.Util.GeometryBasics.ExPolygons expolygons,
                double shrinkDistance)
            {
                if (expolygons == null || expolygons.Count == 0)
                    return new Aura2.Aura.Engine.Util.GeometryBasics.ExPolygons();
                
                // Negative offset shrinks the polygons
                return OffsetEx(expolygons, -Math.Abs(shrinkDistance));
            }
            
            /// <summary>
            /// Expands ExPolygons by a specified distance.
            /// </summary>
            public static Aura2.Aura.Engine.Util.GeometryBasics.ExPolygons ExpandExPolygons(
                Aura2.Aura.Engine.Util.GeometryBasics.ExPolygons expolygons,
                double expandDistance)
            {
                if (expolygons == null || expolygons.Count == 0)
                    return new Aura2.Aura.Engine.Util.GeometryBasics.ExPolygons();
                
                // Positive offset expands the polygons
                return OffsetEx(expolygons, Math.Abs(expandDistance));
            }
            
            /// <summary>
            /// Checks if two island shapes overlap.
            /// </summary>
            public static bool IslandOverlaps(List<List<ScaledPoint>> island1, List<List<ScaledPoint>> island2)
            {
                if (island1 == null || island1.Count == 0 || island2 == null || island2.Count == 0)
                    return false;
                
                // Quick bounding box check first
                var bbox1 = GetBounds(island1.SelectMany(contour => contour).ToList());
                var bbox2 = GetBounds(island2.SelectMany(contour => contour).ToList());
                
                if (bbox1.IsEmpty || bbox2.IsEmpty)
                    return false;
                    
                // Cheap rejection: if the boxes are disjoint, the polygon intersection is skipped.
                // Only a box overlap leads to the full Boolean operation.
                if (!bbox1.IntersectsWith(bbox2))
                    return false;
                
                // Perform intersection
                var intersection = IntersectPolygons(island1, island2);
                
                // Any non-empty intersection counts as overlap, however small its area. Shapes
                // that only touch along an edge depend on what the intersection returns for them.
                return intersection != null && intersection.Count > 0;
            }
            
            /// <summary>
            /// Checks if two ExPolygon collections overlap.
            /// </summary>
            public static bool ExPolygonsOverlap(Aura2.Aura.Engine.Util.GeometryBasics.ExPolygons expolygons1, Aura2.Aura.Engine.Util.GeometryBasics.ExPolygons expolygons2)
            {
                if (expolygons1 == null || expolygons1.Count == 0 || expolygons2 == null || expolygons2.Count == 0)
                    return false;

                // Perform intersection using BoolOpUtils
                var intersection = IntersectionEx(expolygons1, expolygons2, ApplySafetyOffset.No);

                return intersection != null && intersection.Count > 0;
            }
            
            /// <summary>
            /// Calculates the overlap area between two island shapes.
            /// </summary>
            public static double CalculateOverlapArea(List<List<ScaledPoint>> island1, List<List<ScaledPoint>> island2)
            {
                if (island1 == null || island1.Count == 0 || island2 == null || island2.Count == 0)
                    return 0.0;
                
                // Calculate total area of intersection polygons
                return CalculateFilledAreaMicrons(IntersectPolygons(island1, island2));
            }
            
            /// <summary>
            /// Unions multiple islands.
            /// </summary>
            public static List<List<ScaledPoint>> UnionIslands(List<List<List<ScaledPoint>>> islands)
            {
                if (islands == null || islands.Count == 0)
                    return new List<List<ScaledPoint>>();
                
                // A single island is returned as a shallow copy without a union, so any
                // self-overlap inside it is not resolved.
                if (islands.Count == 1)
                    return new List<List<ScaledPoint>>(islands[0]);
                
                // Combine all islands
                var allIslands = new List<List<ScaledPoint>>();
                foreach (var island in islands)
                {
                    // Null islands are skipped. If every island is null, the check below returns
                    // an empty result instead of calling the union.
                    if (island != null)
                        allIslands.AddRange(island);
                }
                
                if (allIslands.Count == 0)
                    return new List<List<ScaledPoint>>();
                
                // Perform union using BoolOps
                return ClipperUnion(allIslands);
            }
            
            /// <summary>
            /// Unions two islands.
            /// </summary>
            public static List<List<ScaledPoint>> UnionIslands2(List<List<ScaledPoint>> island1, List<List<ScaledPoint>> island2)
            {
                if (island1 == null || island1.Count == 0)
                    return island2 != null ? island2 : new List<List<ScaledPoint>>();
                    
                if (island2 == null || island2.Count == 0)
                    return island1;
                
                // Combine both islands
                var allIslands = new List<List<ScaledPoint>>();
                allIslands.AddRange(island1);
                allIslands.AddRange(island2);
                
                // Perform union using BoolOps
                return ClipperUnion(allIslands);
            }
            
            /// <summary>
            /// Converts square microns to square millimeters (helper method).
            /// </summary>
            public static double MicronsSquareToMMSquare(long squareMicrons)
            {
                // One square millimetre is 1000 by 1000 square microns. For example, 2,500,000
                // square microns gives 2.5 mm².
                return squareMicrons / 1000000.0;
            }
            
            /// <summary>
            /// Unions multiple ExPolygons.
            /// </summary>
            public static Aura2.Aura.Engine.Util.GeometryBasics.ExPolygons UnionExPolygons(List<Aura2.Aura.Engine.Util.GeometryBasics.ExPolygons> expolygonsList)
            {
                if (expolygonsList == null || expolygonsList.Count == 0)
                    return new Aura2.Aura.Engine.Util.GeometryBasics.ExPolygons();
                
                // With one entry, the collection is copied but not unioned, so overlapping
                // ExPolygons inside it stay separate.
                if (expolygonsList.Count == 1)
                    return new Aura2.Aura.Engine.Util.GeometryBasics.ExPolygons(expolygonsList[0]);
                
                // Combine all ExPolygons
                var allExpolygons = new Aura2.Aura.Engine.Util.GeometryBasics.ExPolygons();
                foreach (var expolys in expolygonsList)
                {
                    if (expolys != null)
                        allExpolygons.AddRange(expolys);
                }
                
                // Perform union using BoolOpUtils
                return UnionEx(allExpolygons, Aura2.Geometry.GeometryFillRule.NonZero);
            }
            
            /// <summary>
            /// Unions two ExPolygons.
            /// </summary>
            public static Aura2.Aura.Engine.Util.GeometryBasics.ExPolygons UnionExPolygons(Aura2.Aura.Engine.Util.GeometryBasics.ExPolygons expolygons1, Aura2.Aura.Engine.Util.GeometryBasics.ExPolygons expolygons2)
            {
                if (expolygons1 == null || expolygons1.Count == 0)
                    return expolygons2 != null ? expolygons2 : new Aura2.Aura.Engine.Util.GeometryBasics.ExPolygons();
                    
                if (expolygons2 == null || expolygons2.Count == 0)
                    return expolygons1;
                
                // Combine both ExPolygons
                var allExpolygons = new Aura2.Aura.Engine.Util.GeometryBasics.ExPolygons();
                allExpolygons.AddRange(expolygons1);
                allExpolygons.AddRange(expolygons2);
                
                // Perform union using BoolOpUtils
                return UnionEx(allExpolygons, Aura2.Geometry.GeometryFillRule.NonZero);
            }
            
            /// <summary>
            /// Calculates the centroid of an island shape.
            /// </summary>
            public static Point2D CalculateIslandCentroid(List<List<ScaledPoint>> island)
            {
                return CalculateCentroid(island);
            }
            
            /// <summary>
            /// Calculates the centroid of ExPolygons.
            /// </summary>
            public static Point2D CalculateExPolygonsCentroid(Aura2.Aura.Engine.Util.GeometryBasics.ExPolygons expolygons)
            {
                return CalculateCentroid(expolygons);
            }
            
            /// <summary>
            /// Checks if a circle is completely inside an island shape.
            /// </summary>
            public static bool IsCircleCompletelyInsideIsland(Point2D center, double radiusMM, List<List<ScaledPoint>> island)
            {
                if (island == null || island.Count == 0)
                    return false;
                
                // Convert radius to scaled microns
                long radiusScaled = Point2D.MMToUM(radiusMM);
                
                // Check if center is within any contour of the island
                bool centerInsideOuter = false;
                foreach (var contour in island)
                {
                    if (IsPointInPolygon(center, contour))
                    {
                        centerInsideOuter = true;
                        break;
                    }
                }
                
                // The center must lie inside at least one contour. Because every contour is
                // tested, including holes, a center inside a hole still passes this step.
                if (!centerInsideOuter)
                    return false;
                
                // For each contour, check if circle edge is entirely inside
                foreach (var contour in island)
                {
                    // Check distance from center to each edge segment
                    for (int i = 0; i < contour.Count; i++)
                    {
                        Point2D p1 = new Point2D(contour[i]);
                        // The modulo closes the ring by joining the last point back to the first,
                        // so the closing edge is measured too.
                        Point2D p2 = new Point2D(contour[(i + 1) % contour.Count]);
                        
                        // Check distance from center to edge segment
                        long distance = (long)PointToSegmentDistance(center, p1, p2);
                        
                        // If any edge is closer to center than the circle radius, circle is not completely inside
                        if (distance < radiusScaled)
                        {
                            // The circle crosses the boundary, not completely inside
                            return false;
                        }
                    }
                }
                
                // If we've passed all checks, the circle is completely inside
                return true;
            }
            
            /// <summary>
            /// Checks if a circle is completely inside an ExPolygon shape.
            /// </summary>
            public static bool IsCircleCompletelyInsideExPolygon(Point2D center, double radiusMM, ExPolygon expoly)
            {
                // An empty or null shape can hold no circle, so the answer is false and not an
                // exception.
                if (expoly == null || expoly.IsEmpty())
                    return false;
                
                // Convert radius to scaled microns
                long radiusScaled = Point2D.MMToUM(radiusMM);
                
                // Check if center is within the ExPolygon's outer boundary
                if (!IsPointInPolygon(center, expoly.Contour))
                    return false;
                
                // Check edges of outline
                for (int i = 0; i < expoly.Contour.Count; i++)
                {
                    Point2D p1 = new Point2D(expoly.Contour[i]);
                    Point2D p2 = new Point2D(expoly.Contour[(i + 1) % expoly.Contour.Count]);
                    
                    long distance = (long)PointToSegmentDistance(center, p1, p2);
                    
                    // Any outline edge closer than the radius means part of the circle pokes
                    // outside the shape.
                    if (distance < radiusScaled)
                    {
                        return false; // Circle crosses boundary
                    }
                }
                
                // Check edges of holes
                if (expoly.Holes != null)
                {
                    foreach (var hole in expoly.Holes)
                    {
                        // If center is in a hole, circle intersects the hole
                        if (IsPointInPolygon(center, hole))
                            return false;
                        
                        // Check hole edges
                        for (int i = 0; i < hole.Count; i++)
                        {
                            Point2D p1 = new Point2D(hole[i]);
                            Point2D p2 = new Point2D(hole[(i + 1) % hole.Count]);
                            
                            long distance = (long)PointToSegmentDistance(center, p1, p2);
                            
                            if (distance < radiusScaled)
                            {
                                return false; // Circle crosses hole boundary
                            }
                        }
                    }
                }
                
                return true;
            }
        }
    }
}

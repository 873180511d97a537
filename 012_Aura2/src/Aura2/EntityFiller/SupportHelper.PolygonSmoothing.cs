using System;
using System.Linq;
using System.Collections.Generic;
using Aura2.Geometry;
using Aura2.Aura.Engine.Util.GeometryBasics;
namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        public static partial class GeometryUtils
        {
            /// <summary>
            /// Check if circle is completely inside one of the ExPolygons
            /// </summary>
            public static bool IsCircleCompletelyInsideExPolygons(SupportHelper.Point2D center, double radiusMM, ExPolygons expolygons)
            {
               // A null or empty collection means nothing can contain the circle, so the answer is
               // false.
               if (expolygons == null || expolygons.Count == 0)
                   return false;
               // The whole circle must lie inside a single ExPolygon. A circle that spans two
               // touching ExPolygons without fitting in either one returns false.
               foreach (var expolygon in expolygons)
                {
                    if (IsCircleCompletelyInsidePolygon(center, radiusMM, expolygon))
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Calculate distance from point to line segment
            /// </summary>
            public static double PointToSegmentDistance(SupportHelper.Point2D point, SupportHelper.Point2D segStart, SupportHelper.Point2D segEnd)
            {
                SupportHelper.Point2D closestPoint;
                
                // Vectors from segStart to point and from segStart to segEnd
                long dx = point.X - segStart.X;
                long dy = point.Y - segStart.Y;
                long segDx = segEnd.X - segStart.X;
                long segDy = segEnd.Y - segStart.Y;
                
                // Calculate projection parameter t
                long dotProduct = dx * segDx + dy * segDy;
                long segLenSquared = segDx * segDx + segDy * segDy;
                
                // A segment whose ends coincide has no direction. The distance then falls back to
                // the distance to that single point.
                if (segLenSquared == 0) // Degenerate segment (point)
                {
                    closestPoint = segStart;
                }
                else
                {
                    // t is the projection of point onto the segment as a fraction of its length.
                    // Values outside [0,1] mean the nearest point is an end point. For example,
                    // with the segment from (0,0) to (10,0) and the point (15,3), t is 1.5, so the
                    // nearest point is segEnd.
                    double t = (double)dotProduct / segLenSquared;
                    
                    if (t < 0)
                        closestPoint = segStart;
                    else if (t > 1)
                        closestPoint = segEnd;
                    else
                    {
                        // The projected coordinates are truncated toward zero, so the distance can
                        // be off by up to about one unit per axis.
                        closestPoint = new SupportHelper.Point2D(
                            segStart.X + (long)(t * segDx),
                            segStart.Y + (long)(t * segDy)
                        );
                    }
                }
                
                return Distance(point, closestPoint);
            }
             public static List<ScaledPoint> SmoothPolygonByDistance(List<ScaledPoint> polygon, long distanceThresholdMicrons)
    {
        // A null input returns an empty list, while a list with fewer than three points is
        // returned as the same instance rather than a copy.
        if (polygon == null || polygon.Count < 3)
            return polygon ?? new List<ScaledPoint>();
            
        // A zero or negative threshold gives a copy of the input, so callers can still change the
        // result without touching the input.
        if (distanceThresholdMicrons <= 0)
            return new List<ScaledPoint>(polygon);
            
        List<ScaledPoint> smoothed = new List<ScaledPoint>();
        // The threshold is squared once so that every later comparison can stay on squared lengths
        // without square roots. For example, 50 microns becomes 2500.
        long distanceThresholdSquared = distanceThresholdMicrons * distanceThresholdMicrons;
        
        for (int i = 0; i < polygon.Count; i++)
        {
            ScaledPoint current = polygon[i];
            // Neighbours wrap around, so the first point's previous is the last point and the last
            // point's next is the first. The outline is treated as closed.
            ScaledPoint previous = polygon[(i - 1 + polygon.Count) % polygon.Count];
            ScaledPoint next = polygon[(i + 1) % polygon.Count];
            
            // Calculate distance from previous to current
            long dx1 = current.X - previous.X;
            long dy1 = current.Y - previous.Y;
            long distSquared = dx1 * dx1 + dy1 * dy1;
            
            // Calculate distance from current to next
            long dx2 = next.X - current.X;
            long dy2 = next.Y - current.Y;
            long distSquared2 = dx2 * dx2 + dy2 * dy2;
            
            // Keep point if it's far from neighbors (not a spike)
            if (distSquared >= distanceThresholdSquared || distSquared2 >= distanceThresholdSquared)
            {
                // Additional check: keep if not colinear with neighbors
                long lengthSquared = (next.X - previous.X) * (next.X - previous.X) + 
                                   (next.Y - previous.Y) * (next.Y - previous.Y);
                
                // The chord previous–next has zero length when those two points coincide, which
                // would make the division below undefined.
                if (lengthSquared > 0)
                {
                    // Calculate perpendicular distance from current to line(previous, next)
                    double t = ((current.X - previous.X) * (next.X - previous.X) + 
                              (current.Y - previous.Y) * (next.Y - previous.Y)) / (double)lengthSquared;
                    
                    // Clamping to [0,1] measures distance to the segment previous–next, not the
                    // infinite line, so a point that juts out past either neighbour is measured to
                    // that end point and is not judged colinear.
                    t = Math.Max(0, Math.Min(1, t)); // Clamp to line segment
                    
                    double projX = previous.X + t * (next.X - previous.X);
                    double projY = previous.Y + t * (next.Y - previous.Y);
                    
                    double perpDistSquared = (current.X - projX) * (current.X - projX) + 
                                           (current.Y - projY) * (current.Y - projY);
                    
                    // Keep point if it's far from the connecting line segment
                    if (perpDistSquared >= distanceThresholdSquared)
                    {
                        smoothed.Add(current);
                    }
                }
                else
                {
                    // Previous and next points coincide - keep the point
                    smoothed.Add(current);
                }
            }
        }
        
        // Ensure we have at least a valid polygon
        return smoothed.Count >= 3 ? smoothed : polygon;
    }
    
    /// <summary>
    /// Remove bayonets (spikes) from polygons using distance threshold
    /// </summary>
    public static List<List<ScaledPoint>> SmoothPolygons(List<List<ScaledPoint>> polygons, long distanceThresholdMicrons)
    {
        // A null input returns a new empty list, while an empty input returns the same list. Null
        // entries and entries with fewer than three points are left out of the result.
        if (polygons == null || polygons.Count == 0)
            return polygons ?? new List<List<ScaledPoint>>();
            
        List<List<ScaledPoint>> smoothedPolygons = new List<List<ScaledPoint>>();
        
        foreach (var polygon in polygons)
        {
            if (polygon != null && polygon.Count >= 3)
            {
                List<ScaledPoint> smoothed = SmoothPolygonByDistance(polygon, distanceThresholdMicrons);
                // SmoothPolygonByDistance falls back to the input when too few points remain, so
                // for inputs of three or more points this check always passes.
                if (smoothed.Count >= 3)
                {
                    smoothedPolygons.Add(smoothed);
                }
            }
        }
        
        return smoothedPolygons;
    }
    
    /// <summary>
    /// Remove bayonets (spikes) from polygons using distance threshold (convenience method in millimeters)
    /// </summary>
    public static List<List<ScaledPoint>> SmoothPolygonsMM(List<List<ScaledPoint>> polygons, double distanceThresholdMM)
    {
        return SmoothPolygons(polygons, Coordinates.ToMicrons(distanceThresholdMM));
    }
    
    /// <summary>
    /// Remove bayonets (spikes) from island polygons using distance threshold
    /// </summary>
    public static List<List<ScaledPoint>> SmoothIsland(List<List<ScaledPoint>> island, long distanceThresholdMicrons)
    {
        return SmoothPolygons(island, distanceThresholdMicrons);
    }
    
    /// <summary>
    /// Remove bayonets (spikes) from island polygons using distance threshold (convenience method in millimeters)
    /// </summary>
    public static List<List<ScaledPoint>> SmoothIslandMM(List<List<ScaledPoint>> island, double distanceThresholdMM)
    {
        return SmoothPolygons(island, Coordinates.ToMicrons(distanceThresholdMM));
    }

    /// <summary>
    /// Remove bayonets (spikes) from ExPolygons using distance threshold
    /// </summary>
    public static ExPolygons SmoothExPolygons(ExPolygons expolygons, long distanceThresholdMicrons)
    {
        if (expolygons == null || expolygons.Count == 0)
            return new ExPolygons();
            
        ExPolygons smoothedExPolygons = new ExPolygons();
        
        foreach (var expolygon in expolygons)
        {
            // An ExPolygon is dropped when its smoothed outer boundary drops below three points.
            // Holes are only kept when they still have at least three points after smoothing.
            if (expolygon != null && expolygon.Contour != null)
            {
                // Create new ExPolygon with smoothed boundaries
                ExPolygon smoothedExPoly = new ExPolygon();
                
                // Smooth outer boundary
                smoothedExPoly.Contour = SmoothPolygonByDistance(expolygon.Contour, distanceThresholdMicrons);
                
                // Only add if outer boundary is still valid
                if (smoothedExPoly.Contour.Count >= 3)
                {
                    // Smooth holes if they exist
                    if (expolygon.Holes != null)
                    {
                        foreach (var hole in expolygon.Holes)
                        {
                            if (hole != null && hole.Count >= 3)
                            {
                                List<ScaledPoint> smoothedHole = SmoothPolygonByDistance(hole, distanceThresholdMicrons);
                                if (smoothedHole.Count >= 3)
                                {
                                    smoothedExPoly.Holes.Add(smoothedHole);
                                }
                            }
                        }
                    }
                    
                    smoothedExPolygons.Add(smoothedExPoly);
                }
            }
        }
        
        return smoothedExPolygons;
    }
    
    /// <summary>
    /// Remove bayonets (spikes) from ExPolygons using distance threshold (convenience method in millimeters)
    /// </summary>
    public static ExPolygons SmoothExPolygonsMM(ExPolygons expolygons, double distanceThresholdMM)
    {
        return SmoothExPolygons(expolygons, Coordinates.ToMicrons(distanceThresholdMM));
    }
    /// <summary>
    /// Smooth polygon edges by corner cutting
    /// </summary>
    public static List<ScaledPoint> SmoothPolygon(List<ScaledPoint> polygon, int iterations = 1, double smoothingFactor = 0.25)
    {
        // A null input returns an empty list. Fewer than three points or a non-positive iteration
        // count returns the same instance unchanged.
        if (polygon == null || polygon.Count < 3 || iterations <= 0)
            return polygon ?? new List<ScaledPoint>();
            
        List<ScaledPoint> smoothed = new List<ScaledPoint>(polygon);
        
        for (int iter = 0; iter < iterations; iter++)
        {
            List<ScaledPoint> newSmoothed = new List<ScaledPoint>();
            
            // Each pass replaces every edge with two points, at smoothingFactor and
            // 1−smoothingFactor along it, and drops the original vertices. The point count doubles
            // per pass, so four points become eight after one pass and 32 after three. With the
            // default 0.25, each new point lies a quarter of the way in from each end of the edge.
            for (int i = 0; i < smoothed.Count; i++)
            {
                ScaledPoint current = smoothed[i];
                ScaledPoint next = smoothed[(i + 1) % smoothed.Count];
                
                // Add smoothed points between current and next
                ScaledPoint smoothPoint1 = new ScaledPoint(
                    (long)(current.X + smoothingFactor * (next.X - current.X)),
                    (long)(current.Y + smoothingFactor * (next.Y - current.Y)),
                    0
                );
                
                // The new points are built with Z set to 0, so any Z carried by the input points
                // is not kept.
                ScaledPoint smoothPoint2 = new ScaledPoint(
                    (long)(current.X + (1 - smoothingFactor) * (next.X - current.X)),
                    (long)(current.Y + (1 - smoothingFactor) * (next.Y - current.Y)),
                    0
                );
                
                newSmoothed.Add(smoothPoint1);
                newSmoothed.Add(smoothPoint2);
            }
            
            smoothed = newSmoothed;
        }
        
        return smoothed;
    }
    
    /// <summary>
    /// Smooth multiple polygons
    /// </summary>
    public static List<List<ScaledPoint>> SmoothPolygons(List<List<ScaledPoint>> polygons, int iterations = 1, double smoothingFactor = 0.25)
    {
        if (polygons == null || polygons.Count == 0)
            return polygons ?? new List<List<ScaledPoint>>();
            
        List<List<ScaledPoint>> smoothedPolygons = new List<List<ScaledPoint>>();
        
        foreach (var polygon in polygons)
        {
            if (polygon != null && polygon.Count >= 3)
            {
                smoothedPolygons.Add(SmoothPolygon(polygon, iterations, smoothingFactor));
            }
        }
        
        return smoothedPolygons;
    }
    
    /// <summary>
    /// Smooth island polygons
    /// </summary>
    public static List<List<ScaledPoint>> SmoothIsland(List<List<ScaledPoint>> island, int iterations = 1, double smoothingFactor = 0.25)
    {
        return SmoothPolygons(island, iterations, smoothingFactor);
    }
    
    /// <summary>
    /// Smooth ExPolygons
    /// </summary>
    public static ExPolygons SmoothExPolygons(ExPolygons expolygons, int iterations = 1, double smoothingFactor = 0.25)
    {
        if (expolygons == null || expolygons.Count == 0)
            return new ExPolygons();
            
        ExPolygons smoothedExPolygons = new ExPolygons();
        
        foreach (var expolygon in expolygons)
        {
            if (expolygon != null && expolygon.Contour != null)
            {
                // Create new ExPolygon with smoothed boundaries
                ExPolygon smoothedExPoly = new ExPolygon();
                
                // Smooth outer boundary
                smoothedExPoly.Contour = SmoothPolygon(expolygon.Contour, iterations, smoothingFactor);
                
                // Smooth holes if they exist
                if (expolygon.Holes != null)
                {
                    foreach (var hole in expolygon.Holes)
                    {
                        if (hole != null && hole.Count >= 3)
                        {
                            smoothedExPoly.Holes.Add(SmoothPolygon(hole, iterations, smoothingFactor));
                        }
                    }
                }
                
                smoothedExPolygons.Add(smoothedExPoly);
            }
        }
        
        return smoothedExPolygons;
    }
    static public bool IsPointInExPolygons(SupportHelper.Point2D point, ExPolygons expolygons)
        {
            if (expolygons == null || expolygons.Count == 0)
                return false;
                
            try
            {
                // The first ExPolygon whose outer boundary contains the point, outside all of its
                // holes, decides the result. ExPolygons that hold the point only inside a hole do
                // not stop the search.
                foreach (var expolygon in expolygons)
                {
                    if (expolygon != null && expolygon.Contour != null)
                    {
                        // Check if point is in outer boundary
                        if (IsPointInPolygon(point, expolygon.Contour))
                        {
                            // Check if point is not in any hole
                            bool isInHole = false;
                            // Holes with fewer than three points are skipped and never exclude a
                            // point.
                            if (expolygon.Holes != null && expolygon.Holes.Count > 0)
                            {
                                foreach (var hole in expolygon.Holes)
                                {
                                    if (hole != null && hole.Count >= 3 && IsPointInPolygon(point, hole))
                                    {
                                        isInHole = true;
                                        break;
                                    }
                                }
                            }
                            
                            if (!isInHole)
                                return true; // Point is inside this expolygon
                        }
                    }
                }
                
                return false; // Point is not in any expolygon
            }
            catch (Exception ex)
            {
                // Any exception raised during the test is reported as the point being outside.
                return false;
            }
        }
     static public bool IsPointInExPolygon(SupportHelper.Point2D point, ExPolygon expoly)
        {
            if (expoly == null || expoly.Contour == null)
                return false;
                
            try
            {
                // Check if point is in outer boundary
                if (IsPointInPolygon(point, expoly.Contour))
                {
                    // Check if point is not in any hole
                    if (expoly.Holes != null && expoly.Holes.Count > 0)
                    {
                        foreach (var hole in expoly.Holes)
                        {
                            if (hole != null && hole.Count >= 3 && IsPointInPolygon(point, hole))
                            {
                                return false; // Point is in a hole
                            }
                        }
                    }
                    
                    return true; // Point is inside the expolygon
                }
                
                return false; // Point is not in outer boundary
            }
            catch (Exception ex)
            {               
                return false;
            }
        }
             /// <summary>
        /// Check if a point is on the boundary of a polygon within tolerance
        /// </summary>
        public static bool IsPointOnPolygonBoundary(SupportHelper.Point2D point, List<ScaledPoint> polygon, long toleranceMicrons = 100)
        {
            if (polygon == null || polygon.Count < 3)
                return false;
                
            try
            {
                // Starting from the last vertex makes the first segment tested the closing edge,
                // from the last point back to the first.
                Point2D prevPoint = new Point2D(polygon[polygon.Count - 1]);
                
                for (int i = 0; i < polygon.Count; i++)
                {
                    Point2D currPoint = new Point2D(polygon[i]);
                    
                    // Calculate distance from point to line segment
                    double distance = PointToSegmentDistance(point, prevPoint, currPoint);
                    
                    // The tolerance is in the same units as the coordinates, and the default is
                    // 100. A point lying exactly at the tolerance distance still counts as on the
                    // boundary.
                    if (distance <= toleranceMicrons)
                    {
                        return true;
                    }
                    
                    prevPoint = currPoint;
                }
                
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        }
    }
}

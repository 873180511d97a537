/*
 * Static geometry helpers that turn polylines into segments, snap coordinates onto a spacing grid,
 * clip straight lines against a region made of an outer contour and holes, and rotate or translate
 * point lists. Clipping runs from ClipPolylineToPolygonComplete to
 * ClipLineSegmentToPolygonComplete for each consecutive point pair. That method relies on
 * EntityTags.IsPointInsideFillRegion, FindAllIntersectionsWithPolygon and InterpolatePoint. Grid
 * snapping floors values toward negative infinity, either from zero or from a reference
 * coordinate. No state is shared; TranslatePolyline is the one method that writes into its
 * argument.
 */
using Aura2;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

using Cryptlex;

using g3;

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
            /// Returns null for a null list or one with fewer than 2 points. Otherwise n points
            /// give n - 1 consecutive segments.
            /// </summary>
            public static List<Segment>? ConvertPolylineToSegmentPath(List<ScaledPoint> polyline)
            {
                if (polyline == null || polyline.Count < 2) return null;
                List<Segment> list = new List<Segment>();
                for (int i = 0; i < polyline.Count - 1; i += 1)
                {
                    list.Add(new Segment(polyline[i], polyline[i + 1]));
                }
                // Returns a fresh copy of the built list, so callers get a list independent of the
                // loop's working one.
                return new List<Segment>(list);
            }

            /// <summary>
            /// Floors coord to a multiple of spacing; a spacing of zero or less returns coord
            /// unchanged.
            /// </summary>
            public static long AlignToGrid(long coord, long spacing)
            {
                if (spacing <= 0) return coord;
                // Integer division truncates toward zero, so negative values are shifted first to
                // floor instead: coord -7, spacing 5 gives (-7-5+1)/5 = -2, so -10; coord 7 gives
                // 5.
                if (coord >= 0)
                    return (coord / spacing) * spacing;
                else
                    return ((coord - spacing + 1) / spacing) * spacing;
            }

            /// <summary>
            /// Snaps each axis with its own spacing component; the result's Z is always 0.
            /// </summary>
            public static ScaledPoint AlignToGrid(ScaledPoint coord, ScaledPoint spacing)
            {
                return new ScaledPoint(AlignToGrid(coord.X, spacing.X), AlignToGrid(coord.Y, spacing.Y), 0);
            }

            /// <summary>
            /// Widens the contour's box by fifteen line spacings on every side (spacing 100 widens
            /// it by 1500), and returns the origin as the reference point.
            /// </summary>
            public static (
            (long X1, long Y1, long X2, long Y2) alignedLocalBB,
            ScaledPoint adjustedRefPoint)
            GetGlobalAlignmentParameters(
                List<ScaledPoint> contour,
                long lineSpacing)
            {
                var localBB = GeometryHelper.GetContourBBox(contour);
                // The first two box items are decreased and the last two increased by the same
                // margin.
                var alignedLocalBB = (
                    localBB.Item1 - lineSpacing * 15,
                    localBB.Item2 - lineSpacing * 15,
                    localBB.Item3 + lineSpacing * 15,
                    localBB.Item4 + lineSpacing * 15);

                ScaledPoint adjustedRefPoint = new ScaledPoint(0, 0, 0);

                return (alignedLocalBB, adjustedRefPoint);
            }

            /// <summary>
            /// Snaps the box's first corner down onto the line grid passing through the reference
            /// point offset by the pattern shift; the second corner is returned as given.
            /// </summary>
            public static (long, long, long, long) AlignBoundingBoxToGlobalGrid(
                (long X1, long Y1, long X2, long Y2) localBox,
                (long X1, long Y1, long X2, long Y2) globalBox,
                long lineSpacing,
                long patternShift,
                ScaledPoint refPoint,
                double angle)
            {
                // Normalises the shift into [0, lineSpacing): patternShift -30 with spacing 100
                // gives -30, then 70. A lineSpacing of zero makes the modulo throw
                // DivideByZeroException.
                long shift = patternShift % lineSpacing;
                if (shift < 0) shift += lineSpacing;

                // Only X is shifted, so the pattern offset moves the grid horizontally while Y
                // stays on the reference grid.
                ScaledPoint adjustedInternalPoint = new ScaledPoint(refPoint.X - shift, refPoint.Y, 0);

                long alignedLocalX1 = AlignToGrid(localBox.X1, lineSpacing, adjustedInternalPoint.X);
                long alignedLocalY1 = AlignToGrid(localBox.Y1, lineSpacing, adjustedInternalPoint.Y);

                // Math.Min guarantees the returned corner never lies above or right of the
                // original one.
                return (Math.Min(alignedLocalX1, localBox.X1), Math.Min(alignedLocalY1, localBox.Y1), localBox.X2, localBox.Y2);
            }

            /// <summary>
            /// Floors coord onto the grid of spacing steps that passes through refPoint. Example
            /// with spacing 100 and ref 70: coord 250 gives 180, then 100, so 170. Coord 20 gives
            /// -50, then (-149)/100 = -1, so -100, then -30.
            /// </summary>
            public static long AlignToGrid(long coord, long spacing, long refPoint)
            {
                if (spacing <= 0) return coord;
                long adjustedCoord = coord - refPoint;
                long grid = (adjustedCoord >= 0) ?
                    ((adjustedCoord / spacing) * spacing) :
                    (((adjustedCoord - spacing + 1) / spacing) * spacing);
                return refPoint + grid;
            }

            /// <summary>
            /// Clips each consecutive pair separately and concatenates the pieces, so pieces are
            /// not joined across vertices. A polyline with fewer than two points yields an empty
            /// list.
            /// </summary>
            public static List<List<ScaledPoint>> ClipPolylineToPolygonComplete(
                List<ScaledPoint> polyline,
                List<ScaledPoint> outerContour,
                Polygons holes)
            {
                List<List<ScaledPoint>> result = new List<List<ScaledPoint>>();

                for (int i = 0; i < polyline.Count - 1; i += 1)
                {
                    var p1 = polyline[i];
                    var p2 = polyline[i + 1];
                    var segments = ClipLineSegmentToPolygonComplete(p1, p2, outerContour, holes);
                    result.AddRange(segments.Where(s => s.Count == 2));
                }
                return result;
            }

            /// <summary>
            /// Returns the parts of segment p1 to p2 that lie inside the region, each as a
            /// two-point list ordered from p1 toward p2.
            /// </summary>
            public static List<List<ScaledPoint>> ClipLineSegmentToPolygonComplete(
                ScaledPoint p1,
                ScaledPoint p2,
                List<ScaledPoint> outerContour,
                Polygons holes)
            {
                var result = new List<List<ScaledPoint>>();

                try
                {
                    bool p1Inside = EntityTags.IsPointInsideFillRegion(p1, outerContour, holes);
                    bool p2Inside = EntityTags.IsPointInsideFillRegion(p2, outerContour, holes);

                    // When both endpoints are inside, the whole segment is kept without any
                    // intersection search.
                    if (p1Inside && p2Inside)
                    {
                        result.Add(new List<ScaledPoint> { p1, p2 });
                        return result;
                    }

                    // Each hit supplies a point and its parameter t along p1 to p2. With no hits
                    // the result is empty.
                    var intersections = FindAllIntersectionsWithPolygon(p1, p2, outerContour, holes);

                    if (intersections.Count == 0)
                    {
                        return result;
                    }

                    var pointsWithT = new List<(ScaledPoint point, double t)>
                {
                    (p1, 0.0)
                };
                    pointsWithT.AddRange(intersections.Select(hit => (hit.Item1, hit.Item2)));
                    pointsWithT.Add((p2, 1.0));

                    // Sorting by t orders the endpoints and hits along the segment, so
                    // neighbouring entries bound sub-intervals that do not cross the boundary.
                    pointsWithT.Sort((a, b) => a.t.CompareTo(b.t));

                    for (int i = 0; i < pointsWithT.Count - 1; i++)
                    {
                        var start = pointsWithT[i];
                        var end = pointsWithT[i + 1];
                        // Each sub-interval lies wholly inside or outside, so testing its midpoint
                        // decides it. Example: hits at t 0.25 and 0.75 give midpoints 0.125, 0.5
                        // and 0.875; with both ends outside, only the middle piece is kept.
                        double midT = (start.t + end.t) / 2.0;
                        var mid = InterpolatePoint(p1, p2, midT);

                        bool midInside = EntityTags.IsPointInsideFillRegion(mid, outerContour, holes);
                        if (!midInside)
                            continue;

                        double cc = start.point.Distance(end.point);

                        // Pieces of length 1.0 scaled unit or less, such as between two hits at
                        // almost the same spot, are dropped.
                        if (cc > 1.0)
                        {
                            result.Add(new List<ScaledPoint> { start.point, end.point });
                        }
                    }
                }
                catch (Exception)
                {
                }

                return result;
            }

            /// <summary>
            /// Linear interpolation with truncation toward zero: from (0,0) to (10,5) at t 0.5
            /// gives (5,2). Z is set to 0.
            /// </summary>
            public static ScaledPoint InterpolatePoint(ScaledPoint p1, ScaledPoint p2, double t)
            {
                return new ScaledPoint(
                    (long)(p1.X + t * (p2.X - p1.X)),
                    (long)(p1.Y + t * (p2.Y - p1.Y)), 0);
            }

            /// <summary>
            /// Copies each point's X and Y into a new list with Z reset to 0;
            /// ConvertFromClipperPath and ConvertToClipperPoint do the same.
            /// </summary>
            public static List<ScaledPoint> ConvertToClipperPath(List<ScaledPoint> path)
            {
                return path.Select(p => new ScaledPoint(p.X, p.Y, 0)).ToList();
            }

            public static List<ScaledPoint> ConvertFromClipperPath(List<ScaledPoint> path)
            {
                return path.Select(p => new ScaledPoint(p.X, p.Y, 0)).ToList();
            }

            public static ScaledPoint ConvertToClipperPoint(ScaledPoint point)
            {
                return new ScaledPoint(point.X, point.Y, 0);
            }

            /// <summary>
            /// Rotates counterclockwise about the origin, truncating toward zero: (10,0) at pi/2
            /// becomes (0,10).
            /// </summary>
            public static List<List<ScaledPoint>> RotateIsland(List<List<ScaledPoint>> island, double angle)
            {
                // Below 1e-6 radians the input instance itself is returned, not a copy, so later
                // changes to the result also change the input.
                if (Math.Abs(angle) < 1e-6)
                    return island;

                List<List<ScaledPoint>> rotatedResult = new List<List<ScaledPoint>>();
                double cos = Math.Cos(angle);
                double sin = Math.Sin(angle);

                foreach (var path in island)
                {
                    var rotatedPath = new List<ScaledPoint>(path.Count);
                    foreach (var p in path)
                    {
                        long newX = (long)(p.X * cos - p.Y * sin);
                        long newY = (long)(p.X * sin + p.Y * cos);
                        rotatedPath.Add(new ScaledPoint(newX, newY, 0));
                    }
                    rotatedResult.Add(rotatedPath);
                }
                return rotatedResult;
            }

            /// <summary>
            /// Euclidean distance computed in double.
            /// </summary>
            public static double InternalGetDistance(ScaledPoint p1, ScaledPoint p2)
            {
                double dx = p1.X - p2.X;
                double dy = p1.Y - p2.Y;
                return Math.Sqrt(dx * dx + dy * dy);
            }

            /// <summary>
            /// Builds new outer and inner lists, so adding or removing points in the result leaves
            /// the input lists unchanged.
            /// </summary>
            public static List<List<ScaledPoint>> NormalizeRegion(List<List<ScaledPoint>> island)
            {
                List<List<ScaledPoint>> regions4 = new List<List<ScaledPoint>>();
                foreach (List<ScaledPoint> item in island)
                {
                    regions4.Add(new List<ScaledPoint>(item));
                }
                return regions4;
            }

            public static BoundingBox GetPathsBBox2(List<List<ScaledPoint>> paths)
            {
                long minX = long.MaxValue;
                long minY = long.MaxValue;
                long maxX = long.MinValue;
                long maxY = long.MinValue;
                foreach (ScaledPoint point in paths.SelectMany((List<ScaledPoint> path) => path))
                {
                    if (point.X < minX)
                    {
                        minX = point.X;
                    }
                    if (point.Y < minY)
                    {
                        minY = point.Y;
                    }
                    if (point.X > maxX)
                    {
                        maxX = point.X;
                    }
                    if (point.Y > maxY)
                    {
                        maxY = point.Y;
                    }
                }
                // minX is still long.MaxValue only when there were no points, and then a zero-size
                // box at the origin is returned.
                if (minX == long.MaxValue)
                {
                    return new BoundingBox(new ScaledPoint(0, 0, 0), new ScaledPoint(0, 0, 0));
                }
                return new BoundingBox(new ScaledPoint(minX, minY, 0), new ScaledPoint(maxX, maxY, 0));
            }

            /// <summary>
            /// Rotates counterclockwise about the origin with rounding to nearest, unlike
            /// RotateIsland's truncation, and always builds new lists.
            /// </summary>
            public static List<List<ScaledPoint>> RotatePaths(List<List<ScaledPoint>> paths, double radians)
            {
                double sin = Math.Sin(radians);
                double cos = Math.Cos(radians);
                List<List<ScaledPoint>> rotatedPaths = new List<List<ScaledPoint>>(paths.Count);
                foreach (List<ScaledPoint> path in paths)
                {
                    List<ScaledPoint> rotatedPath = new List<ScaledPoint>(path.Count);
                    foreach (ScaledPoint p in path)
                    {
                        // x holds the rotated Y and y the rotated X, which is why the point is
                        // built as (y, x): (10,0) at pi/2 gives x 10 and y 0, so (0,10).
                        long x = (long)Math.Round((double)p.X * sin + (double)p.Y * cos);
                        long y = (long)Math.Round((double)p.X * cos - (double)p.Y * sin);
                        rotatedPath.Add(new ScaledPoint(y, x, 0));
                    }
                    rotatedPaths.Add(rotatedPath);
                }
                return rotatedPaths;
            }

            /// <summary>
            /// Same rotation and rounding as RotatePaths, applied to a single polyline.
            /// </summary>
            public static List<ScaledPoint> RotatePolyline(List<ScaledPoint> pl, double radians)
            {
                double sin = Math.Sin(radians);
                double cos = Math.Cos(radians);
                List<ScaledPoint> rotatedPolyline = new List<ScaledPoint>(pl.Count);
                foreach (ScaledPoint p in pl)
                {
                    long x = (long)Math.Round((double)p.X * sin + (double)p.Y * cos);
                    long y = (long)Math.Round((double)p.X * cos - (double)p.Y * sin);
                    rotatedPolyline.Add(new ScaledPoint(y, x, 0));
                }
                return rotatedPolyline;
            }

            /// <summary>
            /// Shifts the points in place, replacing each entry of the caller's list, and resets Z
            /// to 0.
            /// </summary>
            public static void TranslatePolyline(List<ScaledPoint> pl, long dx, long dy)
            {
                for (int i = 0; i < pl.Count; i += 1)
                {
                    pl[i] = new ScaledPoint(pl[i].X + dx, pl[i].Y + dy, 0);
                }
            }
        }
    }
}

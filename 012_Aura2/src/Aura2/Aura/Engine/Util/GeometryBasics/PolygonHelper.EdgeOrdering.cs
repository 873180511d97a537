/*
 * Filters Voronoi edges by their distance to the sites on either side, and trims the open ends of
 * width-annotated polylines so they stop on a polygon outline. IsEdgeInsideBounds accepts or
 * rejects an edge, and on acceptance writes its end radii into both the edge and its twin.
 * ClipPolylineEnds uses IsNearAnyPolygon to find free ends and AdvancePoint to push each one
 * outward. It then takes the first crossing with the first outline through FindFirstIntersection
 * and TryIntersectSegments. CreatePolylinesWithWidth builds the polylines and can drop short ones
 * through RemoveNarrowPolylines.
 */
using System;
using System.Collections.Generic;
using Aura2.Geometry;
using Aura2.Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public static partial class PolygonHelper
    {
        /// <summary>
        /// radius0 is measured from the twin's site to Vertex0, and radius1 from the own cell's
        /// site to Vertex1. The edge is rejected when an end lies within the scaled eps distance of
        /// a site, when a radius is not finite or exceeds maxRadius, or when both radii are below
        /// minRadius. Radii are written only when the method returns true.
        /// </summary>
        private static bool IsEdgeInsideBounds(Edge edge, double minRadius, double maxRadius, double eps)
        {
            var p0 = edge.Vertex0.ScaledPointValue();
            var p1 = edge.Vertex1.ScaledPointValue();
            var cell = edge.Cell;
            var twinCell = edge.Twin.Cell;
            var radius0 = twinCell.DistanceTo(p0);
            var radius1 = cell.DistanceTo(p1);
            var minSiteDistance = ConstantProvider.NumericConstants(76) * eps;

            // When both sides come from segments, the near-site and length checks apply only if
            // the folded angle difference passes the threshold test. Otherwise an end near a site
            // is tolerated on this path.
            if (cell.ContainsSegment && twinCell.ContainsSegment)
            {
                var segment = cell.Segment;
                var angle = Math.Abs(twinCell.Segment.Angle - segment.Angle);
                if (angle > ConstantProvider.NumericConstants(38))
                {
                    angle = ConstantProvider.NumericConstants(5) - angle;
                }

                if (ConstantProvider.NumericConstants(38) - angle > ConstantProvider.NumericConstants(92)
                    && (radius0 < minSiteDistance || radius1 < minSiteDistance || p0.DistanceTo(p1) >= minRadius))
                {
                    return false;
                }
            }
            else if (radius0 < minSiteDistance || radius1 < minSiteDistance)
            {
                return false;
            }

            // Example: with minRadius 10, radii 4 and 12 pass because only one is below; radii 4
            // and 6 fail.
            if (!double.IsFinite(radius0) || !double.IsFinite(radius1)
                || (radius0 < minRadius && radius1 < minRadius)
                || radius0 > maxRadius || radius1 > maxRadius)
            {
                return false;
            }

            // The twin runs the opposite way, so its start radius is this edge's end radius and
            // vice versa.
            edge.Radius0 = radius0;
            edge.Radius1 = radius1;
            var twin = edge.Twin;
            twin.Radius0 = radius1;
            twin.Radius1 = radius0;
            return true;
        }

        /// <summary>
        /// Only ends flagged IsStart or IsEnd that are not near any outline are moved, and they are
        /// moved to where the extended end segment crosses outlines[0]. Ends with no crossing keep
        /// their position.
        /// </summary>
        private static void ClipPolylineEnds(PolylineWithWidth edge, List<List<ScaledPoint>> outlines, double minWidth, double eps)
        {
            var nearDistance = ConstantProvider.NumericConstants(76) * eps;
            if (edge?.PointsWidth.Count == 0 || outlines.TrueAny() == false)
            {
                return;
            }

            var outline = outlines[0];
            var start = edge.StartPoint;
            var end = edge.EndPoint;

            if (start.HasValue == false || end.HasValue == false)
            {
                return;
            }

            var p0 = start.Value;
            var p1 = end.Value;
            var edgePoints = edge.PointsWidth;

            if (edge.IsStart && IsNearAnyPolygon(start.Value, outlines, nearDistance) == false)
            {
                var p0Segment = edgePoints[0].Item1;
                double newP0X = start.Value.X;
                double newP0Y = start.Value.Y;
                double farP0X = p0Segment.P1.X;
                double farP0Y = p0Segment.P1.Y;
                // With a single segment, the far point becomes its midpoint, so the start and end
                // tests each use half of it.
                if (edgePoints.Count == 1)
                {
                    farP0X = (newP0X + farP0X) / 2d;
                    farP0Y = (newP0Y + farP0Y) / 2d;
                }

                // A negative distance pushes the start away from the far point. Example: start
                // (0,0), far (10,0), minWidth 3 gives (-3,0), so the segment (-3,0)-(10,0) is
                // tested against the outline.
                AdvancePoint(ref newP0X, ref newP0Y, farP0X, farP0Y, -minWidth);
                if (FindFirstIntersection(new Segment(new ScaledPoint(newP0X, newP0Y, 0d), new ScaledPoint(farP0X, farP0Y, 0d)), outline, out var p0IP, eps))
                {
                    p0 = p0IP;
                }
            }

            if (edge.IsEnd && IsNearAnyPolygon(end.Value, outlines, nearDistance) == false)
            {
                var p1Segment = edgePoints[edgePoints.Count - 1].Item1;
                double farP1X = p1Segment.P0.X;
                double farP1Y = p1Segment.P0.Y;
                double newP1X = end.Value.X;
                double newP1Y = end.Value.Y;
                if (edgePoints.Count == 1)
                {
                    farP1X = (farP1X + newP1X) / 2d;
                    farP1Y = (farP1Y + newP1Y) / 2d;
                }

                AdvancePoint(ref newP1X, ref newP1Y, farP1X, farP1Y, -minWidth);
                // Edges are scanned in outline order, so the segment's direction does not change
                // which outline edge is found first.
                if (FindFirstIntersection(new Segment(new ScaledPoint(farP1X, farP1Y, 0d), new ScaledPoint(newP1X, newP1Y, 0d)), outline, out var p1IP, eps))
                {
                    p1 = p1IP;
                }
            }

            // Both endpoints are written back even when neither was clipped.
            edge.StartPoint = p0;
            edge.EndPoint = p1;
        }

        /// <summary>
        /// Moves a point along the direction towards another point by the given distance.
        /// </summary>
        private static void AdvancePoint(ref double p1X, ref double p1Y, double p2X, double p2Y, double distance)
        {
            var deltaX = p2X - p1X;
            var deltaY = p2Y - p1Y;

            // Calculate the Euclidean distance between the two points
            var len = Math.Sqrt(deltaX * deltaX + deltaY * deltaY);

            // Coincident points give no direction, so the point stays put rather than dividing by
            // zero.
            if (len <= 0d)
            {
                return;
            }

            // Scale the direction vector to the specified distance
            p1X = p1X + deltaX / len * distance;
            // Example: moving (0,0) towards (3,4) by -5 gives (-3,-4).
            p1Y = p1Y + deltaY / len * distance;
        }

        /// <summary>
        /// Returns the crossing with the first outline edge hit in scan order, checking the closing
        /// edge from the last point to the first before the others. The result is not the crossing
        /// nearest along the segment. Outlines with fewer points than the constant count yield
        /// false.
        /// </summary>
        private static bool FindFirstIntersection(Segment segment, List<ScaledPoint> outline, out ScaledPoint intersection, double eps = 1)
        {
            intersection = default(ScaledPoint);
            if (outline.TrueAny() == false || outline.Count < ConstantProvider.GetConstant(5))
            {
                return false;
            }

            if (TryIntersectSegments(new Segment(outline[0], outline[outline.Count - 1]), segment, out var closingIntersection, eps))
            {
                intersection = closingIntersection;
                return true;
            }

            for (var i = 1; i < outline.Count; i++)
            {
                if (TryIntersectSegments(new Segment(outline[i - 1], outline[i]), segment, out var edgeIntersection, eps))
                {
                    intersection = edgeIntersection;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// segV is the position along oldSegment and segU the position along newSegment, both taken
        /// from cross products over the shared divisor. Near-parallel pairs are rejected by the
        /// divisor threshold.
        /// </summary>
        private static bool TryIntersectSegments(Segment oldSegment, Segment newSegment, out ScaledPoint intersection, double eps = 1)
        {
            intersection = default(ScaledPoint);

            var x1 = (double)oldSegment.P1.X - (double)oldSegment.P0.X;
            var y1 = (double)oldSegment.P1.Y - (double)oldSegment.P0.Y;
            var x2 = (double)newSegment.P1.X - (double)newSegment.P0.X;
            var y2 = (double)newSegment.P1.Y - (double)newSegment.P0.Y;

            var divisor = x1 * y2 - y1 * x2;
            if (Math.Abs(divisor) < ConstantProvider.NumericConstants(10))
            {
                return false;
            }

            var dx = (double)oldSegment.P0.X - (double)newSegment.P0.X;
            var dy = (double)oldSegment.P0.Y - (double)newSegment.P0.Y;

            var segV = (x2 * dy - y2 * dx) / divisor;
            var segU = (x1 * dy - y1 * dx) / divisor;

            // Both parameters must lie in [0,1], endpoints included, so the crossing is on both
            // segments. Example: old (0,0)-(2,0) and new (1,-1)-(1,1) give divisor 4, segV 0.5 and
            // segU 0.5, so the intersection is (1,0).
            if (segV < 0d || segV > 1d || segU < 0d || segU > 1d)
            {
                return false;
            }

            intersection = new ScaledPoint(oldSegment.P0.X + segV * x1, oldSegment.P0.Y + segV * y1, 0d);
            return true;
        }

        /// <summary>
        /// Returns true at the first polygon with a close edge; an empty list gives false.
        /// </summary>
        private static bool IsNearAnyPolygon(ScaledPoint point, List<List<ScaledPoint>> polygons, double distance)
        {
            foreach (var polygon in polygons)
            {
                if (IsNearPolygonEdge(point, polygon, distance))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsNearPolygonEdge(ScaledPoint point, List<ScaledPoint> polygon, double distance)
        {
            // The modulo index wraps the last point to the first, so the closing edge is tested
            // too. An empty polygon returns false.
            for (var i = 0; i < polygon.Count; i++)
            {
                if (ClosestPointOnSegment(point, polygon[i], polygon[(i + 1) % polygon.Count]).Item2 <= distance)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Non-positive input maps to 0. Positive input is divided by the constant, rounded away
        /// from zero and raised to at least 1, so a small positive value never becomes 0.
        /// </summary>
        private static long ToClampedRoundedLong(long lowerRadius)
        {
            if (lowerRadius <= 0)
            {
                return 0;
            }

            return Math.Max(1, (long)Math.Round(lowerRadius / ConstantProvider.NumericConstants(3), MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// Removes the polylines whose moved length is smaller than <paramref name="floorEffective"/>
        /// </summary>
        /// <param name="edges"></param>
        /// <param name="floorEffective"></param>
        private static void RemoveNarrowPolylines(this List<PolylineWithWidth> edges, long floorEffective)
        {
            // Walking backwards keeps the indices of unvisited items valid after RemoveAt.
            for (var i = edges.Count - 1; i >= 0; i--)
            {
                if (edges[i].MovedLength < floorEffective)
                {
                    edges.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// A negative minMovedLength, the default, skips the filter. Otherwise polylines with a
        /// MovedLength below minMovedLength are removed in place.
        /// </summary>
        private static List<PolylineWithWidth> CreatePolylinesWithWidth(List<List<ScaledPoint>> outlines, long minWidth, long jumpingResolution, long floorEffective, long minMovedLength = -1)
        {
            var edges = ComputeMedialAxisPolylines(outlines, jumpingResolution, minWidth, floorEffective);
            if (minMovedLength >= 0)
            {
                edges.RemoveNarrowPolylines(minMovedLength);
            }

            return edges;
        }

        /// <summary>
        /// The &amp;&amp; chain short-circuits, so each member is read only after the object
        /// holding it is known to be non-null. A null Twin fails through the null-conditional.
        /// </summary>
        private static bool IsEdgeFullyLinked(Edge edge)
        {
            return edge != null
                && edge.IsFinite
                && edge.IsPrimary
                && edge.Vertex0 != null
                && edge.Vertex1 != null
                && edge.Cell != null
                && edge.Twin?.Cell != null;
        }
    }
}

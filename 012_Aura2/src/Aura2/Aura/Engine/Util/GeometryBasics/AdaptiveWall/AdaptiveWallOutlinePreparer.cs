/*
 * Cleans a set of closed wall outlines and returns them grouped into components, with a status
 * that says whether the result can be used. PrepareComponents runs a fixed pipeline on lists of
 * outlines. It rejects bad input, passes the geometry through ivo.cjhv and Holder0302.bzpk, drops
 * short edges, and pushes vertices away from nearby edges. It then unions with even-odd, strips
 * spikes, separates and unions again, filters, and finishes with a non-zero union. Holder0252.bzpa
 * then splits the result into components, and each outline in them must keep at least three
 * points. Prepare wraps this and flattens the components into one list of outlines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall
{
    public static partial class AdaptiveWallOutlinePreparer
    {
        public const long MaximumResolutionUM = 500;
        public const long MaximumDeviationUM = 25;
        public const long MorphologyEpsilonUM = 11;

        public const double MaximumCollinearAngleRadians = 0.005;

        private const int defaultSmoothingPasses = 4;

        /// <summary>
        /// Returns the same status as PrepareComponents. Only an Accepted result fills prepared;
        /// every other status leaves it as an empty list.
        /// </summary>
        public static AdaptiveWallOutlinePreparationStatus Prepare(
            List<List<ScaledPoint>> source,
            long nominalWidthUM,
            out List<List<ScaledPoint>> prepared,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // The out value is set before the call, so any early non-Accepted return hands back an
            // empty list rather than a stale one.
            prepared = new List<List<ScaledPoint>>();
            List<List<List<ScaledPoint>>> components;
            var status = PrepareComponents(
                source,
                nominalWidthUM,
                out components,
                cancellationToken);

            if (status == AdaptiveWallOutlinePreparationStatus.Accepted)
            {
                // SelectMany joins the outlines of every component in component order, so the
                // grouping into components is lost.
                prepared = new List<List<ScaledPoint>>(
                    components.SelectMany(component => component));
            }

            return status;
        }

        /// <summary>
        /// Steps run in a fixed order, and each step takes the previous step's output. Unsupported
        /// means the input or the component split was malformed. Empty means valid input that
        /// cleaned down to nothing.
        /// </summary>
        public static AdaptiveWallOutlinePreparationStatus PrepareComponents(
            List<List<ScaledPoint>> source,
            long nominalWidthUM,
            out List<List<List<ScaledPoint>>> preparedComponents,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Early returns leave this empty list in the out parameter.
            preparedComponents = new List<List<List<ScaledPoint>>>();
            // Through short-circuiting, the null-outline scan runs only when TrueAny accepts
            // source and the width is positive.
            if (!source.TrueAny() ||
                nominalWidthUM <= 0 ||
                source.Any(outline => outline == null))
            {
                return AdaptiveWallOutlinePreparationStatus.Unsupported;
            }

            // Returns an empty list as soon as any of its three stages leaves nothing, which is
            // reported as Empty here.
            var stage = RemoveDegenerateGeometry(source);
            cancellationToken.ThrowIfCancellationRequested();
            if (!stage.TrueAny())
            {
                return AdaptiveWallOutlinePreparationStatus.Empty;
            }

            stage = RemoveShortEdges(stage, cancellationToken);

            stage = SeparateNearbyGeometry(stage, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();
            stage = UnionOutlines(stage);
            stage = CleanClipperOutput(stage);
            cancellationToken.ThrowIfCancellationRequested();

            // The union and spike cleanup move and drop vertices, so separation and union run once
            // more on their output.
            stage = SeparateNearbyGeometry(stage, cancellationToken);
            stage = UnionOutlines(stage);
            // The tolerance is the nominal width times NumericConstants(16). FilterOutlines
            // squares it before use.
            stage = FilterOutlines(
                stage,
                nominalWidthUM * ConstantProvider.NumericConstants(16));
            stage = UnionNonZero(stage);
            cancellationToken.ThrowIfCancellationRequested();

            if (!stage.TrueAny())
            {
                return AdaptiveWallOutlinePreparationStatus.Empty;
            }

            // Each component is a list of outlines. An outline that is null or has fewer than
            // three points makes the whole result Unsupported, and preparedComponents stays empty.
            var components = Holder0252.bzpa(stage);
            if (components.Any(
                component => component.Any(
                    outline => outline == null || outline.Count < 3)))
            {
                return AdaptiveWallOutlinePreparationStatus.Unsupported;
            }

            preparedComponents = components;
            return AdaptiveWallOutlinePreparationStatus.Accepted;
        }

        /// <summary>
        /// Passes -offset, then GetConstant(5) times offset, then -offset again to ivo.cjhv, with
        /// each result run through Holder0302.bzpk. It stops with an empty list once a stage yields
        /// nothing, so the later calls never get empty input.
        /// </summary>
        private static List<List<ScaledPoint>> RemoveDegenerateGeometry(
            List<List<ScaledPoint>> source)
        {
            long offset = ConstantProvider.GetConstant(4);

            var cleaned = Holder0302.bzpk(ivo.cjhv(source, -offset));
            if (!cleaned.TrueAny()) return new List<List<ScaledPoint>>();

            cleaned = Holder0302.bzpk(
                ivo.cjhv(cleaned, ConstantProvider.GetConstant(5) * offset));
            if (!cleaned.TrueAny()) return new List<List<ScaledPoint>>();

            return Holder0302.bzpk(ivo.cjhv(cleaned, -offset));
        }

        /// <summary>
        /// Within each outline, a vertex is removed when its incoming edge is short and it lies
        /// close to the chord from its previous to its next vertex. Both tests compare squared
        /// distances directly against the constants. Outlines under three points after
        /// deduplication are dropped.
        /// </summary>
        private static List<List<ScaledPoint>> RemoveShortEdges(
            List<List<ScaledPoint>> source,
            CancellationToken cancellationToken)
        {
            var result = new List<List<ScaledPoint>>();
            foreach (var outline in source)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var points = RemoveDuplicatePoints(outline);
                var changed = true;
                // Passes repeat until one removes nothing. Removal never takes an outline below
                // three points.
                while (changed && points.Count > 3)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    changed = false;
                    for (var i = 0; i < points.Count && points.Count > 3; ++i)
                    {
                        var previous = points[(i + points.Count - 1) % points.Count];
                        var current = points[i];
                        var next = points[(i + 1) % points.Count];

                        if (DistanceSquared(previous, current) >
                            ConstantProvider.NumericConstants(155))
                            continue;

                        if (SegmentDistanceSquared(current, previous, next) >
                            ConstantProvider.NumericConstants(156))
                            continue;

                        points.RemoveAt(i);
                        changed = true;
                        // After RemoveAt, the old next vertex now sits at index i, so stepping
                        // back re-tests that slot with its new neighbours.
                        --i;
                    }
                }

                if (points.Count >= 3)
                    result.Add(points);
            }

            return result;
        }

        /// <summary>
        /// Runs up to GetConstant(12) passes over the lists returned by CopyOutlines. Each pass
        /// pushes vertices, then removes collinear ones. The loop stops early if nothing remains or
        /// if no vertex moved; collinear removal still runs on that final pass.
        /// </summary>
        private static List<List<ScaledPoint>> SeparateNearbyGeometry(
            List<List<ScaledPoint>> source,
            CancellationToken cancellationToken)
        {
            var result = CopyOutlines(source);
            for (var pass = 0; pass < ConstantProvider.GetConstant(12); ++pass)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var moved = PushVerticesAwayFromSegments(result, cancellationToken);
                result = RemoveCollinearVertices(result);

                if (!result.TrueAny())
                {
                    break;
                }

                if (!moved)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Tests every vertex against every edge of every outline, its own included, except the two
        /// edges that meet at that vertex. A vertex within GetConstant(14) of an edge is moved to
        /// the nearest point on the edge plus pushDistance along the edge's normal. Vertices are
        /// edited in place, and the method returns true when any vertex moved. The cost grows with
        /// the square of the vertex count for each pass.
        /// </summary>
        private static bool PushVerticesAwayFromSegments(
            List<List<ScaledPoint>> source,
            CancellationToken cancellationToken)
        {
            long minimumDistance = ConstantProvider.GetConstant(14);
            var minimumDistanceSquared = (double)minimumDistance * (double)minimumDistance;
            var pushDistance = Math.Max(
                (long)ConstantProvider.GetConstant(5),
                minimumDistance - ConstantProvider.GetConstant(5));

            var changed = false;
            for (var outlineIndex = 0; outlineIndex < source.Count; ++outlineIndex)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var outline = source[outlineIndex];
                for (var pointIndex = 0; pointIndex < outline.Count; ++pointIndex)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    var point = outline[pointIndex];
                    for (var otherIndex = 0; otherIndex < source.Count; ++otherIndex)
                    {
                        var other = source[otherIndex];
                        for (var segmentIndex = 0; segmentIndex < other.Count; ++segmentIndex)
                        {
                            var segmentEndIndex = (segmentIndex + 1) % other.Count;

                            if (outlineIndex == otherIndex &&
                                (pointIndex == segmentIndex || pointIndex == segmentEndIndex))
                                continue;

                            var start = other[segmentIndex];
                            var end = other[segmentEndIndex];

                            // Zero-length edges give false and are skipped.
                            if (!SegmentDistance(point, start, end, out var nearestX, out var nearestY, out var distanceSquared) ||
                                distanceSquared > minimumDistanceSquared)
                            {
                                continue;
                            }

                            var du = (double)end.X - (double)start.X;
                            var dv = (double)end.Y - (double)start.Y;
                            var len = Math.Sqrt(du * du + dv * dv);
                            if (len <= 0.0)
                                continue;

                            // The side is taken from the vertex after the pushed one in its own
                            // outline, not from the pushed vertex itself. For edge (0,0)-(10,0)
                            // and next vertex (5,3), side = 10·3 − 0·5 = 30 > 0, so the normal
                            // stays (0,1).
                            var side = TriangleArea(
                                start,
                                end,
                                outline[(pointIndex + 1) % outline.Count]);
                            // (-dv, du)/len is the unit normal to the left of start→end. It is
                            // flipped when side is zero or negative.
                            var normalX = -dv / len;
                            var normalY = du / len;
                            if (side <= 0.0)
                            {
                                normalX = -normalX;
                                normalY = -normalY;
                            }

                            var newPoint = new ScaledPoint(
                                (long)Math.Round(
                                    nearestX + normalX * pushDistance,
                                    MidpointRounding.AwayFromZero),
                                (long)Math.Round(
                                    nearestY + normalY * pushDistance,
                                    MidpointRounding.AwayFromZero),
                                0L);
                            // The move is skipped when SingletonHolder2635.byqb holds for the new
                            // and old point. When it does move, point is updated so the remaining
                            // edges test the moved position.
                            if (!SingletonHolder2635.byqb(newPoint, point))
                            {
                                outline[pointIndex] = newPoint;
                                point = newPoint;
                                changed = true;
                            }
                        }
                    }
                }
            }

            return changed;
        }

        /// <summary>
        /// Even-odd union through Holder0122.bzoa. A null result yields an empty list, and outlines
        /// with fewer than three points are dropped.
        /// </summary>
        private static List<List<ScaledPoint>> UnionOutlines(List<List<ScaledPoint>> source)
        {
            if (!source.TrueAny())
                return new List<List<ScaledPoint>>();

            var clipped = Holder0122.bzoa(source, GeometryFillRule.EvenOdd);
            if (clipped != null)
            {
                return new List<List<ScaledPoint>>(
                    clipped.Where(outline => outline.Count >= 3));
            }

            return new List<List<ScaledPoint>>();
        }

        /// <summary>
        /// Repeatedly removes vertices that IsSpikeVertex flags, re-testing the shifted index after
        /// each removal. Once fewer than three points remain, the break ends both loops, and that
        /// outline is dropped.
        /// </summary>
        private static List<List<ScaledPoint>> CleanClipperOutput(
            List<List<ScaledPoint>> source)
        {
            var result = new List<List<ScaledPoint>>();
            foreach (var outline in source)
            {
                var smoothed = RemoveDuplicatePoints(outline);
                var changed = true;
                while (changed && smoothed.Count >= 3)
                {
                    changed = false;
                    for (var i = 0; i < smoothed.Count; ++i)
                    {
                        var previous =
                            smoothed[(i + smoothed.Count - 1) % smoothed.Count];
                        var current = smoothed[i];
                        var next = smoothed[(i + 1) % smoothed.Count];
                        if (!IsSpikeVertex(previous, current, next))
                            continue;

                        smoothed.RemoveAt(i);
                        changed = true;
                        --i;

                        if (smoothed.Count < 3)
                            break;
                    }
                }

                if (smoothed.Count >= 3)
                    result.Add(smoothed);
            }

            return result;
        }

        /// <summary>
        /// Removes a vertex when an adjacent edge has zero length, or when the path continues
        /// forward (non-negative dot product) with |sine| at most sin(NumericConstants(80)).
        /// Reversing turns are kept here and left to IsSpikeVertex. For (0,0),(10,0),(20,1): cross
        /// = 10, lengths ≈ 100.5, sine ≈ 0.0995, so the vertex goes only if the threshold is at
        /// least that. Outlines are never reduced below three points.
        /// </summary>
        private static List<List<ScaledPoint>> RemoveCollinearVertices(
            List<List<ScaledPoint>> source)
        {
            var output = new List<List<ScaledPoint>>();
            var sharpDot = Math.Sin(ConstantProvider.NumericConstants(80));
            foreach (var outline in source)
            {
                var closed = SingletonHolder3185.byui(outline);
                var changed = true;
                while (changed && closed.Count > 3)
                {
                    changed = false;
                    for (var i = 0; i < closed.Count && closed.Count > 3; ++i)
                    {
                        var previous =
                            closed[(i + closed.Count - 1) % closed.Count];
                        var current = closed[i];
                        var next = closed[(i + 1) % closed.Count];

                        var incomingX = (double)current.X - (double)previous.X;
                        var incomingY = (double)current.Y - (double)previous.Y;
                        var outgoingX = (double)next.X - (double)current.X;
                        var outgoingY = (double)next.Y - (double)current.Y;
                        var incomingLength = Math.Sqrt(incomingX * incomingX +
                            incomingY * incomingY);
                        var outgoingLength = Math.Sqrt(outgoingX * outgoingX +
                            outgoingY * outgoingY);

                        if (incomingLength > 0.0 && outgoingLength > 0.0)
                        {
                            var sine = Math.Abs(incomingX * outgoingY -
                                incomingY * outgoingX) / (incomingLength * outgoingLength);

                            if (incomingX * outgoingX + incomingY * outgoingY < 0.0)
                                continue;

                            if (sine > sharpDot)
                                continue;
                        }

                        closed.RemoveAt(i);
                        changed = true;
                        --i;
                    }
                }

                if (closed.Count >= 3)
                    output.Add(closed);
            }

            return output;
        }

        /// <summary>
        /// ToList runs audg over every outline first, so FilteredOutlines is complete before audh
        /// is evaluated. The returned list holds the outlines that audh accepts.
        /// </summary>
        private static List<List<ScaledPoint>> FilterOutlines(
            List<List<ScaledPoint>> source,
            double toleranceUM)
        {
            var state = new ComponentFilterState();
            state.aude = toleranceUM * toleranceUM;
            state.FilteredOutlines = source.Where(state.audg).ToList();
            return new List<List<ScaledPoint>>(source.Where(state.audh));
        }

        /// <summary>
        /// Union with NonZero for both subject and clip. Unlike UnionOutlines, this step does no
        /// point-count filtering; PrepareComponents checks counts after splitting into components.
        /// </summary>
        private static List<List<ScaledPoint>> UnionNonZero(List<List<ScaledPoint>> source)
        {
            if (!source.TrueAny()) return new List<List<ScaledPoint>>();

            var clipper = Holder3592.caos();
            jmw.ckql(clipper, true);
            Holder3602.caou(clipper, source, GeometryPathRole.Subject, true);
            var result = new List<List<ScaledPoint>>();
            Holder3612.caow(
                clipper,
                GeometryClipType.Union,
                result,
                GeometryFillRule.NonZero,
                GeometryFillRule.NonZero);
            return result;
        }

        /// <summary>
        /// A point is appended only when it is the first, or when SingletonHolder1254.bwph holds
        /// for the last kept point and it. A last point for which byqb holds with the first is then
        /// removed, since the outline is treated as closed.
        /// </summary>
        private static List<ScaledPoint> RemoveDuplicatePoints(List<ScaledPoint> source)
        {
            var output = new List<ScaledPoint>();
            foreach (var point in source)
            {
                if (output.Count > 0 &&
                    !SingletonHolder1254.bwph(output[output.Count - 1], point))
                    continue;

                output.Add(point);
            }

            if (output.Count > 1 &&
                SingletonHolder2635.byqb(output[0], output[output.Count - 1]))
            {
                output.RemoveAt(output.Count - 1);
            }

            return output;
        }

        /// <summary>
        /// Returns true when byqb holds for any pair of the three points. Otherwise it flags a
        /// sharp reversal: a negative dot product with |cross| ≤
        /// |ab|·|bc|·sin(NumericConstants(80)). For a(0,0), b(10,0), c(1,0.5): dot = −90, cross =
        /// 5, lengths ≈ 90.1, so it is a spike if sin(NumericConstants(80)) ≥ about 0.055.
        /// </summary>
        private static bool IsSpikeVertex(ScaledPoint a, ScaledPoint b, ScaledPoint c)
        {
            if (SingletonHolder2635.byqb(a, b) ||
                SingletonHolder2635.byqb(b, c) ||
                SingletonHolder2635.byqb(a, c))
                return true;

            var abX = (double)b.X - (double)a.X;
            var abY = (double)b.Y - (double)a.Y;
            var bcX = (double)c.X - (double)b.X;
            var bcY = (double)c.Y - (double)b.Y;

            if (abX * bcX + abY * bcY >= 0.0)
                return false;

            var cross = Math.Abs(abX * bcY - abY * bcX);
            var lengths = Math.Sqrt((abX * abX + abY * abY) * (bcX * bcX + bcY * bcY));
            if (lengths <= 0.0)
                return true;

            return cross <= lengths * Math.Sin(ConstantProvider.NumericConstants(80));
        }

        /// <summary>
        /// Projects the point onto the segment with parameter t clamped to [0,1]. For point (5,5)
        /// on (0,0)-(10,0): t = 0.5, nearest (5,0), d² = 25. For (15,3): t = 1.5 clamps to 1,
        /// nearest (10,0), d² = 34. A zero-length segment returns false, with nearest set to the
        /// start.
        /// </summary>
        private static bool SegmentDistance(
            ScaledPoint point,
            ScaledPoint segmentStart,
            ScaledPoint segmentEnd,
            out double nearestX,
            out double nearestY,
            out double distanceSquared)
        {
            var dx = (double)segmentEnd.X - (double)segmentStart.X;
            var dy = (double)segmentEnd.Y - (double)segmentStart.Y;
            var lengthSquared = dx * dx + dy * dy;
            if (lengthSquared <= 0.0)
            {
                nearestX = segmentStart.X;
                nearestY = segmentStart.Y;
                distanceSquared = DistanceSquared(point, segmentStart);
                return false;
            }

            var t = (((double)point.X - (double)segmentStart.X) * dx +
                     ((double)point.Y - (double)segmentStart.Y) * dy) / lengthSquared;
            t = Math.Max(0.0, Math.Min(1.0, t));
            nearestX = segmentStart.X + t * dx;
            nearestY = segmentStart.Y + t * dy;
            var offsetX = point.X - nearestX;
            var offsetY = point.Y - nearestY;
            distanceSquared = offsetX * offsetX + offsetY * offsetY;
            return true;
        }

        /// <summary>
        /// The false result for a zero-length segment is ignored, so in that case the value is the
        /// squared distance to segmentStart.
        /// </summary>
        private static double SegmentDistanceSquared(
            ScaledPoint point,
            ScaledPoint segmentStart,
            ScaledPoint segmentEnd)
        {
            SegmentDistance(point, segmentStart, segmentEnd, out var _, out var __, out var distanceSquared);
            return distanceSquared;
        }

        /// <summary>
        /// The differences and squares are computed in double, not long.
        /// </summary>
        private static double DistanceSquared(ScaledPoint a, ScaledPoint b)
        {
            var dx = b.X - (double)a.X;
            var dy = b.Y - (double)a.Y;
            return dx * dx + dy * dy;
        }

        /// <summary>
        /// This is twice the signed area, i.e. the cross product (b−a)×(c−a). It is positive when c
        /// lies to the left of a→b, zero when collinear, and negative to the right.
        /// </summary>
        private static double TriangleArea(ScaledPoint a, ScaledPoint b, ScaledPoint c)
        {
            return (b.X - (double)a.X) * (c.Y - a.Y) -
                   (b.Y - (double)a.Y) * (c.X - a.X);
        }

        /// <summary>
        /// Builds a new outer list holding SingletonHolder3185.byui of each outline.
        /// </summary>
        private static List<List<ScaledPoint>> CopyOutlines(
            List<List<ScaledPoint>> source)
        {
            return new List<List<ScaledPoint>>(
                source.Select(outline => SingletonHolder3185.byui(outline)));
        }

        internal sealed partial class ComponentFilterState
        {
            /// <summary>
            /// Holds the squared tolerance set by FilterOutlines.
            /// </summary>
            public double aude;
            /// <summary>
            /// Holds the outlines that audg accepted, filled before the audh pass.
            /// </summary>
            public List<List<ScaledPoint>> FilteredOutlines;
        }
    }
}

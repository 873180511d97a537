/*
 * Cleans polygon loops and then builds vertical hatch lanes from them, one lane at each x =
 * hatch_left + n * lane_width. Every polygon edge that crosses a lane becomes an EdgeCrossing,
 * whose exact y is stored as the fraction Offset / Multiplier. A lane's crossings are then sorted,
 * tagged by edge direction and by whether the polygon is outer or inner, merged where one vertex
 * produced two hits, and checked for IN/OUT pairing. Linking last joins each crossing to its
 * nearest partners along the same polygon and marks those joins Uncut or Cut; it reads the
 * filtered Crossings lists that normalization leaves behind.
 */
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        // remove collinear points, then drop the loops that fall below the threshold
        private static void PruneLoopsByThreshold(List<List<ScaledPoint>> data, double scale)
        {
            // Collinear cleanup runs first, so the threshold test sees simplified loops, and loops
            // already cut below three points are gone.
            RemoveCollinearPoints(data);
            var threshold = ScaleToThreshold(scale);
            data.RemoveAll(pol => IsBelowThreshold(pol, threshold));
        }

        /// <summary>
        /// Compacts each loop in place, keeping its first and last points. For example
        /// (0,0),(5,0),(10,0),(10,10),(0,10) loses (5,0) in the loop, and the tail copy gives
        /// (0,0),(10,0),(10,10),(0,10). The two while loops then test the seam where the loop
        /// closes.
        /// </summary>
        private static void RemoveCollinearPoints(List<List<ScaledPoint>> data)
        {
            foreach (var pol in data)
            {
                if (pol.Count < 3)
                {
                    continue;
                }

                // dest is the write index, and pol[dest - 1] is the last kept point, so each
                // candidate is tested against its kept predecessor rather than its original
                // neighbour.
                int dest = 1;
                for (int src = 1; src + 1 < pol.Count; src++)
                {
                    if (!IsNearlyCollinear(pol[dest - 1], pol[src], pol[src + 1]))
                    {
                        if (dest < src)
                        {
                            pol[dest] = pol[src];
                        }
                        dest++;
                    }
                }
                // Reserves a slot for the final point, which the loop never visits as src.
                dest++;

                if (dest < pol.Count)
                {
                    // Moves the last point down behind the kept ones before the stale tail is
                    // removed.
                    pol[dest - 1] = pol[pol.Count - 1];
                    pol.RemoveRange(dest, pol.Count - dest);
                }

                // The last point is checked against its neighbours across the closing edge, and
                // then the first point, until both stop being collinear or fewer than three points
                // remain.
                while (pol.Count >= 3 && IsNearlyCollinear(pol[pol.Count - 2], pol[pol.Count - 1], pol[0]))
                {
                    pol.RemoveAt(pol.Count - 1);
                }


                while (pol.Count >= 3 && IsNearlyCollinear(pol[pol.Count - 1], pol[0], pol[1]))
                {
                    pol.RemoveAt(0);
                }
            }
            // This also drops loops that had fewer than three points on entry and were skipped
            // above.
            data.RemoveAll(p => p.Count < 3);
        }


        /// <summary>
        /// Tests whether b lies on a straight run from a to c, with v = b - a and w = c - b.
        /// </summary>
        private static bool IsNearlyCollinear(ScaledPoint a, ScaledPoint b, ScaledPoint c)
        {
            long vx = b.X - a.X, vy = b.Y - a.Y;

            long wx = c.X - b.X, wy = c.Y - b.Y;

            // the dot product of v and w
            BigInteger dotprod = (BigInteger)vx * wx + (BigInteger)vy * wy;
            // A negative dot product means the path turns back at b, forming a spike, so b is
            // kept.
            if (dotprod < 0)
            {
                return false;
            }
            double v2 = (double)vx * vx + (double)vy * vy, w2 = (double)wx * wx + (double)wy * wy;
            // A zero dot product means a right angle, unless one vector is zero; a duplicate point
            // therefore counts as collinear and is removed.
            if (dotprod == 0)
            {
                return v2 == 0 || w2 == 0;
            }
            double cross = (double)vx * wy - (double)wx * vy;
            // The ratio equals the squared length of the shorter vector times the squared sine of
            // the angle. With integer coordinates a nonzero cross product is at least 1, so a bend
            // passes only when the longer vector is longer than 10^4 units.
            return cross * cross / Math.Max(v2, w2) < 1e-8;
        }


        // rotates point around the center (0,0) by angle radians
        private static ScaledPoint RotatePoint(ScaledPoint pt, double angle)
        {
            double ca = Math.Cos(angle), sa = Math.Sin(angle);
            // Rounds half away from zero and keeps Z. In the checked context, a rotated coordinate
            // outside the long range throws OverflowException instead of wrapping.
            return checked(new ScaledPoint((long)Math.Round(pt.X * ca - pt.Y * sa, MidpointRounding.AwayFromZero), (long)Math.Round(pt.Y * ca + pt.X * sa, MidpointRounding.AwayFromZero), pt.Z));
        }

        private static List<InfillEdge2> CollectIntersectionEdges(EndpointSurfaces inf, int nvert, long hatch_left, long lane_width)
        {
            // Lane n sits at x = hatch_left + lane_width * n, so a lane index maps straight to its
            // x.
            List<InfillEdge2> lanes = Enumerable.Range(0, nvert).Select(n => new InfillEdge2(hatch_left + lane_width * n)).ToList();

            // a vertical line sweep on the input polygon
            // we'd like to know all the intersection points with involved polygon edges

            for (int pi = 0; pi < inf.Polygons.Count; pi++)
            {
                var part = inf.Polygons[pi];
                for (int i = 0; i < part.Count; i++)
                {
                    // the edge is [p1,p2]
                    int i1 = (i != 0) ? (i - 1) : (part.Count - 1);
                    // Edge i runs from the previous vertex to vertex i, wrapping at index 0.
                    // Crossings record i as EdgeIdx.
                    ScaledPoint p1 = part[i1], p2 = part[i];

                    long minx = Math.Min(p1.X, p2.X);
                    long maxx = Math.Max(p1.X, p2.X);
                    // The lane range comes from the edge's x extent and is clamped to existing
                    // lanes. Lanes in the range are only candidates, and TryCreateCrossing decides
                    // each one.
                    for (int hi = Math.Max(0, (int)InfUtil.DivRoundUp(minx - hatch_left, lane_width)), hfin = Math.Min(lanes.Count - 1, (int)InfUtil.DivRoundDown(maxx - hatch_left, lane_width)); hi <= hfin; hi++)
                    {
                        if (TryCreateCrossing(part, pi, i, i1, p1, p2, lanes[hi].X, out EdgeCrossing inode))
                        {
                            lanes[hi].Crossings.Add(inode);
                        }
                    }
                }
            }

            foreach (var lane in lanes)
            {
                // Registration happens after all polygons are swept, so every lane is handed over
                // with its full crossing list.
                inf.RegisterLane(lane);
            }
            return lanes;
        }


        /// <summary>
        /// Returns false when the edge contributes no crossing at x. Otherwise node.Offset /
        /// node.Multiplier is the exact y of the hit.
        /// </summary>
        private static bool TryCreateCrossing(List<ScaledPoint> pol, int polyIdx, int src, int dst, ScaledPoint p1, ScaledPoint p2, long x, out EdgeCrossing node)
        {
            node = null;

            if (p1.X == x)
            {
                // if the edge lies on the line x, nothing is intersected
                if (p2.X == x)
                {
                    // An edge lying on the line would give a whole range of y, not a point, so it
                    // is skipped.
                    return false;
                }

                // When the vertex before p1 lies on the same side of x as p2, the boundary only
                // touches the line at p1 and turns back, so no crossing is made. A vertex where
                // the boundary passes through gives hits from both of its edges, and
                // NormalizeEdgeGroup merges them.
                if ((BigInteger)(pol[(dst != 0) ? (dst - 1) : (pol.Count - 1)].X - p1.X) * (BigInteger)(p2.X - p1.X) > 0)
                {
                    return false;
                }


                node = new EdgeCrossing()
                {
                    PolyIdx = polyIdx,
                    EdgeIdx = src,
                    Offset = p1.Y,
                    Multiplier = 1
                };

                return true;
            }
            if (p2.X == x)
            {
                // This mirrors the p1 case, using the vertex after p2.
                if ((BigInteger)(pol[(src + 1) % pol.Count].X - p2.X) * (BigInteger)(p1.X - p2.X) > 0)
                {
                    return false;
                }


                node = new EdgeCrossing
                {
                    PolyIdx = polyIdx,
                    EdgeIdx = src,
                    Offset = p2.Y,
                    Multiplier = 1
                };

                return true;
            }

            // For a strict crossing, y = p1.Y + (x - p1.X) * (p2.Y - p1.Y) / (p2.X - p1.X), kept
            // as a fraction over |dx|. Flipping the x difference when p2.X < p1.X keeps the
            // divider positive. Example: p1=(0,0), p2=(3,10), x=1 gives Offset 10 and Multiplier
            // 3, so y = 10/3.
            long divider = Math.Abs(p2.X - p1.X);

            node = new EdgeCrossing
            {
                PolyIdx = polyIdx,
                EdgeIdx = src,
                Offset = (long)((BigInteger)(p2.X > p1.X ? x - p1.X : p1.X - x) * (BigInteger)(p2.Y - p1.Y) + (BigInteger)p1.Y * divider),
                Multiplier = divider
            };

            return true;
        }

        // sorts the intersection points of a lane vertically and drops the redundant ones
        private static void NormalizeEdgeGroup(EndpointSurfaces inf, InfillEdge2 lane)
        {
            // at first we need to have them sorted vertically

            lane.Crossings.Sort();

            var nodes = new List<EdgeCrossing>(lane.Crossings.Count);
            foreach (var cur_node in lane.Crossings)
            {
                // The edge ends at EdgeIdx and starts at the vertex before it, the same convention
                // CollectIntersectionEdges uses.
                var cur_part = inf.Polygons[cur_node.PolyIdx];
                int prev = (cur_node.EdgeIdx != 0) ? cur_node.EdgeIdx - 1 : cur_part.Count - 1;

                // True when the edge runs toward larger x.
                bool is_vert_top = cur_part[cur_node.EdgeIdx].X - cur_part[prev].X > 0;
                cur_node.Direction = inf.IsOuterPolygon(cur_node.PolyIdx)
                    ? (is_vert_top ? EdgeDirection.OuterRising : EdgeDirection.OuterFalling)
                    : (is_vert_top ? EdgeDirection.InnerRising : EdgeDirection.InnerFalling);

                // AllCrossings keeps every sorted crossing, including those filtered out below.
                lane.AllCrossings.Add(cur_node);

                bool isFilling = true;

                if (nodes.Count > 0)
                {
                    EdgeCrossing prev_point = nodes[nodes.Count - 1];

                    // Only neighbouring hits on polygon vertices (Multiplier 1) of the same
                    // polygon are candidates for merging.
                    if (prev_point.PolyIdx == cur_node.PolyIdx && prev_point.Multiplier == 1 && cur_node.Multiplier == 1)
                    {
                        if (prev_point.Direction == cur_node.Direction)
                        {
                            // Two hits with the same direction are the two edges of a vertex the
                            // boundary passes through, so the second is dropped.
                            isFilling = false;
                        }
                        else if (prev_point.Arrow == cur_node.Arrow)
                        {
                            // Opposite directions with the same Arrow keep one node, preferring
                            // the one whose edge runs toward smaller x.
                            if (!is_vert_top)
                            {
                                nodes[nodes.Count - 1] = cur_node;
                            }
                            isFilling = false;
                        }
                    }
                }

                if (isFilling)
                {
                    nodes.Add(cur_node);
                }
            }

            lane.Crossings.Clear();
            lane.Crossings.AddRange(nodes);
            ValidateEdgeGroup(inf, lane);
        }


        // checks that the crossings of a lane come in entering / leaving pairs
        private static void ValidateEdgeGroup(EndpointSurfaces inf, InfillEdge2 lane)
        {
            // An odd count cannot pair into IN/OUT spans, so the lane is rejected with
            // DataMisalignedException.
            if ((lane.Crossings.Count & 1) != 0)
            {
                throw new DataMisalignedException($"kked lane.count | ({lane.Crossings.Count}) | {lane}");
            }
            for (int i = 0; i < lane.Crossings.Count;)
            {
                if (lane.Crossings[i].Arrow != EdgeCrossing.IN)
                {
                    throw new DataMisalignedException($"kked lane.node.Arrow | ({i}) {lane.Crossings[i]} | {lane}");
                }
                int start = i + 1;
                // Endpoint crossings may sit between an IN and its OUT and are skipped; the next
                // other crossing must be OUT.
                while (start < lane.Crossings.Count && lane.Crossings[start].IsEndpoint)
                {
                    start++;
                }
                if (start >= lane.Crossings.Count || lane.Crossings[start].Arrow != EdgeCrossing.OUT)
                {
                    throw new DataMisalignedException($"kked Part Skip Arrows | ({i}) | {lane}");
                }
                i = start + 1;
            }
        }


        // links every crossing with its nearest partners before and after it along the polygon
        private static void LinkEdgeNeighbours(EndpointSurfaces inf, List<InfillEdge2> lanes, bool polyCutting, long minimumIterationLength)
        {
            for (int li = 0; li < lanes.Count; li++)
            {
                InfillEdge2 lane = lanes[li];
                InfillEdge2 prevLane = li > 0 ? lanes[li - 1] : null;
                InfillEdge2 nextLane = li + 1 < lanes.Count ? lanes[li + 1] : null;

                for (int ni = 0; ni < lane.Crossings.Count; ni++)
                {
                    EdgeCrossing node = lane.Crossings[ni];
                    List<ScaledPoint> part = inf.Polygons[node.PolyIdx];
                    bool reversed = node.IsReversed;

                    int bestPrev = -1,
                        bestPrevCost = int.MaxValue;

                    // A previous-lane candidate must share the polygon and the Arrow. The cheapest
                    // GetEdgeDistances result from it to this node wins.
                    if (prevLane != null)
                    {
                        for (int j = 0; j < prevLane.Crossings.Count; j++)
                        {
                            var cnode = prevLane.Crossings[j];
                            if (cnode.PolyIdx == node.PolyIdx && cnode.Arrow == node.Arrow)
                            {
                                int edgeDistance = GetEdgeDistances(part.Count, cnode.EdgeIdx, node.EdgeIdx, reversed);
                                if (edgeDistance < bestPrevCost)
                                {
                                    bestPrev = j;
                                    bestPrevCost = edgeDistance;
                                }
                            }
                        }
                    }

                    int bestNext = -1,
                        bestNextCost = int.MaxValue;

                    if (nextLane != null)
                    {
                        for (int j = 0; j < nextLane.Crossings.Count; j++)
                        {
                            var cnode = nextLane.Crossings[j];
                            if (cnode.PolyIdx == node.PolyIdx && cnode.Arrow == node.Arrow)
                            {
                                int edgeDistance = GetEdgeDistances(part.Count, node.EdgeIdx, cnode.EdgeIdx, reversed);
                                if (edgeDistance < bestNextCost)
                                {
                                    bestNext = j;
                                    bestNextCost = edgeDistance;
                                }
                            }
                        }
                    }

                    bool prevInLane = false,
                         nextInLane = false;

                    // Same-lane crossings of the same polygon with the opposite Arrow compete for
                    // both links. The strict < lets a neighbouring-lane candidate keep a tie.
                    for (int j = 0; j < lane.Crossings.Count; j++)
                    {
                        var cnode = lane.Crossings[j];
                        if (j != ni && cnode.PolyIdx == node.PolyIdx && cnode.Arrow != node.Arrow)
                        {
                            int edgeDistance = GetEdgeDistances(part.Count, cnode.EdgeIdx, node.EdgeIdx, reversed);
                            if (edgeDistance < bestPrevCost)
                            {
                                bestPrev = j;
                                bestPrevCost = edgeDistance;
                                prevInLane = true;
                            }

                            edgeDistance = GetEdgeDistances(part.Count, node.EdgeIdx, cnode.EdgeIdx, reversed);
                            if (edgeDistance < bestNextCost)
                            {
                                bestNext = j;
                                bestNextCost = edgeDistance;
                                nextInLane = true;
                            }
                        }
                    }

                    if (bestPrev < 0 || bestNext < 0)
                    {
                        // Every crossing must find both a previous and a next partner, or the
                        // whole pass fails.
                        throw new InvalidOperationException(string.Empty);
                    }

                    node.PrevLink = bestPrev;
                    // The links are indices into the partner lane's Crossings, and the Level
                    // records which list and which side of ni they refer to.
                    node.PrevLevel = prevInLane ? (bestPrev < ni ? ChainLevel.SameLaneBefore : ChainLevel.SameLaneAfter) : ChainLevel.OtherLane;
                    node.NextLink = bestNext;
                    node.NextLevel = nextInLane ? (bestNext < ni ? ChainLevel.SameLaneBefore : ChainLevel.SameLaneAfter) : ChainLevel.OtherLane;

                    // A same-lane join with no endpoint crossing between the two crossings is
                    // marked Uncut.
                    if (prevInLane && IsSegmentClear(lane, ni, bestPrev))
                    {
                        node.PrevMark = CrossingMark.Uncut;
                    }

                    if (nextInLane && IsSegmentClear(lane, ni, bestNext))
                    {
                        node.NextMark = CrossingMark.Uncut;
                    }

                    // When both partners lie in this lane on the same side of ni, both joins are
                    // marked Uncut regardless of endpoints.
                    if (prevInLane && nextInLane && bestPrev > ni == bestNext > ni)
                    {
                        node.PrevMark = CrossingMark.Uncut;
                        node.NextMark = CrossingMark.Uncut;
                    }

                    // With polyCutting the marks are cleared. Otherwise marks still Undefined
                    // become Cut when the overlap length exceeds minimumIterationLength.
                    if (polyCutting)
                    {
                        node.ClearMarks();
                    }
                    else if (minimumIterationLength > 0)
                    {
                        if (node.PrevMark == CrossingMark.Undefined && GetOverlapLength(inf, lanes, li, ni, bestPrev, prevInLane, reversed, false) > minimumIterationLength)
                        {
                            node.PrevMark = CrossingMark.Cut;
                        }
                        if (node.NextMark == CrossingMark.Undefined && GetOverlapLength(inf, lanes, li, ni, bestNext, nextInLane, reversed, true) > minimumIterationLength)
                        {
                            node.NextMark = CrossingMark.Cut;
                        }
                    }
                }
                lane.ResetLinks();
            }
            ResetLanes(lanes);
        }

        // true if no endpoint crossing lies strictly between the two crossings of the lane
        private static bool IsSegmentClear(InfillEdge2 lane, int from, int to)
        {
            // The check is exclusive at both ends, so adjacent or equal indices always count as
            // clear.
            int lo = Math.Min(from, to);
            for (int hi = Math.Max(from, to), k = lo + 1; k < hi; k++)
            {
                if (lane.Crossings[k].IsEndpoint)
                {
                    return false;
                }
            }
            return true;
        }
    }
}

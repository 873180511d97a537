/*
 * Turns fiber infill path nodes into ordered lists of segments, each tagged as a drawn line or a
 * travel move. GetPolygonForPathNode walks one node's fiber segments in a zigzag. It flips every
 * other segment and inserts the node's stored travel segments between neighbours.
 * GetPolygonForPath chains the lists of consecutive nodes, joined by the travel segments of the
 * connection between each pair. GetSubstitutionPair builds two copies of a segment shifted by half
 * a line width and passes them to ConnectionWriter.ClearSegments against an island.
 * CombinationListComparer compares lists of Combination as unordered multisets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Aura2.Geometry;


namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
 
    public partial class InfillHelperFiber
    {

        /// <summary>
        /// The result starts with a LINE entry, then alternates TRAVEL runs with LINE entries, one
        /// LINE for each fiber segment.
        /// </summary>
        public List<(Segment, SegmentType)> GetPolygonForPathNode(PathNode pathNode)
        {
            StartFlag ptuple;
            List<(Segment, SegmentType)> tupleList = new List<(Segment, SegmentType)>();
            List<Segment> segments = pathNode.Fiber.Select(s => s.Clone() as Segment).ToList();
            // Orders the fiber to start at the tree's base segment; e.g. fiber [C,B,A] with base A
            // becomes [A,B,C].
            if (!segments.First().Equals(pathNode.TreeSegments.BaseSegment))
            {
                segments.Reverse();
            }
            var firstSeg = segments.First();
            // The first segment keeps its direction unless the node is NoSolve and the tree type
            // is not Positiv. The flag is then set so that the next segment runs the other way.
            if (!pathNode.NoSolve)
            {
                tupleList.Add((firstSeg, SegmentType.LINE));
                ptuple = StartFlag.Negativ;
            }
            else if (pathNode.TreeSegments.Type == StartFlag.Positiv)
            {
                tupleList.Add((firstSeg, SegmentType.LINE));
                ptuple = StartFlag.Negativ;
            }
            else
            {
                tupleList.Add((SingletonHolder2555.Reverse(firstSeg), SegmentType.LINE));
                ptuple = StartFlag.Positiv;
            }
            for (int index = 1; index < segments.Count; index++)
            {
                Segment segment = segments[index];
                // Both halves of the Gems key carry the same flag, the one that decides the
                // current segment's direction.
                SegmentPairConnection spc = default;
                spc.Item = (segments[index - 1], ptuple);
                spc.Item2 = (segment, ptuple);
                if (pathNode.Gems.ContainsKey(spc))
                {
                    foreach (Segment segment1 in pathNode.Gems[spc])
                    {
                        tupleList.Add((segment1, SegmentType.TRAVEL));
                    }
                }
                else
                {
                    // No entry for the previous-then-current order, so the key is swapped, which
                    // must then exist in Gems, and its travel segments are emitted in reverse
                    // order.
                    var _Item = spc.Item;
                    spc.Item = spc.Item2;
                    spc.Item2 = _Item;
                    foreach (var item2 in SingletonHolder1325.ReverseOrder(pathNode.Gems[spc]))
                    {
                        tupleList.Add((item2, SegmentType.TRAVEL));
                    }
                }
                // Positiv draws the segment as stored and Negativ reversed, then the flag flips.
                // With the first segment kept forward, four segments run forward, reversed,
                // forward, reversed.
                if (ptuple == StartFlag.Positiv)
                {
                    tupleList.Add((segment, SegmentType.LINE));
                    ptuple = StartFlag.Negativ;
                }
                else
                {
                    tupleList.Add((SingletonHolder2555.Reverse(segment), SegmentType.LINE));
                    ptuple = StartFlag.Positiv;
                }
            }
            return tupleList;
        }

        /// <summary>
        /// Concatenates each node's list in path order; path.First() throws on an empty path.
        /// </summary>
        public List<(Segment, SegmentType)> GetPolygonForPath(List<PathNode> path)
        {
            List<(Segment, SegmentType)> segmentTypeList1 = new List<(Segment, SegmentType)>();
            List<(Segment, SegmentType)> polygonForPathNode = GetPolygonForPathNode(path.First());
            segmentTypeList1.AddRange(polygonForPathNode);
            for (int index = 1; index < path.Count; ++index)
            {
                // A connection may be stored on either node, so the earlier node's connection to
                // the next node is tried first, then the reverse. Either way its AvailableSegments
                // go in as TRAVEL in stored order, and an exception is thrown when neither exists.
                Connection connection = path[index - 1].Connections.FirstOrDefault(c => c.TargetInfillNode == path[index].InfillNode);
                if (connection != null)
                {
                    foreach (Segment segment in connection.AvailableSegments)
                        segmentTypeList1.Add((segment, SegmentType.TRAVEL));
                }
                else
                {
                    connection = path[index].Connections.FirstOrDefault(c => c.TargetInfillNode == path[index - 1].InfillNode);
                    if (connection != null)
                    {
                        foreach (Segment segment in connection.AvailableSegments)
                            segmentTypeList1.Add((segment, SegmentType.TRAVEL));
                    }
                    else
                        throw new Exception("ConnectionError");
                }
                List<(Segment, SegmentType)> segmentTypeList3 = GetPolygonForPathNode(path[index]);
                segmentTypeList1.AddRange(segmentTypeList3);
            }
            return segmentTypeList1;
        }
        public (Segment, Segment) GetSubstitutionPair(Segment segment, List<List<Segment>> island, int targetLineWidth)
        {
            List<Segment> segmentList;
            // Half the target line width by integer division, e.g. 401 gives 200.
            int packUnitsToMicrometers = targetLineWidth / 2;
            // difference runs from the segment's start point to the point built from the segment.
            // The shift along it is brought to length packUnitsToMicrometers by multiplying by
            // that value, then dividing by the vector's length.
            ScaledPoint difference = SingletonHolder1375.Subtract(ScaledPointConverter2.CreateScaledPoint(segment), SegmentStartPoint.Get(segment));
            ScaledPoint direction = Holder5122.Direction(difference);
            long length = SingletonHolder1385.Length(direction);
            direction = SelfInstanceHolder178.Multiply(direction, packUnitsToMicrometers);
            direction = SingletonHolder2685.Divide(direction, length);
            // Both ends move by the same vector, so substSeg1 keeps the segment's length and
            // orientation.
            ScaledPoint segmentBeginning = SingletonHolder2675.Add(SegmentStartPoint.Get(segment), direction);
            ScaledPoint segmentEnd = SingletonHolder2675.Add(ScaledPointConverter2.CreateScaledPoint(segment), direction);
            // The second copy is offset sideways by the perpendicular of difference, scaled to the
            // same half width in the same way.
            ScaledPoint substitutionBeginning = PerpendicularVector.Get(difference);
            length = SingletonHolder1385.Length(substitutionBeginning);
            substitutionBeginning = SelfInstanceHolder178.Multiply(substitutionBeginning, packUnitsToMicrometers);
            substitutionBeginning = SingletonHolder2685.Divide(substitutionBeginning, length);
            ScaledPoint substitutionEnd = SingletonHolder2675.Add(SegmentStartPoint.Get(segment), substitutionBeginning);
            ScaledPoint substitutionEnd_ = SingletonHolder2675.Add(ScaledPointConverter2.CreateScaledPoint(segment), substitutionBeginning);
            Segment substSeg1 = SingletonHolder1305.CreateSegment(segmentBeginning, segmentEnd);
            Segment substSeg2 = SingletonHolder1305.CreateSegment(substitutionEnd, substitutionEnd_);
            segmentList = new List<Segment> { substSeg1, substSeg2 };
            // ClearSegments gets segmentList by reference, along with the island and the field
            // arbe. The first two entries of the resulting list are returned, so it must still
            // hold at least two.
            ConnectionWriter.ClearSegments(arbe, ref segmentList, island);
            return (segmentList[0], segmentList[1]);
        }
        /// <summary>
        /// Equality means the same count and every element of x matched to its own element of y,
        /// so duplicates are matched one to one.
        /// </summary>
        internal sealed class CombinationListComparer : IEqualityComparer<List<Combination>>
        {
            /// <summary>
            /// Checked before each comparison and hashing step so that long comparisons can be
            /// stopped.
            /// </summary>
            private readonly CancellationToken cancellationToken;

            public CombinationListComparer(CancellationToken cancellationToken = default) => this.cancellationToken = cancellationToken;

            public bool Equals(List<Combination>? x, List<Combination>? y)
            {
                this.cancellationToken.ThrowIfCancellationRequested();
                if (x.Count != y.Count)
                    return false;
                // Each matched element is removed from this copy of y, so one element of y cannot
                // match two equal elements of x; e.g. x=[a,a], y=[a,b] gets one match and returns
                // false.
                List<Combination> remaining = new List<Combination>(y);
                int count = 0;
                foreach (Combination combination1 in x)
                {
                    this.cancellationToken.ThrowIfCancellationRequested();
                    for (int i = 0; i < remaining.Count; i++)
                    {
                        Combination combination2 = remaining[i];
                        this.cancellationToken.ThrowIfCancellationRequested();
                        if (combination1.Equals(combination2))
                        {
                            remaining.RemoveAt(i);
                            ++count;
                            break;
                        }
                    }
                }
                return count == x.Count;
            }

            /// <summary>
            /// Multiplying element hashes makes the result independent of order, as Equals
            /// requires. An empty list hashes to 1, and any element with hash 0 makes the whole
            /// hash 0.
            /// </summary>
            public int GetHashCode(List<Combination> obj)
            {
                this.cancellationToken.ThrowIfCancellationRequested();
                int hashCode = 1;
                foreach (Combination combination in obj)
                {
                    this.cancellationToken.ThrowIfCancellationRequested();
                    hashCode *= combination.GetHashCode();
                }
                return hashCode;
            }
        }
    }
}

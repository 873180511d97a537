using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

public partial class InfillHelperPlastic {
    /// <summary>
    /// Only Open marks become Closed. Marks already set are left as they are.
    /// </summary>
    private static void ApplyEdgeDefaults(EdgeCrossing crossing) {
        if (CrossingMarkReader.chkd(crossing) == CrossingMark.Open) {
            CrossingFirstMarkSetter.chjx(crossing, CrossingMark.Closed);
        }

        if (CrossingSecondMarkReader.chkh(crossing) == CrossingMark.Open) {
            CrossingSecondMarkSetter.chjz(crossing, CrossingMark.Closed);
        }
    }

    /// <summary>
    /// Gives the steps from 'from' to 'to' around a ring of 'count' items, in [0, count) when both
    /// indices are in range. For example, count 10, from 8, to 2 gives 4 forward (-6 + 10);
    /// backward from 2 to 8 also gives 4.
    /// </summary>
    private static int WrapDelta(int count, int from, int to, bool forward) {
        var delta = to - from;
        if (!forward) {
            delta = -delta;
        }

        if (delta < 0) {
            delta += count;
        }

        return delta;
    }

    private static double ComputeLoopDistance(EndpointSurfaces surfaces, List<InfillEdge2> edges, int edgeIndex,
        int first, int second, bool sameEdge, bool reversed, bool forward) {
        if (sameEdge) {
            var edge = edges[edgeIndex];
            var firstCrossing = EdgeGroupAccessor.chhz(edge)[first];
            var secondCrossing = EdgeGroupAccessor.chhz(edge)[second];
            return PathLengthCalculator2.chkp(
                LayerAccessor.chhp(surfaces)[CrossingEdgeIndex.chin(firstCrossing)],
                CrossingPointIndex.chip(firstCrossing),
                new ScaledPoint(EdgeCoordinateReader2.chhv(edge), PointYAccess.chkn(firstCrossing), 0L),
                CrossingPointIndex.chip(secondCrossing),
                new ScaledPoint(EdgeCoordinateReader2.chhv(edge), PointYAccess.chkn(secondCrossing), 0L),
                reversed);
        }

        // Going backward, the pair is taken from the previous edge, so lowerEdge is always
        // directly below upperEdge. This needs edgeIndex >= 1 going backward and edgeIndex + 1 <
        // edges.Count going forward.
        var index = forward ? edgeIndex : edgeIndex - 1;
        var lowerEdge = edges[index];
        var upperEdge = edges[index + 1];
        var fromCrossing = forward
            ? EdgeGroupAccessor.chhz(lowerEdge)[first]
            : EdgeGroupAccessor.chhz(lowerEdge)[second];
        var toCrossing = forward
            ? EdgeGroupAccessor.chhz(upperEdge)[second]
            : EdgeGroupAccessor.chhz(upperEdge)[first];
        var polygon = LayerAccessor.chhp(surfaces)[CrossingEdgeIndex.chin(fromCrossing)];
        // The contour is always measured forward. Depending on the side of the start crossing, the
        // two ends are swapped instead of reversing the walk.
        if (!NodeSideChecker.chjj(fromCrossing)) {
            return PathLengthCalculator2.chkp(polygon, CrossingPointIndex.chip(toCrossing),
                new ScaledPoint(EdgeCoordinateReader2.chhv(upperEdge), PointYAccess.chkn(toCrossing), 0L),
                CrossingPointIndex.chip(fromCrossing),
                new ScaledPoint(EdgeCoordinateReader2.chhv(lowerEdge), PointYAccess.chkn(fromCrossing), 0L),
                true);
        }

        return PathLengthCalculator2.chkp(polygon, CrossingPointIndex.chip(fromCrossing),
            new ScaledPoint(EdgeCoordinateReader2.chhv(lowerEdge), PointYAccess.chkn(fromCrossing), 0L),
            CrossingPointIndex.chip(toCrossing),
            new ScaledPoint(EdgeCoordinateReader2.chhv(upperEdge), PointYAccess.chkn(toCrossing), 0L),
            true);
    }

    private static double SumPathLength(List<ScaledPoint> polygon, int startIndex, ScaledPoint startPoint,
        int endIndex, ScaledPoint endPoint, bool forward) {
        // Backward length equals the forward length with the ends swapped, so it is delegated.
        if (!forward) {
            return PathLengthCalculator2.chkp(polygon, endIndex, endPoint, startIndex, startPoint, true);
        }

        var length = ConstantProvider.NumericConstants(7);
        var previous = startPoint;
        // Sums startPoint to the vertex at startIndex, then each vertex up to but excluding
        // endIndex, then the last vertex to endPoint. If startIndex equals endIndex, it is just
        // the straight distance.
        for (var index = startIndex; index != endIndex; index = (index + 1) % polygon.Count) {
            var point = polygon[index];
            length += PointDistanceCalculator.chkr(previous, point);
            previous = point;
        }

        return length + PointDistanceCalculator.chkr(previous, endPoint);
    }

    /// <summary>
    /// A link whose own mark is None clears the mark on the crossing it points to, so both ends of
    /// a link agree.
    /// </summary>
    private static void RelinkNeighbours(InfillEdge2 edge) {
        for (var index = 0; index < EdgeGroupAccessor.chhz(edge).Count; index++) {
            var crossing = EdgeGroupAccessor.chhz(edge)[index];
            if (FirstLinkFlag.chkt(crossing) && CrossingMarkReader.chkd(crossing) == CrossingMark.None) {
                CrossingFirstMarkSetter.chjx(EdgeGroupAccessor.chhz(edge)[FirstLinkTarget.chkv(crossing)],
                    CrossingMark.None);
            }

            if (SecondLinkFlag.chkx(crossing) && CrossingSecondMarkReader.chkh(crossing) == CrossingMark.None) {
                CrossingSecondMarkSetter.chjz(EdgeGroupAccessor.chhz(edge)[SecondLinkTarget.chkz(crossing)],
                    CrossingMark.None);
            }
        }
    }

    /// <summary>
    /// Each boundary crossing's link into the next edge must be an interior crossing that links
    /// back to index j and shares its group and contour. Any mismatch throws.
    /// </summary>
    private static void ValidateLinkConsistency(List<InfillEdge2> edges) {
        for (var i = 0; i + 1 < edges.Count; i++) {
            var edge = edges[i];
            var nextEdge = edges[i + 1];
            for (var j = 0; j < EdgeGroupAccessor.chhz(edge).Count; j++) {
                var crossing = EdgeGroupAccessor.chhz(edge)[j];
                if (NodeBoundaryFlag.chlb(crossing)) {
                    var linked = EdgeGroupAccessor.chhz(nextEdge)[SecondLinkTarget.chkz(crossing)];
                    if (!NodeInteriorFlag.chld(linked) ||
                        FirstLinkTarget.chkv(linked) != j ||
                        CrossingGroupReader.chjb(linked) != CrossingGroupReader.chjb(crossing) ||
                        CrossingEdgeIndex.chin(linked) != CrossingEdgeIndex.chin(crossing)) {
                        throw new InvalidOperationException(StringTable.GetFormatString(17233));
                    }
                }
            }
        }
    }

    private static double Distance2(ScaledPoint from, ScaledPoint to) {
        double dx = to.X - from.X;
        double dy = to.Y - from.Y;
        return Math.Sqrt(dx * dx + dy * dy);
    }

    private List<List<Segment>> GenerateInfillPaths(List<List<ScaledPoint>> contours, BoundingBox bounds,
        long lineSpacing, long minLength, double lineWidth, long tolerance, bool linkEnds, long linkDistance,
        bool alignToContour, long shift = 0L, bool reverse = false, bool adaptSpacing = true,
        bool clipToBounds = true) {
        try {
            return InfillGenerator.chlf(this, contours, bounds, lineSpacing, minLength, lineWidth, tolerance,
                linkEnds, linkDistance, alignToContour, shift, reverse, adaptSpacing, clipToBounds);
        }
        catch (InfillAbortException) {
            return new List<List<Segment>>();
        }
    }

    private List<List<Segment>> GenerateInfillCore(List<List<ScaledPoint>> contours, BoundingBox bounds,
        long lineSpacing, long minLength, double lineWidth, long tolerance, bool linkEnds, long linkDistance,
        bool alignToContour, long shift, bool reverse, bool adaptSpacing, bool clipToBounds) {
        var state = InfillStateFactory4.chlh();
        var result = new List<List<Segment>>();
        // Empty or null input, or a non-positive spacing or minimum length, yields an empty list,
        // not an exception.
        if (contours == null || contours.Count == 0 || bounds == null || lineSpacing <= 0 || minLength <= 0) {
            return result;
        }

        state.atbu = (lineWidth + ConstantProvider.NumericConstants(108)) * ConstantProvider.NumericConstants(38) /
                     ConstantProvider.NumericConstants(58);
        state.atbt = OffsetCalculator.cfoq(bounds);
        var surfaces = LoopBuilder.chlj(contours.Select(state.atbx).ToList(), -state.atbu, minLength, tolerance,
            reverse);
        // When these two counts match there is nothing to slice, and an empty result is returned.
        if (LayerAccessor.chhp(surfaces).Count == LoopPointCounter.chll(surfaces)) {
            return result;
        }

        var loopExtent = LoopExtentReader.chlp(LoopNodeSource.chln(surfaces));
        var spacing = alignToContour && adaptSpacing
            ? ExtentAligner.chlr(loopExtent.Item3 - loopExtent.Item1, lineSpacing)
            : lineSpacing;
        var box = SingletonHolder4305.bzcy(
            new ScaledPoint(SingletonHolder4265.bzcq(bounds).X - state.atbt.X,
                SingletonHolder4265.bzcq(bounds).Y - state.atbt.Y, 0L),
            new ScaledPoint(SingletonHolder4275.bzcs(bounds).X - state.atbt.X,
                SingletonHolder4275.bzcs(bounds).Y - state.atbt.Y, 0L));
        var extent = clipToBounds ? ExtentClipper.chlt(box) : loopExtent;
        if (!alignToContour || !adaptSpacing) {
            var origin = new ScaledPoint(0L, 0L, 0L);
            // C# % keeps the sign of the dividend, so a negative remainder is folded into [0,
            // spacing). For example, shift -3 with spacing 10 gives origin.X -7, while shift 13
            // gives -3.
            var remainder = shift % spacing;
            origin.X -= remainder >= 0 ? remainder : spacing + remainder;
            var alignedStart = origin.X + AlignmentHelper.chlv(extent.Item1 - origin.X, spacing) * spacing;
            // Only ever moves the start left, onto the shifted grid, so lines stay on the same
            // absolute positions whatever the extent.
            extent.Item1 = Math.Min(extent.Item1, alignedStart);
        }

        // Ceiling division, so a width of 25 with spacing 10 gives 3 lines. The checked cast
        // throws rather than wrapping when the count exceeds int.
        var lineCount = checked((int)((unchecked(extent.Item3 - extent.Item1) + spacing - 1) / spacing));
        var start = extent.Item1;
        if (alignToContour) {
            // Centres the first line half a spacing in, rounding up: spacing 5 offsets it by 3.
            start += (spacing + 1) / 2;
        }

        // Covers an empty or inverted extent, where the division gives zero or less.
        if (lineCount <= 0) {
            return result;
        }

        var slices = LoopSliceBuilder.chlx(surfaces, lineCount, start, spacing);
        LoopLinker.chlz(surfaces, slices, linkEnds, linkDistance);
        foreach (var chain in SegmentChainProvider.chmb(surfaces, slices, clipToBounds, reverse)) {
            // The inverse transform is created once and cached on the state, then reused for every
            // chain.
            Func<ScaledPoint, ScaledPoint> transform = state.InverseTransform ??
                                                        (state.InverseTransform = state.atby);
            var path = chain.Select(transform).ToList();
            PointListClearer.chmd(path);
            if (path.Count < 2) {
                continue;
            }

            var segments = new List<Segment>();
            for (var j = 0; j + 1 < path.Count; j++) {
                if (!SingletonHolder2635.byqb(path[j], path[j + 1])) {
                    var segment = SingletonHolder1305.byfv(path[j], path[j + 1]);
                    SelfInstanceHolder195.cbut(segment, true);
                    SelfInstanceHolder197.cbux(segment, true);
                    segments.Add(segment);
                }
            }

            // Chains whose points all collapse produce no segments and are left out of the result.
            if (segments.Count > 0) {
                result.Add(segments);
            }
        }

        return result;
    }

    /// <summary>
    /// Drops a path with fewer than two points left after clearing, or with exactly two points
    /// closer than the threshold. Longer paths are always kept.
    /// </summary>
    private static void PrunePolyline(List<List<ScaledPoint>> paths, List<ScaledPoint> points) {
        PointListClearer.chmd(points);
        if (points.Count >= 2) {
            if (points.Count != 2 ||
                !(PointDistanceCalculator.chkr(points[0], points[1]) < ConstantProvider.NumericConstants(2))) {
                return;
            }
        }

        paths.Remove(points);
    }

    private static bool TryFindStartPoint(List<InfillEdge2> edges, bool alternate, bool stepToNeighbour,
        out int edgeIndex, out int crossingIndex) {
        for (var i = 0; i < edges.Count; i++) {
            var edge = edges[i];
            // With alternate set, odd edges are scanned from the top down, giving a serpentine
            // start search.
            var ascending = !alternate || (i & 1) == 0;
            var crossings = EdgeGroupAccessor.chhz(edge);
            for (var j = 0; j < crossings.Count; j++) {
                var index = ascending ? j : crossings.Count - j - 1;
                var crossing = crossings[index];
                if (!NodeStateChecker.chnl(crossing)) {
                    continue;
                }

                // A crossing for which chjj is false takes its parity from the crossing before it.
                var parity = NodeSideChecker.chjj(crossing)
                    ? NodeParityReader.chmz(crossing)
                    : NodeParityReader.chmz(crossings[index - 1]);
                if (parity) {
                    continue;
                }

                edgeIndex = i;
                // If the neighbouring crossing is out of range or is not an endpoint, the search
                // continues instead of failing.
                if (stepToNeighbour) {
                    var neighbour = index + (NodeSideChecker.chjj(crossing) ? 1 : -1);
                    if (neighbour < 0 || neighbour >= crossings.Count ||
                        !EndpointChecker.chjh(crossings[neighbour])) {
                        continue;
                    }

                    crossingIndex = neighbour;
                }
                else {
                    crossingIndex = index;
                }

                return true;
            }
        }

        // On failure, crossingIndex is -1, and callers must check the return value before
        // indexing.
        edgeIndex = 0;
        crossingIndex = -1;
        return false;
    }

    private static bool CanLinkToNeighbour(List<InfillEdge2> edges, int edgeIndex, int crossingIndex, bool upward) {
        var crossing = EdgeGroupAccessor.chhz(edges[edgeIndex])[crossingIndex];
        if (upward ? SecondLinkFlag.chkx(crossing) : FirstLinkFlag.chkt(crossing)) {
            return false;
        }

        var targetIndex = upward ? NodeFirstIndexReader.chmn(crossing) : NodeSecondIndexReader.chml(crossing);
        if (targetIndex < 0) {
            return false;
        }

        var neighbourIndex = edgeIndex + (upward ? 1 : -1);
        if (neighbourIndex < 0 || neighbourIndex >= edges.Count) {
            return false;
        }

        var neighbour = edges[neighbourIndex];
        var target = EdgeGroupAccessor.chhz(neighbour)[targetIndex];
        // The target must be strictly inside the neighbour's list, so that its partner at
        // targetIndex plus or minus 1 exists.
        if (!EndpointChecker.chjh(target) || targetIndex <= 0 ||
            targetIndex + 1 >= EdgeGroupAccessor.chhz(neighbour).Count) {
            return false;
        }

        var partner = EdgeGroupAccessor.chhz(neighbour)[NodeSideChecker.chjj(target)
            ? targetIndex - 1
            : targetIndex + 1];
        // The partner must be a non-endpoint on the same side, or the link would cross a gap.
        if (EndpointChecker.chjh(partner) || NodeSideChecker.chjj(partner) != NodeSideChecker.chjj(target)) {
            return false;
        }

        if ((upward ? CrossingSecondMarkReader.chkh(crossing) : CrossingMarkReader.chkd(crossing)) !=
            CrossingMark.Open) {
            return false;
        }

        // Going up, the bridge flag is checked on this crossing; going down, it is checked on the
        // target.
        if (upward ? NodeBridgeChecker.chnn(crossing) : NodeBridgeChecker.chnn(target)) {
            return false;
        }

        return !(NodeSideChecker.chjj(target)
            ? NodeParityReader.chmz(target)
            : NodeParityReader.chmz(EdgeGroupAccessor.chhz(neighbour)[targetIndex - 1]));
    }

    private static void CollectBoundaryPoints(EndpointSurfaces surfaces, List<InfillEdge2> edges, int edgeIndex,
        int crossingIndex, int targetIndex, List<ScaledPoint> output, bool upward) {
        var crossing = EdgeGroupAccessor.chhz(edges[edgeIndex])[crossingIndex];
        var neighbourIndex = edgeIndex + (upward ? 1 : -1);
        var neighbour = edges[neighbourIndex];
        var target = EdgeGroupAccessor.chhz(neighbour)[targetIndex];
        // The contour is walked forward only when the crossing's side matches the direction of
        // travel.
        var sameSide = NodeSideChecker.chjj(crossing) == upward;
        NodeLinkWriter.chnp(LayerAccessor.chhp(surfaces)[CrossingEdgeIndex.chin(crossing)],
            CrossingPointIndex.chip(crossing), CrossingPointIndex.chip(target), output, sameSide);
        PointListAppender.chmt(output, PointSourceResolver.chmj(neighbour, targetIndex));
    }

    private static void EmitBoundaryPath(EndpointSurfaces surfaces, InfillEdge2 edge, int fromIndex, int toIndex,
        List<ScaledPoint> output, bool forward) {
        var fromCrossing = EdgeGroupAccessor.chhz(edge)[fromIndex];
        var toCrossing = EdgeGroupAccessor.chhz(edge)[toIndex];
        NodeLinkWriter.chnp(LayerAccessor.chhp(surfaces)[CrossingEdgeIndex.chin(fromCrossing)],
            CrossingPointIndex.chip(fromCrossing), CrossingPointIndex.chip(toCrossing), output, forward);
        PointListAppender.chmt(output, PointSourceResolver.chmj(edge, toIndex));
    }

    private static void AppendPointRange(List<ScaledPoint> polygon, int startIndex, int endIndex,
        List<ScaledPoint> output, bool forward) {
        if (forward) {
            for (var index = startIndex; index != endIndex; index = (index + 1) % polygon.Count) {
                PointListAppender.chmt(output, polygon[index]);
            }

            return;
        }

        // The backward walk steps before it appends, so startIndex is skipped and endIndex is
        // included. The forward walk is the other way round. Callers rely on this asymmetry to
        // avoid emitting a shared vertex twice.
        var current = startIndex;
        while (current != endIndex) {
            current = current == 0 ? polygon.Count - 1 : current - 1;
            PointListAppender.chmt(output, polygon[current]);
        }
    }
}

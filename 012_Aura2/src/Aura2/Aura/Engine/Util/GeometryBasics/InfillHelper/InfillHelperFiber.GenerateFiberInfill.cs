/*
 * Builds fiber infill for one set of polygons and returns fiber polygons, clipped lines and
 * stitching layers. GenerateFiberInfill shifts all input geometry so the outer bounding box
 * minimum sits at the origin, and works in that frame. It generates hatch lines, splits them with
 * one shared filter closure into stitching lines and connection candidates, and then builds nodes
 * and paths from the connections. Every output is shifted back by the same vector before it is
 * returned. The static Offset helpers do the shifting, and HasAnotherLineIntersection tests
 * connections for shared endpoints.
 */
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperFiber
    {
        /// <summary>
        /// When no connections are found, the first tuple item is null and only clipped stitching
        /// lines are returned. Otherwise all three items are filled, in the caller's coordinates.
        /// </summary>
        private (List<PolygonFiber> Polygons, List<Segment> Lines, List<List<List<ScaledPoint>>> Stitching) GenerateFiberInfill(
            double hatchHeight,
            List<List<ScaledPoint>> polygons,
            BoundingBox outerBoundingBox,
            in FiberInfillData data,
            int sparseCount,
            int badData = 0,
            long randomSeed = 0L,
            List<List<List<ScaledPoint>>> stitchingPolygons = null)
        {
            // The closure's ardt is set at 46, before either Where call. Both lists are built with
            // ToList, so they read that value straight away.
            var segmentFilter = new IndexClosure();
            arbf.ThrowIfCancellationRequested();

            var master = outerBoundingBox.Min;
            // For example, a box minimum of (10, -5) gives a shift of (-10, 5), so the point (12,
            // 3) becomes (2, 8). Adding master at the end restores (12, 3). Z is never shifted.
            var infillMaster = new ScaledPoint(-master.X, -master.Y, 0);

            var shiftedHatchingPolygons = OffsetPolylines(polygons, infillMaster);

            // Determine whether to use default or provided stitching polygons
            var stitchPolys = (stitchingPolygons != null) ? stitchingPolygons : new List<List<List<ScaledPoint>>>(1) { polygons };

            // With no stitching polygons passed, the hatch polygons themselves form the single
            // stitching layer.
            var shiftedStitchingPolygons = OffsetLayers(stitchPolys, infillMaster);

            // Prepare the infill bounding box
            var infillBoundingBox = new BoundingBox(outerBoundingBox.LeftTop() + infillMaster, outerBoundingBox.RightBottom() + infillMaster);

            // Hatch segments are kept one list per polygon, while stitching segments from all
            // layers are flattened into one list.
            var hatchingSegments = shiftedHatchingPolygons.Select(DelegateCache.ComparisonDelegates.FirstSegment).ToList();
            var stitchingSegments = shiftedStitchingPolygons
                .SelectMany(DelegateCache.ComparisonDelegates.FirstSegment)
                .Select(DelegateCache.ComparisonDelegates.FirstOfSegments)
                .ToList();

            // Create the hatching lines
            var lines = LineGenerator.cfow(arbe, shiftedHatchingPolygons, infillBoundingBox, sparseCount, hatchHeight, 0, FiberLengthCalculator.cfkg(in data), badData, randomSeed);
            InfillResultApplier.cfkk(arbe, lines);

            segmentFilter.ardt = InfillBoundaryBuilder.cfkq(in data);
            // The two predicates of the same closure split the one line set into stitching lines
            // and connection candidates.
            var stitchingLines = lines.Where(segmentFilter.ardu).ToList();
            // The list is passed by ref, so ClearSegments may replace it.
            ConnectionWriter.ClearSegments(arbe, ref stitchingLines, hatchingSegments);

            var connectionLines = lines.Where(segmentFilter.ardv).ToList();
            var connections = ConnectionBuilder.cfku(arbe, connectionLines, sparseCount);

            // Without connections there are no paths, so only the stitching lines are clipped and
            // returned.
            if (!connections.Any())
            {
                var clippedLines = new List<Segment>();

                foreach (var stitchingLine in stitchingLines)
                {
                    arbf.ThrowIfCancellationRequested();

                    // stitchingSegments does not change inside the loop, so an empty list ends it
                    // at once and clippedLines stays empty.
                    if (stitchingSegments.Count == 0)
                        break;

                    // A line goes on only if bygd gives at least constant 9. Each piece produced
                    // from it must then exceed that value strictly.
                    if (SingletonHolder1345.bygd(stitchingLine) >= ConstantProvider.GetConstant(9))
                    {
                        var (leftIntercept, rightIntercept) = SegmentSplitter2.cfoy(this, stitchingLine, stitchingSegments, InfillRadiusCalculator.cflq(in data));

                        if (leftIntercept != null && SingletonHolder1345.bygd(leftIntercept) > ConstantProvider.GetConstant(9))
                        {
                            clippedLines.Add(leftIntercept);
                        }

                        if (rightIntercept != null && SingletonHolder1345.bygd(rightIntercept) > ConstantProvider.GetConstant(9))
                        {
                            clippedLines.Add(rightIntercept);
                        }
                    }
                }

                // The third item holds the polygons as passed in. They were never shifted, so no
                // offset is applied to them.
                return (null, OffsetSegments(clippedLines, master), new List<List<List<ScaledPoint>>> { polygons });
            }

            // The int cast truncates toward zero. For example, a product of 7.9 gives 7 nodes.
            var nodeCount = (int)(sparseCount * ConstantProvider.NumericConstants(110));
            var nodes = InfillNodeFactory.cfkw(this, connections, hatchingSegments, nodeCount);

            // Generate the fiber paths
            var (pathNodeLines, pathLines) = PathConnector.BuildPathNodes(this, nodes, InfillMinimumCalculator.cfle(in data), sparseCount);

            var fiberPolygons = new List<PolygonFiber>();
            var fiberLines = new List<Segment>();

            foreach (var pathNodeLine in pathNodeLines)
            {
                arbf.ThrowIfCancellationRequested();

                // Paths with no typed segments add neither lines nor a polygon.
                var typedSegments = PathSegmentTyper.cflm(this, pathNodeLine);

                if (typedSegments.Any())
                {
                    var lineSegments = typedSegments
                        .Where(DelegateCache.ComparisonDelegates.IsLineType)
                        .Select(DelegateCache.ComparisonDelegates.SegmentOfTuple)
                        .ToList();

                    if (lineSegments.Any())
                    {
                        // Only segments that IsLineType accepts also go to fiberLines, which feed
                        // the layer building at 118.
                        fiberLines.AddRange(lineSegments);
                    }

                    var pathSegments = typedSegments.Select(DelegateCache.ComparisonDelegates.SegmentOfPair).ToList();
                    // Last cannot fail here, because typedSegments was checked non-empty and
                    // pathSegments has the same count.
                    var lastSegment = pathSegments.Last();
                    var linkedLines = LineLinker.cflg(this, shiftedHatchingPolygons, lastSegment);

                    // Each fiber polygon combines all of the path's segments with the lines that
                    // LineLinker links to its final segment.
                    fiberPolygons.Add(SingletonHolder1335.bygb(pathSegments, linkedLines, null, null));
                }
            }

            // Fiber lines are grouped with the fiber length from the data plus constant 77, and
            // with constant 2.
            var fiberLayers = LayerBuilder.cflo(fiberLines, FiberLengthCalculator.cfkg(in data) + ConstantProvider.GetConstant(77), ConstantProvider.GetConstant(2));

            var stitching = Holder2012.caco(shiftedHatchingPolygons, fiberLayers, ConstantProvider.GetConstant(2), true);

            // Path lines are cleared against the hatch segments here. The stitching lines were
            // already cleared at 48, so they are appended only afterwards.
            ConnectionWriter.ClearSegments(arbe, ref pathLines, hatchingSegments);
            pathLines.AddRange(stitchingLines);

            var resultLines = new List<Segment>();

            foreach (var pathLine in pathLines)
            {
                arbf.ThrowIfCancellationRequested();

                // As at 61, an empty stitchingSegments list ends the loop and leaves resultLines
                // empty.
                if (stitchingSegments.Count == 0)
                    break;

                if (SingletonHolder1345.bygd(pathLine) >= ConstantProvider.GetConstant(9))
                {
                    var (leftIntercept, rightIntercept) = SegmentSplitter2.cfoy(this, pathLine, stitchingSegments, InfillRadiusCalculator.cflq(in data));

                    if (leftIntercept != null && SingletonHolder1345.bygd(leftIntercept) > ConstantProvider.GetConstant(9))
                    {
                        resultLines.Add(leftIntercept);
                    }

                    if (rightIntercept != null && SingletonHolder1345.bygd(rightIntercept) > ConstantProvider.GetConstant(9))
                    {
                        resultLines.Add(rightIntercept);
                    }
                }
            }

            // All three results are shifted back by master, which undoes the earlier shift by its
            // negation.
            return (OffsetPolygons(fiberPolygons, master), OffsetSegments(resultLines, master), OffsetLayers(stitching, master));
        }

        private static List<List<ScaledPoint>> OffsetPolylines(List<List<ScaledPoint>> polygons, ScaledPoint shiftVector)
            => polygons.Select(poly => poly.Select(p => new ScaledPoint(p.X + shiftVector.X, p.Y + shiftVector.Y, p.Z)).ToList()).ToList();

        /// <summary>
        /// The GroupFilter is created before the null check. A null input gives null, an input for
        /// which TrueAny is false gives a new empty list, and otherwise the kept groups are copied.
        /// </summary>
        private static List<List<List<ScaledPoint>>> FilterGroupsByPath(List<List<List<ScaledPoint>>> groups, List<List<ScaledPoint>> polylines)
        {
            var filter = new GroupFilter { Polylines = polylines };

            if (groups == null)
            {
                return null;
            }

            if (!groups.TrueAny())
            {
                return new List<List<List<ScaledPoint>>>();
            }

            return groups.Where(filter.areb).Select(DelegateCache.ComparisonDelegates.CopyPolylines).ToList();
        }

        private static List<Segment> ClipSegments(List<Segment> segments, List<List<List<ScaledPoint>>> layers)
        {
            // A null or empty segment list, or layers for which TrueAny is false, gives an empty
            // list. Otherwise the results of ared over all layers are flattened.
            var collector = new SegmentCollector { arec = segments };

            if (collector.arec != null && collector.arec.Count != 0 && layers.TrueAny())
            {
                return layers.SelectMany(collector.ared).ToList();
            }

            return new List<Segment>();
        }

        private static List<List<List<ScaledPoint>>> OffsetLayers(
            List<List<List<ScaledPoint>>> polygons,
            ScaledPoint shiftVector) => polygons.Select(poly => poly.Select(p => p.Select(t =>
                    new ScaledPoint(t.X + shiftVector.X, t.Y + shiftVector.Y, t.Z)).ToList()).ToList()).ToList();

        private static List<Segment> OffsetSegments(IEnumerable<Segment> lines, ScaledPoint shiftVector)
        {
            // A null input gives an empty list, so callers never receive null from this method.
            if (lines is null)
            {
                return new();
            }

            return lines.Select(line =>
             new Segment(new ScaledPoint(line.First.X + shiftVector.X, line.First.Y + shiftVector.Y, line.First.Z),
                                 new ScaledPoint(line.Second.X + shiftVector.X, line.Second.Y + shiftVector.Y, line.Second.Z)))
                        .ToList();
        }

        /// <summary>
        /// Each polygon is rebuilt from its shifted PolyLines, and the constructor gets null as its
        /// second argument in place of the original's value.
        /// </summary>
        private static List<PolygonFiber> OffsetPolygons(IEnumerable<PolygonFiber> polygons, ScaledPoint shiftVector)
                   => polygons.Select(poly => new PolygonFiber(poly.PolyLines.Select(line =>
                       new Segment(new ScaledPoint(line.First.X + shiftVector.X, line.First.Y + shiftVector.Y, line.First.Z),
                                   new ScaledPoint(line.Second.X + shiftVector.X, line.Second.Y + shiftVector.Y, line.Second.Z)))
                       .ToList(), null)).ToList();

        public InfillNode CreateNewNode(Segment segment)
        {
            var node = new InfillNode();
            // The segment is added through NodeLineAdder.cfps to a new, otherwise empty node.
            NodeLineAdder.cfps(node, segment);
            return node;
        }

        /// <summary>
        /// Only exact endpoint equality counts, so segments that cross at interior points are not
        /// reported. If either list is empty, the result is false.
        /// </summary>
        public bool HasAnotherLineIntersection(List<Segment> linesConnections, List<Segment> linesForCheck)
        {
            arbf.ThrowIfCancellationRequested();

            foreach (var line in linesForCheck)
            {
                arbf.ThrowIfCancellationRequested();

                foreach (var lineConnection in linesConnections)
                {
                    // Cancellation is checked on every pair, because the loop is nested over both
                    // lists.
                    arbf.ThrowIfCancellationRequested();

                    var leftPoint = line.First;
                    var rightPoint = line.Second;
                    var connectLeft = lineConnection.First;
                    var connectRight = lineConnection.Second;

                    // Lines that share an endpoint count as touching
                    if (connectRight == leftPoint || connectLeft == leftPoint ||
                        connectRight == rightPoint || connectLeft == rightPoint)
                    {
                        // The method returns on the first shared endpoint, so later pairs are not
                        // examined.
                        return true;
                    }
                }
            }
            return false;
        }
    }
}

/*
 * Turns layer path data into lists of infill segments. GenerateInfillLines checks its inputs,
 * derives a line-count bound and a margin, and builds two parallel lists of chain-point rows, then
 * relinks and sorts them. BuildChainNodes groups runs of one-to-one linked points into nodes, and
 * ConnectNodeEdges wires those nodes into a directed graph. ComputeInfillPaths runs repeated
 * randomized passes over the graph and keeps the shortest loop set it finds, which ChainJoiner
 * then appends to the output grid. Every early exit returns the same empty, non-null list.
 */
using Aura2.Geometry;
using g3;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        /// <summary>
        /// Each failure along the pipeline returns returnGrid as it stands, so the caller gets an
        /// empty list rather than an exception.
        /// </summary>
        private List<List<Segment>> GenerateInfillLines(IReadOnlyList<List<List<ScaledPoint>>> rawData, IReadOnlyList<List<List<ScaledPoint>>> bakedData, BoundingBox boundaries, long layerNumber, long lineCount, double drawingFlow, long density)
        {
            InfillState state = new();
            state.Value = density;
            double extrusionWidthMMquer = UnitConverter.ceua(lineCount);
            List<List<Segment>> returnGrid = new();

            // This guard runs before any derived arithmetic. Null or pathless data, a non-positive
            // layerNumber or a non-positive lineCount all end here.
            if (rawData is null || !rawData.Any(DelegateCache.Instance.HasAnyLayerPaths) || bakedData is null || !bakedData.Any(DelegateCache.Instance.HasAnyRegionPaths) || boundaries is null || layerNumber <= 0 || lineCount <= 0) return returnGrid;

            ScaledPoint minimumPoint = OffsetCalculator.cfoq(boundaries);

            // The width and height are the box extent between its two corner accessors, converted
            // with the same converter as the other lengths.
            double width = UnitConverter.ceua(SingletonHolder4275.bzcs(boundaries).X - SingletonHolder4265.bzcq(boundaries).X);
            double height = UnitConverter.ceua(SingletonHolder4275.bzcs(boundaries).Y - SingletonHolder4265.bzcq(boundaries).Y);
            double densitySafe = UnitConverter.ceua(Math.Abs(state.Value));

            // The bound is ceil((diagonal / constant + |density| + width) / width). For example, a
            // diagonal term of 18, density 0 and width 0.4 give ceil(18.4 / 0.4) = 46.
            long minimumLayerNumber = (long)Math.Ceiling((Math.Sqrt(width * width + height * height) / ConstantProvider.NumericConstants(3) + densitySafe + extrusionWidthMMquer) / extrusionWidthMMquer);
            // The margin grows linearly with drawingFlow, offset by one constant and scaled by the
            // ratio of two others.
            double suplementBoundsBefore = (drawingFlow + ConstantProvider.NumericConstants(108)) * ConstantProvider.NumericConstants(38) / ConstantProvider.NumericConstants(58);

            // With zero density the input lists pass through as they are. Otherwise each list is
            // filtered, projected through the state delegate, filtered again and copied into a new
            // list.
            IReadOnlyList<List<List<ScaledPoint>>> rawDataReversed = state.Value == 0 ? rawData : rawData.Where(DelegateCache.Instance.HasAnySectionPaths).Select(state.aszu).Where(DelegateCache.Instance.HasAnyIslandPaths).ToList();
            IReadOnlyList<List<List<ScaledPoint>>> bakedDataReversed = state.Value == 0 ? bakedData : bakedData.Where(DelegateCache.Instance.HasAnyBranchPaths).Select(state.aszv).Where(DelegateCache.Instance.HasAnyLoopPaths).ToList();

            (List<List<ChainPoint>> filteredInfill, List<List<ChainPoint>> filteredInfillPlusOne) = ChainBuilder.cgva(SurfaceConverter.cgsu(rawDataReversed), SurfaceConverter.cgsu(bakedDataReversed), UnitConverter.ceua(minimumPoint.X), UnitConverter.ceua(minimumPoint.Y), minimumLayerNumber, extrusionWidthMMquer, suplementBoundsBefore, ConstantProvider.GetConstant(18), lineCount, false);

            if (!ResetChainLinks(filteredInfill, filteredInfillPlusOne)) return returnGrid;

            // Rows are sorted in place. BuildChainNodes walks them in this order, so node indices
            // follow the sorted order.
            foreach (List<ChainPoint> sort in filteredInfill) sort.Sort(DelegateCache.Instance.CompareByKey);

            List<ChainNode> gridLines = BuildChainNodes(filteredInfill);
            if (gridLines.Count == 0) return returnGrid;

            ConnectNodeEdges(gridLines, filteredInfill);

            List<ContourLoop> contourLoops = ComputeInfillPaths(gridLines);
            ChainJoiner.cgvy(this, contourLoops, minimumPoint, returnGrid);
            return returnGrid;
        }
        /// <summary>
        /// Requires both collections to have the same row count. Each point is updated from its
        /// looked-up partner; if a lookup returns null, the method stops, and points processed
        /// before that keep their updates.
        /// </summary>
        private static bool ResetChainLinks(IReadOnlyList<List<ChainPoint>> filteredInfill, IReadOnlyList<List<ChainPoint>> filteredInfillPlusOne)
        {
            if (filteredInfill.Count != filteredInfillPlusOne.Count) return false;
            for (int index = 0; index < filteredInfill.Count; index++)
            {
                foreach (ChainPoint infillLine in filteredInfill[index])
                {
                    ChainPoint? nextLine = ChainPointLookup.cgwa(infillLine);
                    if (nextLine is null) return false;
                    ChainPointLinker.cgwe(infillLine, ChainPointHasher.cgwc(nextLine));
                    ChainPointSetter.cgwi(infillLine, ChainPointReverser.cgwg(nextLine));
                }
            }
            return true;
        }
        /// <summary>
        /// A chain starts at each unflagged point. It grows while the link stays one-to-one: the
        /// current point has exactly one neighbour, that neighbour's bucket holds exactly the
        /// current point, and the neighbour is unflagged. Flagging each point as it joins gives
        /// every point a single node.
        /// </summary>
        private static List<ChainNode> BuildChainNodes(List<List<ChainPoint>> filteredInfillPlusOneSorted)
        {
            ChainPoint? inSeriesLine = null;
            int sortNumber = 0;
            List<ChainNode> gridLines = new();
            for (int sortIndex = 0; sortIndex < filteredInfillPlusOneSorted.Count; sortIndex++)
            foreach (ChainPoint infillLine in filteredInfillPlusOneSorted[sortIndex])
            {
                if (ChainPointFlagReader.cgwk(infillLine)) continue;
                ChainNode gridLine = ChainNodeFactory.cgwm();

                inSeriesLine = infillLine;
                ChainPointFlagWriter.cgwo(inSeriesLine, true);
                ChainNodeAttacher.cgwq(inSeriesLine, gridLine);
                NodeEdgeAccessor.cgvo(gridLine).Add(inSeriesLine);
                // sortNumber only caps the chain length and never indexes a row. With 5 rows and a
                // start in row 3, only sortNumber 4 runs, so the node holds at most two points.
                for (sortNumber = sortIndex + 1; sortNumber < filteredInfillPlusOneSorted.Count; sortNumber++)
                {
                    List<ChainPoint> nextLines = ChainPointNeighbours.cgws(inSeriesLine);
                    if (nextLines.Count != 1) break;
                    ChainPoint nextLine = nextLines[0];
                    if (ChainPointBucket.cgwu(nextLine).Count != 1) break;
                    if (!ReferenceEquals(ChainPointBucket.cgwu(nextLine)[0], inSeriesLine)) break;
                    if (ChainPointFlagReader.cgwk(nextLine)) break;
                    ChainPointFlagWriter.cgwo(nextLine, true);
                    ChainNodeAttacher.cgwq(nextLine, gridLine);
                    NodeEdgeAccessor.cgvo(gridLine).Add(nextLine);
                    inSeriesLine = nextLine;
                }
                ChainNodeFinalizer.cgww(gridLine);
                // A node's index equals its position in gridLines, which the graph code can use as
                // an array slot.
                ChainNodeIndexer.cgwy(gridLine, gridLines.Count);
                gridLines.Add(gridLine);
            }
            return gridLines;
        }
        /// <summary>
        /// Incoming edges come from the nodes that own the points in the first point's bucket.
        /// Outgoing edges go to the nodes that own the last point's neighbours. Distinct and
        /// OrderBy keep each side free of repeats and in a fixed order.
        /// </summary>
        private static void ConnectNodeEdges(IReadOnlyList<ChainNode> gridLineGrid, IReadOnlyList<List<ChainPoint>> filteredInfillPlusOneSorted)
        {
            foreach (ChainNode lineGridLine in gridLineGrid)
            {
                ChainPoint firstLine = NodeEdgeAccessor.cgvo(lineGridLine)[0];
                if (ChainNodeDegreeReader.cgxa(firstLine) > 0)
                {
                    foreach (ChainNode node in ChainPointBucket.cgwu(firstLine).Select(DelegateCache.Instance.ToWallTrack).Where(DelegateCache.Instance.IsNotNullTrack).Distinct().OrderBy(DelegateCache.Instance.GetTrackOrder))
                    {
                        NodeEdgeWriter.cgxe(NodeOutgoingReader.cgxc(node), lineGridLine);
                        NodeEdgeWriter.cgxe(NodeIncomingReader.cgxg(lineGridLine), node);
                    }
                }
                List<ChainPoint> infillLines = NodeEdgeAccessor.cgvo(lineGridLine);
                ChainPoint lastLine = infillLines[infillLines.Count - 1];
                // Outgoing edges are skipped when the degree value plus one reaches the number of
                // rows.
                if (ChainNodeDegreeReader.cgxa(lastLine) + 1 < filteredInfillPlusOneSorted.Count)
                {
                    foreach (ChainNode node in ChainPointNeighbours.cgws(lastLine).Select(DelegateCache.Instance.ToWallTrackFallback).Where(DelegateCache.Instance.IsNotNullTrackFallback).Distinct().OrderBy(DelegateCache.Instance.GetTrackOrderFallback))
                    {
                        NodeEdgeWriter.cgxe(NodeOutgoingReader.cgxc(lineGridLine), node);
                        NodeEdgeWriter.cgxe(NodeIncomingReader.cgxg(node), lineGridLine);
                    }
                }
            }
        }

        private static List<ContourLoop> ComputeInfillPaths(IReadOnlyList<ChainNode> gridLines)
        {
            int[] trackCounts = gridLines.Select(DelegateCache.Instance.GetTrackCountWithOffset).ToArray();
            List<ChainNode> singleTrackNodes = gridLines.Where(DelegateCache.Instance.HasSingleTrackEntry).ToList();

            // The context holds the spacing. Its stored value is a constant divided by the
            // computed spacing.
            InfillContext context = SpacingFactory.cgxi(gridLines, ConstantProvider.NumericConstants(16));
            double spacing = SpacingCalculator2.cgxk(gridLines, singleTrackNodes, trackCounts, context);
            SpacingWriter.cgxm(context, ConstantProvider.NumericConstants(76) / spacing);
            // The generator is seeded from a fixed constant, so identical input yields the same
            // sequence of candidates.
            MersenneTwister random = SeedFactory.cgxo((ulong)ConstantProvider.GetConstant(211));

            List<ContourLoop> bestLoops = new();
            // Because the comparison is strict, a candidate must beat this starting length to
            // become the best.
            double bestLength = ConstantProvider.NumericConstants(52);
            int attempt = 0;
            // Each iteration tries at most one candidate per node, capped by a constant.
            int runCount = Math.Min(gridLines.Count, ConstantProvider.GetConstant(2));

            // The search ends at the iteration cap, or once enough consecutive iterations pass
            // without improvement, because attempt resets to zero only on improvement.
            for (int iteration = 0; iteration < ConstantProvider.GetConstant(89) && attempt < ConstantProvider.GetConstant(18); iteration++)
            {
                bool improved = false;
                List<ContourLoop> loops = new();
                for (int run = 0; run < runCount; run++)
                {
                    List<ContourLoop> candidate = InfillSegmentSource.cgxq(gridLines, singleTrackNodes, trackCounts, context, random);
                    double length = SegmentLengthCalculator.cgxs(candidate, context);
                    if (length < bestLength)
                    {
                        bestLength = length;
                        // On improvement, the new candidate is kept as best and the displaced best
                        // becomes the candidate. The loops reinforced below are always the
                        // current best.
                        List<ContourLoop> previousBest = bestLoops;
                        bestLoops = candidate;
                        // A candidate whose length equals this constant ends the search at once,
                        // before any reinforcement.
                        if (length == ConstantProvider.NumericConstants(7)) return bestLoops;
                        candidate = previousBest;
                        improved = true;
                    }
                    // If no candidate has improved yet, this is the initial empty list and the
                    // reinforcement loop does nothing.
                    loops = bestLoops;
                }
                // For n best loops, the edges between the n - 1 consecutive pairs are updated.
                for (int index = 0; index + 1 < loops.Count; index++)
                {
                    InfillEdge edge = InfillSegmentFactory.cgxu(context, LoopSegmentSource.cgvm(loops[index]), LoopDirectionTest.cgvk(loops[index]), LoopSegmentSource.cgvm(loops[index + 1]), LoopDirectionTest.cgvk(loops[index + 1]));
                    // The new weight is a constant times the old weight plus a reward. Because the
                    // reward is inversely related to bestLength, shorter best sets strengthen
                    // their links more.
                    SegmentWeightWriter.cgxy(edge, ConstantProvider.NumericConstants(87) * SegmentWeightReader.cgxw(edge) + ConstantProvider.NumericConstants(76) / (bestLength + ConstantProvider.NumericConstants(10)));
                }
                attempt = improved ? 0 : attempt + 1;
            }
            return bestLoops;
        }
    }
}

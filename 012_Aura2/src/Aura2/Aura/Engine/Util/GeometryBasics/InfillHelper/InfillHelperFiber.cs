/*
 * Turns island outlines into fiber paths and plain segments for one layer, checking a shared
 * cancellation token between steps. The multi-island GetSolidInfill runs the single-island
 * overload for each island and merges the non-empty results. The single-island path filters out
 * small holes, builds hatch segments through the shared InfillHelperUtil and resamples them. It
 * then either hands off to BuildSolidInfillPart or builds bulged fiber paths itself. Both routes
 * split segments into supported sets, turn them into nodes and paths, and wrap each path with a
 * connection path into a PolygonFiber.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Geometry;


namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperFiber
    {
        private readonly InfillHelperUtil _infillHelperUtil;
        /// <summary>
        /// Stays at its default, which is never cancelled, unless it is set through
        /// WithCancellation, so every ThrowIfCancellationRequested call below does nothing on such
        /// instances.
        /// </summary>
        private readonly CancellationToken _cancellationToken;

        protected InfillHelperFiber() { }

        public InfillHelperFiber(InfillHelperUtil infillHelperUtil)
        {
            _infillHelperUtil = infillHelperUtil;
        }

        private InfillHelperFiber(InfillHelperUtil infillHelperUtil, CancellationToken cancellationToken)
        {
            _infillHelperUtil = infillHelperUtil;
            _cancellationToken = cancellationToken;
        }

        /// <summary>
        /// Throws at once if the token is already cancelled. A token that can never be cancelled,
        /// such as CancellationToken.None, gives back this same instance; otherwise a new instance
        /// shares the same util and carries the token.
        /// </summary>
        public InfillHelperFiber WithCancellation(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            return cancellationToken.CanBeCanceled
                ? new InfillHelperFiber(_infillHelperUtil, cancellationToken)
                : this;
        }

        /// <summary>
        /// Virtual, so a subclass can replace the per-layer entry point. SelectCenterline picks
        /// each island's own centerline. A null or empty result from an island is skipped, so both
        /// returned lists are non-null even when no island yields anything.
        /// </summary>
        public virtual (List<PolygonFiber> polygonFiber, List<Segment> segments) GetSolidInfill(List<List<List<ScaledPoint>>> islands, BoundingBox partBoundingBox, in SolidFiberInfillData solidFiberFiberData, int macroLayerNumber, List<List<List<ScaledPoint>>> plasticCenterlineSurface = null)
        {
            _cancellationToken.ThrowIfCancellationRequested();
            List<Segment> bulgingSquares = new List<Segment>();
            List<PolygonFiber> bulgedPolygons = new List<PolygonFiber>();

            foreach (List<List<ScaledPoint>> island in islands)
            {
                _cancellationToken.ThrowIfCancellationRequested();
                (List<PolygonFiber> bulgedPolygon, List<Segment> bulgingLines) = GetSolidInfill(island, partBoundingBox, solidFiberFiberData, macroLayerNumber, SelectCenterline(plasticCenterlineSurface, island));

                if (bulgedPolygon != null)
                {
                    if (bulgedPolygon.Any())
                    {
                        bulgedPolygons.AddRange(bulgedPolygon);
                    }

                }

                if (bulgingLines != null)
                {
                    if (bulgingLines.Any())
                    {
                        bulgingSquares.AddRange(bulgingLines);
                    }

                }

            }
            return (bulgedPolygons, bulgingSquares);
        }

        public (List<PolygonFiber> polygonFiber, List<Segment> segments) GetSolidInfill(List<List<ScaledPoint>> island, BoundingBox partBoundingBox, in SolidFiberInfillData solidFiberFiberData, int macroLayerNumber, List<List<List<ScaledPoint>>> plasticCenterlineSurface = null)
        {
            _cancellationToken.ThrowIfCancellationRequested();

            // Worked example: thinness 4, thickness 3 and macro layer 2 give 24. These two ratios
            // are read directly from solidFiberFiberData, while the rest of the method reads them
            // from FiberLayerData.
            int halfOfEdgesPerSegment = solidFiberFiberData.FiberThinnessRatio * solidFiberFiberData.FiberThicknessRatio * macroLayerNumber;

            var islands = InfillHelperUtil.FilterSmallHoles(island, solidFiberFiberData.FiberLayerData.FiberThicknessRatio, 2, false);

            // The multi-island caller skips the (null, null) result returned here.
            if (islands == null || islands.Count == 0)
                return (null, null);

            var islandsSimplified = new List<List<Segment>>();
            foreach (var item in islands)
            {
                _cancellationToken.ThrowIfCancellationRequested();
                // The segment outlines of the contours are used later for overhang trimming and
                // node creation.
                islandsSimplified.Add(InfillHelperUtil.ConvertListSetToSegments(item, true, 1.0));
            }

            // Each result list contributes only its first segment, and an empty list contributes a
            // null entry through FirstOrDefault.
            List<Segment> solidInfillWithSubtraction = _infillHelperUtil.GeneralPolyInfill(islands, partBoundingBox, solidFiberFiberData.FiberLayerData.FiberThinnessRatio, 45, halfOfEdgesPerSegment,
                 0, 0, 0.5, 0
             ).Select(item => item.FirstOrDefault()).ToList();

            // Called before the branch so that both routes work on the same resampled list.
            _infillHelperUtil.Resample(solidInfillWithSubtraction);

            if (solidFiberFiberData.IsDefaultSolidInfill)
            {
                // When no centerline surface is given, the filtered island itself is the only
                // surface that SelectSegments checks against.
                return BuildSolidInfillPart(solidInfillWithSubtraction, islands, islandsSimplified, partBoundingBox, solidFiberFiberData, halfOfEdgesPerSegment, plasticCenterlineSurface ?? new() { islands });
            }

            int boundaryOrder = solidFiberFiberData.FiberLayerData.BoundaryOrder;

            List<Segment> borderSegments = solidInfillWithSubtraction.Where(item => item.Order == boundaryOrder).ToList();
            // Only borderSegments is trimmed here, and the segment sets are built from the inner
            // segments plus the trimmed border segments.
            _infillHelperUtil.RemoveOverhangingSegmentSets(ref borderSegments, islandsSimplified);
            var segmentSets = _infillHelperUtil.SplitIntoSegmentSetsBySupport(solidInfillWithSubtraction.Where(item => item.Order != boundaryOrder).Concat(borderSegments).ToList(), solidFiberFiberData.FiberLayerData.FiberThinnessRatio);

            // With no supported set there are no fibers, and the segment list returned is empty,
            // not null.
            if (!segmentSets.Any())
                return (null, new());

            // Node spacing is three fiber widths; for example, thinness 10 gives 30. The same
            // value feeds the V2 processing and the trimming below.
            int nodeSpacing = solidFiberFiberData.FiberLayerData.FiberThinnessRatio * 3;
            List<InfillNode> bulgedInfill = CreateInfillNodes(segmentSets, islandsSimplified, nodeSpacing);

            (List<List<PathNode>> bulgedPaths, List<Segment> allSubtractedSegmentsForIsland) = BuildPathNodes(bulgedInfill, 0, solidFiberFiberData.FiberLayerData.FiberThinnessRatio);

            // Each path becomes one segment list, and paths that yield no segments are dropped.
            List<List<Segment>> processedBulgedInfills = bulgedPaths.Select(item => _infillHelperUtil.ExtractPathNodeToSegments(item)).Where(item => item.Any()).ToList();

            var processedBulgedInfills2 = ProcessBulgedInfillsV2(processedBulgedInfills, segmentSets, islands, solidInfillWithSubtraction, nodeSpacing);
            // A non-null V2 result replaces all of the per-path lists with one combined list.
            if (processedBulgedInfills2 != null)
                processedBulgedInfills = new List<List<Segment>>() { processedBulgedInfills2 };

            // Only boundary-order segments that BuildPathNodes left over and that are not
            // fiber-marked are kept. Each one is then added as its own single-segment fiber
            // candidate.
            allSubtractedSegmentsForIsland = allSubtractedSegmentsForIsland.Where(item => item.Order == boundaryOrder && !item.IsFiberMarked).ToList();
            processedBulgedInfills.AddRange(allSubtractedSegmentsForIsland.Select(item => new List<Segment>() { item }));

            processedBulgedInfills = TrimInfillSegments(processedBulgedInfills, islands, solidInfillWithSubtraction, nodeSpacing);
            // After trimming, lists that are empty or consist only of fiber-marked segments are
            // discarded.
            processedBulgedInfills = processedBulgedInfills.Where(item => item.Count > 0 && !item.All(segment => segment.IsFiberMarked)).ToList();

            List<PolygonFiber> polygonFiber = new List<PolygonFiber>();


            foreach (var bulgedInfillsPerSegmentSet in processedBulgedInfills)
            {
                _cancellationToken.ThrowIfCancellationRequested();
                long sumOfTravelLength = bulgedInfillsPerSegmentSet.Sum(item => item.LengthExact);
                // Candidates whose total exact length is below MinimalTravelEase are dropped, and
                // each connection path starts from the candidate's last segment.
                if (sumOfTravelLength >= solidFiberFiberData.FiberLayerData.MinimalTravelEase)
                {
                    var lastEdgeEnd = bulgedInfillsPerSegmentSet.Last();
                    List<Segment> connection = GetConnectionPath(islands, lastEdgeEnd);
                    polygonFiber.Add(new PolygonFiber(bulgedInfillsPerSegmentSet, connection));
                }
            }

            // This route never returns plain segments.
            return (polygonFiber, new());

        }

        /// <summary>
        /// Unlike the bulged route, only inner segments form the supported sets here. The trimmed
        /// border segments go straight into the leftover solid infill.
        /// </summary>
        private (List<PolygonFiber> polygonFiber, List<Segment> segments) BuildSolidInfillPart(List<Segment> solidInfillSegments, List<List<ScaledPoint>> islands, List<List<Segment>> islandsSimplified, BoundingBox partBoundingBox, in SolidFiberInfillData solidFiberFiberData, int halfOfEdgesPerSegment, List<List<List<ScaledPoint>>> plasticCenterlineSurface)
        {
            _cancellationToken.ThrowIfCancellationRequested();

            int boundaryOrder = solidFiberFiberData.FiberLayerData.BoundaryOrder;

            List<Segment> borderSegments = solidInfillSegments.Where(item => item.Order == boundaryOrder).ToList();
            List<Segment> innerSegments = solidInfillSegments.Where(item => item.Order != boundaryOrder).ToList();

            _infillHelperUtil.RemoveOverhangingSegmentSets(ref borderSegments, islandsSimplified);

            var segmentSets = _infillHelperUtil.SplitIntoSegmentSetsBySupport(innerSegments, solidFiberFiberData.FiberLayerData.FiberThinnessRatio);

            // With no sets, the whole result is the border segments kept by SelectSegments against
            // the centerline surface.
            if (!segmentSets.Any())
                return (null, SelectSegments(borderSegments, plasticCenterlineSurface));

            int nodeSpacing = solidFiberFiberData.FiberLayerData.FiberThinnessRatio * 3;
            List<InfillNode> solidInfills = CreateInfillNodes(segmentSets, islandsSimplified, nodeSpacing);

            (List<List<PathNode>> solidPaths, List<Segment> segmentOffsets) = BuildPathNodes(solidInfills, solidFiberFiberData.FiberLayerData.MinimalTravelEase, solidFiberFiberData.FiberLayerData.FiberThinnessRatio);

            List<PolygonFiber> polygonFiber = new List<PolygonFiber>();

            // MinimalTravelEase is passed into BuildPathNodes on this route, so no length filter
            // follows, and paths with no typed segments are skipped.
            foreach (var solidPath in solidPaths)
            {
                _cancellationToken.ThrowIfCancellationRequested();
                var typedSegments = GetPathSegmentTypes(solidPath);

                List<Segment> splittedEdgesPreBound = typedSegments.Select(item => item.Item1).ToList();

                if (splittedEdgesPreBound.Any())
                {
                    List<Segment> connection = GetConnectionPath(islands, splittedEdgesPreBound.Last());
                    polygonFiber.Add(new PolygonFiber(splittedEdgesPreBound, connection));
                }
            }

            // The leftovers from path building are trimmed for overhang and then joined with the
            // border segments to form the leftover area.
            _infillHelperUtil.RemoveOverhangingSegmentSets(ref segmentOffsets, islandsSimplified);

            segmentOffsets.AddRange(borderSegments);

            // This uses integer division; for example, thinness 35 gives 35 / 10 + 20 = 23.
            int bulgingOverlapMaximum = solidFiberFiberData.FiberLayerData.FiberThinnessRatio / 10 + 20;
            var layerIslands = BuildLayerIslands(segmentOffsets, bulgingOverlapMaximum, 2);

            List<Segment> solidSegments = new List<Segment>();

            // A null island set still returns the fibers already built, together with an empty
            // segment list.
            if (layerIslands == null)
                return (polygonFiber, solidSegments);

            foreach (var layerIsland in layerIslands)
            {
                _cancellationToken.ThrowIfCancellationRequested();
                // The leftover islands are hatched at SolidInfillAngle, and only the segments that
                // SelectSegments keeps against the centerline surface are returned.
                List<Segment> solidInfillLines = _infillHelperUtil.GeneralPolyInfill(layerIsland, partBoundingBox, solidFiberFiberData.FiberLayerData.SolidInfillAngle, 45, halfOfEdgesPerSegment,
                     0, 0, 0.5, 0
                 ).Select(item => item.FirstOrDefault()).ToList();

                if (solidInfillLines.Any())
                {
                    solidSegments.AddRange(SelectSegments(solidInfillLines, plasticCenterlineSurface));
                }
            }

            return (polygonFiber, solidSegments);
        }
    }


}

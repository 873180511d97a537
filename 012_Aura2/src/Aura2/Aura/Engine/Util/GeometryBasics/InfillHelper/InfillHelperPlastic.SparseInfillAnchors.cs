/*
 * Anchors the free ends of sparse infill paths to the boundaries of their areas.
 * ApplySparseInfillAnchors turns each path into a polyline and builds boundary regions from the
 * areas. It then assigns each path's first and last point to the nearest region. For each region,
 * ApplyAnchorsToRegion orders those ends along the boundary and joins or extends them. The
 * replacements, directions and previous collections are shared by every region and then passed to
 * BuildAnchoredPaths to produce the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{

    public partial class InfillHelperPlastic
    {
        /// <summary>
        /// Adds to ts the parameters along p0-p1 where segment q0-q1 touches it. For crossing
        /// segments it solves with 2D cross products. For example, p (0,0)-(2,0) and q (1,-1)-(1,1)
        /// give denominator 4, tp 0.5 and tq 0.5, so 0.5 is added.
        /// </summary>
        private static void CollectOverlapParameters(PointD p0, PointD p1, PointD q0, PointD q1, List<double> ts)
        {
            var d1x = p1.x - p0.x;
            var d1y = p1.y - p0.y;
            var d2x = q1.x - q0.x;
            var d2y = q1.y - q0.y;
            var ex = q0.x - p0.x;
            var ey = q0.y - p0.y;

            var denominator = d1x * d2y - d1y * d2x;
            if (Math.Abs(denominator) > 1e-8)
            {
                var tp = (ex * d2y - ey * d2x) / denominator;
                var tq = (ex * d1y - ey * d1x) / denominator;
                // Both parameters get a 1e-6 tolerance so touches at segment ends are kept, then
                // tp is clamped into [0,1].
                if (tp >= -1e-6 && tp <= 1.0 + 1e-6 && tq >= -1e-6 && tq <= 1.0 + 1e-6)
                {
                    ts.Add(Math.Max(0.0, Math.Min(1.0, tp)));
                }
                return;
            }

            // The segments are parallel; a nonzero cross product of the offset with p's direction
            // means they lie on separate lines and cannot touch.
            if (Math.Abs(ex * d1y - ey * d1x) > 1e-8)
            {
                return;
            }

            var lSq = d1x * d1x + d1y * d1y;
            // A zero-length p segment has no direction to project onto, and dividing by lSq would
            // blow up.
            if (lSq <= 1e-8)
            {
                return;
            }

            // For collinear segments both q endpoints are projected onto p and clamped. For
            // example, p (0,0)-(4,0) and q (1,0)-(6,0) add 0.25 and 1.0.
            var p = (ex * d1x + ey * d1y) / lSq;
            var t = ((q1.x - p0.x) * d1x + (q1.y - p0.y) * d1y) / lSq;
            ts.Add(Math.Max(0.0, Math.Min(1.0, p)));
            ts.Add(Math.Max(0.0, Math.Min(1.0, t)));
        }

        /// <summary>
        /// Uses even-odd counting over the separated polygons: each polygon that contains the point
        /// flips the result. A point inside an outer ring and one hole therefore counts as outside.
        /// Lying on any polygon's boundary returns true at once.
        /// </summary>
        private static Boolean IsPointInsidePaths(PointD point, PathsD separatedPolygons)
        {
            var isInside = false;
            foreach (PathD separatedPolygon in separatedPolygons)
            {
                var location = point.LocateIn(separatedPolygon, ConstantProvider.GetConstant(18));
                if (location is InfillPointLocation.OnBoundary) return true;
                if (location is InfillPointLocation.Inside)
                {
                    isInside = !isInside;
                }
            }
            return isInside;
        }

        /// <summary>
        /// Sums the straight lengths between consecutive points; a path with fewer than two points
        /// measures zero.
        /// </summary>
        private static double MeasurePathLength(PathD path)
        {
            var result = 0.0;
            for (int j = 1; j < path.Count; j++) result += Math.Sqrt(SquaredDistance(path[j - 1], path[j]));
            return result;
        }

        /// <summary>
        /// Leaves out the square root so callers can compare distances cheaply and take the root
        /// only when a real length is needed.
        /// </summary>
        private static double SquaredDistance(PointD left, PointD right)
        {
            var dx = right.x - left.x;
            var dy = right.y - left.y;
            return dx * dx + dy * dy;
        }


        public virtual List<List<Segment>> ApplySparseInfillAnchors(IReadOnlyList<List<List<ScaledPoint>>> sparseAreas, IReadOnlyList<List<Segment>> sparsePaths, long lineSpacingUM, long infillExtensionUM, double anchorLengthMM, double anchorMaximumMM, int multiLineCount = 1, bool useMultiLineClipBoundary = false)
        {
            if (sparsePaths is null || sparsePaths.Count == 0) return new List<List<Segment>>();
            // With unusable areas, spacing or anchor settings, the paths are copied unchanged, so
            // the caller always gets a new list.
            if (sparseAreas is null || sparseAreas.Count == 0 || lineSpacingUM <= 0 || !double.IsFinite(anchorLengthMM)
                || !double.IsFinite(anchorMaximumMM) || anchorLengthMM <= 0.0 || anchorMaximumMM <= 0.0)
            {
                return CloneSegmentPaths(sparsePaths);
            }

            // The maximum is capped by a constant, and the anchor length is clamped to [0,
            // maximum] so it never exceeds it.
            anchorMaximumMM = Math.Min(anchorMaximumMM, ConstantProvider.NumericConstants(9));
            var lengthUM = MillimetersToMicrons(Math.Clamp(anchorLengthMM, 0.0, anchorMaximumMM));
            var maximumUM = MillimetersToMicrons(anchorMaximumMM);
            // originalPaths keeps the same indices as sparsePaths; these indices identify paths in
            // every later key.
            var originalPaths = sparsePaths.Select(ChainToPolyline).ToList();
            var boundaryHash = BuildInfillRegions(sparseAreas, infillExtensionUM, (useMultiLineClipBoundary ? lineSpacingUM : (long?)null));
            if (boundaryHash.Count == 0) return CloneSegmentPaths(sparsePaths);

            var originalIndex = new InfillLines(originalPaths, lineSpacingUM * ConstantProvider.NumericConstants(115));
            // One list of boundary ends per region, indexed the same as boundaryHash.
            var pairs = boundaryHash.Select(static _ => new List<BoundaryEdge>()).ToList();

            // Each path adds two ends, its start and its end, each attached to whichever region
            // boundary lies closest.
            for (int k = 0; k < originalPaths.Count; k++) { var path = originalPaths[k]; if (path is not null) { AddAnchorsNearPoint(path[0], k, true, boundaryHash, pairs); AddAnchorsNearPoint(path[path.Count - 1], k, false, boundaryHash, pairs); } }

            var directions = new Dictionary<AreaPathKey, AnchorSet>();
            var replacements = new IndexRange(originalPaths.Count);
            var previous = new Dictionary<AreaPathKey, List<ScaledPoint>>();
            // The same replacements, directions and previous objects are used for all regions, so
            // a link made in an earlier region still blocks a loop in a later one.
            for (var k = 0; k < boundaryHash.Count; k++) ApplyAnchorsToRegion(boundaryHash[k], pairs[k], lineSpacingUM, lengthUM, maximumUM, multiLineCount, originalIndex, replacements, directions, previous);
            return BuildAnchoredPaths(sparsePaths, originalPaths, directions, previous);
        }

        /// <summary>
        /// With the flag set, regions are built by offsetting the areas by the line spacing.
        /// multiLineCount 2 then skips any gap under twice the spacing.
        /// </summary>
        public List<List<Segment>> ApplySparseInfillAnchors(IReadOnlyList<List<List<ScaledPoint>>> sparseAreas, IReadOnlyList<List<Segment>> sparsePaths, long lineSpacingUM, long infillExtensionUM, double anchorLengthMM, double anchorMaximumMM, bool useContractedBoundary)

            =>


                ApplySparseInfillAnchors(sparseAreas, sparsePaths, lineSpacingUM, useContractedBoundary ? -lineSpacingUM / 2 : infillExtensionUM, anchorLengthMM, anchorMaximumMM, useContractedBoundary ? 2 : 1, useContractedBoundary);

        private static List<ClipContext> BuildInfillRegions(
            IReadOnlyList<List<List<ScaledPoint>>> areas,
            long extensionUM,
            long? clipSpacingUM = null)
        {
            var regions = new List<ClipContext>();
            // With a clip spacing the areas are offset as a whole and extensionUM is not used.
            if (clipSpacingUM.HasValue)
            {
                AddRegionsFromPaths(regions, OffsetAreas(areas, clipSpacingUM.Value));
                return regions;
            }

            foreach (var area in areas)
            {
                if (area is null || area.Count == 0) continue;
                var p = ToPathsD(area);
                // The extension is converted to millimetres for Inflate; a negative value shrinks
                // the area, with square joins at corners.
                if (extensionUM != 0) p = p.Inflate(extensionUM.ToMillimeters(), InfillJoinType.Square, Clipper2Lib.EndType.Polygon, ConstantProvider.GetConstant(18), ConstantProvider.NumericConstants(3));
                p = p.DeepCopy();
                AddRegionsFromPaths(regions, p);
            }

            return regions;
        }

        private static void AddRegionsFromPaths(List<ClipContext> regions, PathsD paths)
        {
            // Rings with fewer than three points enclose no area. Each remaining ring, holes
            // included, becomes its own region.
            foreach (var path in paths)
                if (path is not null && path.Count >= 3)
                    regions.Add(new ClipContext(path.Select(static point => point.ToScaledPoint()).ToList()));
        }

        private static void AddAnchorsNearPoint(ScaledPoint point, int pathIndex, bool atStart, IReadOnlyList<ClipContext> boundaryHash,
            IReadOnlyList<List<BoundaryEdge>> pairs)
        {
            // bestD starts at a constant limit, so a point farther than that from every boundary
            // gets no end record.
            double bestT = 0, bestD = ConstantProvider.NumericConstants(116);
            double t = 0, d = 0;
            var bestBoundary = -1;
            for (var k = 0; k < boundaryHash.Count; k++)
            {
                var result = boundaryHash[k].BoundsDistance(point);
                // The bounds distance is a quick test that skips regions whose box is already
                // farther than the best match so far.
                if (result > bestD) continue;
                // Because only strictly larger distances are skipped, a later region at an equal
                // distance replaces an earlier one.
                if (!boundaryHash[k].TryProject(point, ref t, ref d) || d > bestD) continue;
                bestBoundary = k;
                bestT = t;
                bestD = d;
            }

            if (bestBoundary < 0) return;
            pairs[bestBoundary].Add(new BoundaryEdge(new AreaPathKey(pathIndex, atStart), bestT, point));
        }

        private static void ApplyAnchorsToRegion(
            ClipContext boundary, List<BoundaryEdge> ends, long lineSpacingUM, double anchorLength, double anchorMaximum, int multiLineCount, InfillLines lines,
            IndexRange replacements, IDictionary<AreaPathKey, AnchorSet> directions, IDictionary<AreaPathKey, List<ScaledPoint>> previous)
        {
            // Sorting by position along the boundary makes adjacent list entries adjacent on the
            // boundary, which the circular links rely on.
            ends.Sort((left, right) => left.Position.CompareTo(right.Position));
            RemoveDuplicateEnds(ends);
            if (ends.Count == 0) return;
            ReconnectNeighbours(boundary, ends);
            AssignLineSides(boundary, ends, lines, lineSpacingUM * ConstantProvider.NumericConstants(97));
            var crossings = new List<CellKey>();
            for (var k = 0; k < ends.Count; k++)
            {
                // The index wraps so the last end pairs with the first around the closed boundary.
                var nextIndex = (k + 1) % ends.Count;
                var end = ends[k];
                // A lone end links to itself and has no gap to cross.
                if (ReferenceEquals(end.Next, end)) continue;
                if (!end.CanLinkNext) continue;
                crossings.Add(new CellKey(k, nextIndex, boundary.DistanceBetween(end.Position, end.Next.Position)));
            }

            // Shortest gaps are handled first, so each end is claimed by its nearest eligible
            // partner.
            crossings.Sort((left, right) => left.Distance.CompareTo(right.Distance));
            foreach (var crossing in crossings)
            {
                var start = ends[crossing.StartIndex];
                var end = ends[crossing.EndIndex];
                if (start.IsAnchored || end.IsAnchored) continue;
                // For example, spacing 400 µm and count 2 skip gaps under 800 µm.
                if (multiLineCount > 1 && crossing.Distance < lineSpacingUM * multiLineCount) continue;
                // Ends that are already in the same group are not joined, so linking them cannot
                // close a path back onto itself.
                if (replacements.GetGroup(start.Key.PathIndex) == replacements.GetGroup(end.Key.PathIndex)) continue;

                // Short gaps are joined along the boundary. Longer gaps instead get an extension
                // on each of the two ends.
                if (crossing.Distance < anchorMaximum)
                {
                    LinkEnds(boundary, start, end, false, replacements, directions);
                }
                else if (anchorLength > 0.0)
                {
                    AddEndExtension(boundary, start, false, anchorLength, lineSpacingUM * ConstantProvider.NumericConstants(16), previous);
                    AddEndExtension(boundary, end, true, anchorLength, lineSpacingUM * ConstantProvider.NumericConstants(16), previous);
                }
            }

            // A second pass handles ends left unanchored, trying each neighbour on its own before
            // falling back to an extension.
            foreach (var end in ends)
            {
                if (end.IsAnchored) continue;
                // A side that cannot link gets a constant distance in place of a measured gap.
                var distanceToPrevious = end.CanLinkPrevious ? boundary.DistanceBetween(end.Previous.Position, end.Position) : ConstantProvider.NumericConstants(70);
                var distanceToNext = end.CanLinkNext ? boundary.DistanceBetween(end.Position, end.Next.Position) : ConstantProvider.NumericConstants(70);
                if (!TryLinkSingleEnd(boundary, end, distanceToPrevious, distanceToNext, anchorMaximum, replacements, directions) && anchorLength > 0.0)
                {
                    // This uses the gaps stored by ReconnectNeighbours, not the ones just
                    // computed. The extension direction depends on whether the previous gap is
                    // longer.
                    var forward = end.DistanceToPrevious > end.DistanceToNext;
                    AddEndExtension(boundary, end, forward, anchorLength, lineSpacingUM * ConstantProvider.NumericConstants(16), previous);
                }
            }
        }

        /// <summary>
        /// Links the sorted ends into a ring; with three ends, index 0's previous is index 2. A
        /// single end is its own neighbour on both sides, with the whole boundary length as each
        /// gap.
        /// </summary>
        private static void ReconnectNeighbours(ClipContext boundary, IReadOnlyList<BoundaryEdge> ends)
        {
            for (var k = 0; k < ends.Count; k++)
            {
                var point = ends[k];
                var next = ends[(k + 1) % ends.Count];
                var prior = ends[(k + ends.Count - 1) % ends.Count];
                point.Previous = prior;
                point.Next = next;
                point.DistanceToPrevious = ends.Count == 1 ? boundary.Length : boundary.DistanceBetween(prior.Position, point.Position);
                point.DistanceToNext = ends.Count == 1 ? boundary.Length : boundary.DistanceBetween(point.Position, next.Position);
            }
        }
    }
}

/*
 * Boolean clipping, union and polygon offsetting for scaled-point polygons, where a list of paths
 * is one island (outer ring plus holes) and a list of those is a set of islands. Results are
 * rebuilt as polygon trees and flattened back into island lists, so holes stay grouped with the
 * outer ring that encloses them. Morphological opening and closing are built from two offset
 * passes. The first offset's result becomes the input of the second, and each method stops early
 * with an empty list once a pass yields nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public static partial class PolygonHelper
    {
        /// <summary>
        /// Clips polygon 1 with polygon 2 using clipType.
        /// </summary>
        /// <returns>new PolygonTree will be created</returns>
        private static List<List<List<ScaledPoint>>> ClipPolygonTrees(GeometryClipType clippingType, IReadOnlyList<List<List<ScaledPoint>>> poly1, IReadOnlyList<List<List<ScaledPoint>>> poly2)
        {
            // Stays null until the tree has been flattened into it at the end.
            List<List<List<ScaledPoint>>> solution = null;
            PolygonClipper polygonClipper = new PolygonClipper();
            // Counts paths rather than islands, so it tells whether the subject side has any
            // geometry at all.
            int addedPaths = 0;
            // Add paths to clipper object.
            if (poly1 != null)
            {
                foreach (List<List<ScaledPoint>> polygon in poly1)
                {
                    if (polygon != null && polygon.Count != 0)
                    {
                        polygonClipper.AddPolygon(polygon, GeometryPathRole.Normal);
                        addedPaths += polygon.Count;
                    }
                }
            }
            // With no subject paths the clip cannot yield anything, so an empty result is returned
            // even when poly2 has islands.
            if (addedPaths == 0) return new List<List<List<ScaledPoint>>>();
            if (poly2 != null)
            {
                foreach (List<List<ScaledPoint>> polygon in poly2)
                {
                    if (polygon != null && polygon.Count != 0)
                    {
                        polygonClipper.AddPolygon(polygon, GeometryPathRole.Clip);
                    }
                }
            }
            List<List<ScaledPoint>> solutionPolys = new();
            // Non-zero fill on both sides means overlapping subject islands count as covered
            // rather than cancelling one another out.
            polygonClipper.ClipPolygons(clippingType, solutionPolys, GeometryFillRule.NonZero, GeometryFillRule.NonZero);
            if (solutionPolys.Count == 0) return new List<List<List<ScaledPoint>>>();
            // The flat output from the first clip carries no outer/hole nesting. Running it
            // through a second union into a PolygonTree rebuilds that nesting so that GetResult
            // can regroup the paths by island.
            PolygonClipper remPoly = new PolygonClipper();
            remPoly.AddPolygon(solutionPolys, GeometryPathRole.Normal);
            PolygonTree polytree = new PolygonTree();
            remPoly.ClipPolygons(GeometryClipType.Union, polytree, GeometryFillRule.NonZero, GeometryFillRule.NonZero);
            // get final result
            solution = new List<List<List<ScaledPoint>>>();
            // The new empty list serves only as the extension receiver. The tree's islands are
            // written into solution through the ref argument.
            new List<List<ScaledPoint>>().GetResult(polytree, ref solution);
            return solution;
        }

        /// <summary>
        /// Clip two-level polygon object, clones at the end if cloning is true
        /// </summary>
        public static List<List<List<ScaledPoint>>> UnionPoly(this List<List<List<ScaledPoint>>> one, List<List<ScaledPoint>> other, bool alwaysClonePolys = true)
        {
            // Only when both inputs are null is null returned. Every other path returns a list.
            if (one == null && other == null)
                return null;
            // When one side is empty and the other has paths, the union is just the other side,
            // and no clipping is run. Without cloning, the caller's lists are shared with the
            // result.
            if (one == null || !one.Any())
            {
                if (other != null && other.Any())
                {
                    return new List<List<List<ScaledPoint>>>
                    {
                        alwaysClonePolys ? other.CloneListOfListOfPoint() : other
                    };
                }
            }

            if (other == null || !other.Any())
            {
                if (one != null && one.Any())
                {
                    // A new outer list is built, but when alwaysClonePolys is false the island
                    // lists inside it are the caller's own objects.
                    return new List<List<List<ScaledPoint>>>(
                        alwaysClonePolys
                            ? one.CloneListOfListOfListOfPoint()
                            : one);
                }
            }

            var flattenedPolys = new List<List<List<ScaledPoint>>>();
            // The islands in one are regrouped before the union. Each tree that comes back is
            // flattened into area-fill islands and appended to the result.
            var grouppedPolys = MakeAHugeMess(one);
            var otherPolyTree = other;
            var unionPolyTrees = grouppedPolys.Union(otherPolyTree, alwaysClonePolys);
            foreach (var polyTree in unionPolyTrees)
            {
                flattenedPolys.AddRange(polyTree.FlattenAreaFillPolygons());
            }
            return flattenedPolys;
        }

        /// <summary>
        /// Clip two polygon object and clipper has new solution
        /// </summary>
        public static List<List<List<ScaledPoint>>> UnionPoly(this List<ScaledPoint> one, List<ScaledPoint> other)
        {
            PolygonClipper polygonClipper = new PolygonClipper();
            // Both paths are added as subject paths, so the union merges them with each other. No
            // clip path is involved.
            polygonClipper.AddPath(one, GeometryPathRole.Normal);
            polygonClipper.AddPath(other, GeometryPathRole.Normal);
            List<List<ScaledPoint>> solution = new List<List<ScaledPoint>>();
            polygonClipper.ClipPolygons(GeometryClipType.Union, solution);
            // Parallel-line coalescing with distance 2 runs before flattening. Passing false lets
            // the coalescing step drop small areas, which it cannot do when doNotDeleteSmallArea
            // is true.
            return solution.CoalesceParallelLines(2, false).FlattenAreaFillPolygons();
        }

        /// <summary>
        /// Clip polygon with another one or many, clones if cloning is true
        /// </summary>
        public static List<List<List<ScaledPoint>>> UnionPoly(this List<List<ScaledPoint>> one, List<List<ScaledPoint>> other, bool alwaysClonePolys = true)
        {
            // Two empty or null inputs give an empty list, not null as the island-set overload
            // returns.
            if ((one == null || !one.Any()) && (other == null || !other.Any())) return new List<List<List<ScaledPoint>>>();
            if (one == null || !one.Any())
            {
                if (other != null && other.Any())
                {
                    return new List<List<List<ScaledPoint>>> { alwaysClonePolys ? other.CloneListOfListOfPoint() : other };
                }
            }

            if (other == null || !other.Any())
            {
                if (one != null && one.Any())
                {
                    return new List<List<List<ScaledPoint>>> { alwaysClonePolys ? one.CloneListOfListOfPoint() : one };
                }
            }
            PolygonClipper polygonClipper = new PolygonClipper();
            // Both sides go in as subject paths, so their union also merges islands that overlap
            // within one.
            polygonClipper.AddPolygon(one, GeometryPathRole.Normal);
            polygonClipper.AddPolygon(other, GeometryPathRole.Normal);
            List<List<ScaledPoint>> solution = new List<List<ScaledPoint>>();
            polygonClipper.ClipPolygons(GeometryClipType.Union, solution);
            return solution.CoalesceParallelLines(2, false).FlattenAreaFillPolygons();
        }

        /// <summary>
        /// Removes all points of islands that are too close to each other by performing Morphological operations
        /// </summary>
        public static List<List<List<ScaledPoint>>> OpenMorphologically(this List<List<ScaledPoint>> polygons, double erosionDistance, double dilationDistance)
        {
            if (polygons == null || polygons.Count == 0)
                return new List<List<List<ScaledPoint>>>();
            // Both distances must be strictly positive, since the sign of each pass is set here:
            // erosion is applied negated and dilation as given.
            if (erosionDistance <= 0 || dilationDistance <= 0)
                throw new ArgumentOutOfRangeException(erosionDistance <= 0 ? "erosionDistance" : "dilation");

            // Erosion shrinks every ring inward. A strip 10 units wide eroded by 6 vanishes
            // entirely, so the empty check on the next line returns an empty set instead of
            // dilating nothing.
            var reversed = OffsetPolygonSet(polygons, -erosionDistance);

            return reversed.Count != 0 ? OffsetPolygonSet(reversed, dilationDistance).FlattenAreaFillPolygons() : new List<List<List<ScaledPoint>>>();
        }

        /// <summary>
        /// Removes all points of islands that are too close to each other by performing Morphological operations
        /// </summary>
        public static List<List<List<ScaledPoint>>> OpenMorphologically(this IReadOnlyList<List<List<ScaledPoint>>> islands, double erosionDistance, double dilationDistance)
        {
            if (islands == null || islands.Count == 0)
                return new List<List<List<ScaledPoint>>>();
            if (erosionDistance <= 0 || dilationDistance <= 0)
                throw new ArgumentOutOfRangeException(erosionDistance <= 0 ? "erosionDistance" : "dilation");
            
            // Islands are merged into one flat path list, so all outer rings and holes from every
            // group are offset together as a single set.
            var flattedIslands = new List<List<ScaledPoint>>();
            foreach (var islandGroup in islands)
            {
                if (islandGroup == null || islandGroup.Count <= 0)
                    continue;
                flattedIslands.AddRange(islandGroup);
            }

            if (flattedIslands.Count == 0)
                return new List<List<List<ScaledPoint>>>();

            var reversed = OffsetPolygonSet(flattedIslands, -erosionDistance);

            if (reversed.Count != 0)
                reversed.FlattenAreaFillPolygons();
            else
                return new List<List<List<ScaledPoint>>>();

            if (reversed.Count == 0)
                return new List<List<List<ScaledPoint>>>();
            // Dilation restores the surviving parts to roughly their size. Features narrower than
            // about twice the erosion distance do not come back.
            var dilated = OffsetPolygonSet(reversed, dilationDistance);
            var polyTree2 = dilated.Count == 0 ? new List<List<List<ScaledPoint>>>() : dilated.FlattenAreaFillPolygons();
            // TrueAny decides whether anything real is left before the final regrouping through
            // ClipPolyTree2With0.
            if (!polyTree2.TrueAny())
                return new List<List<List<ScaledPoint>>>();
            return polyTree2.ClipPolyTree2With0();
        }

        /// <summary>
        /// Removes all points of islands that are too close to each other by performing Morphological operations
        /// </summary>
        public static List<List<List<ScaledPoint>>> CloseMorphologically(this List<List<ScaledPoint>> polygons, double dilationDistance, double erosionDistance)
        {
            if (polygons == null || polygons.Count == 0)
                return new List<List<List<ScaledPoint>>>();
            if (dilationDistance <= 0 || erosionDistance <= 0)
                throw new ArgumentOutOfRangeException(dilationDistance <= 0 ? "dilationDistance" : "erosionDistance");
            // do dilation

            var dilated = OffsetPolygonSet(polygons, dilationDistance);

            // The erosion is applied to the merged dilated outline, not to the original polygons,
            // which is what keeps the bridged gaps filled.
            return dilated.Count != 0 ? OffsetPolygonSet(dilated, -erosionDistance).FlattenAreaFillPolygons() : new List<List<List<ScaledPoint>>>();
        }
        /// <summary>
        /// Offsets every path in a by b as closed polygons with miter joins. A positive b grows the
        /// shapes and a negative b shrinks them. All paths share one offsetter, so holes and outer
        /// rings are handled together.
        /// </summary>
        private static List<List<ScaledPoint>> OffsetPolygonSet(List<List<ScaledPoint>> a, double b)
        {
            PolygonOffset clipperOffset = new PolygonOffset(
                ClipperDefaultConstants.miter_limit,
                ClipperDefaultConstants.arc_tolerance,
                ClipperDefaultConstants.preserve_collinear);
            clipperOffset.SetPreserveBounds(true);
            clipperOffset.AddPolygons(a, GeometryJoinType.Miter, GeometryEndType.Polygon);
            var solution = new List<List<ScaledPoint>>();
            clipperOffset.GeneratePolygons(ref solution, b);
            return solution;
        }

        /// <summary>
        /// Each path is offset on its own by a new offsetter instead of all of them sharing one.
        /// Null groups are skipped, and so are paths with fewer than 8 points.
        /// </summary>
        private static List<List<ScaledPoint>> OffsetIslandSet(IReadOnlyList<List<List<ScaledPoint>>> a, double b)
        {
            var paths = new List<List<ScaledPoint>>();
            foreach (var pp in a)
            {
                if (pp == null)
                    continue;
                foreach (var p in pp)
                {
                    if (p == null || p.Count < 8)
                        continue;
                    PolygonOffset clipperOffset = new PolygonOffset(
                        ClipperDefaultConstants.miter_limit,
                        ClipperDefaultConstants.arc_tolerance,
                        ClipperDefaultConstants.preserve_collinear);
                    clipperOffset.SetPreserveBounds(true);
                    clipperOffset.AddPath(p, GeometryJoinType.Miter, GeometryEndType.Polygon);
                    var solution = new List<List<ScaledPoint>>();
                    // The sign of the offset follows the winding. Counter-clockwise paths are
                    // offset by b and clockwise paths by -b, so both orientations move the same
                    // way relative to the area they bound.
                    var isReversed = p.IsCounterClockWise();

                    clipperOffset.GeneratePolygons(ref solution, isReversed ? b : -b);

                    // Results from clockwise inputs are reversed in place, so their output winding
                    // differs from that of the counter-clockwise results.
                    if (!isReversed)
                    {
                        foreach (var l in solution)
                            l.Reverse();
                    }

                    paths.AddRange(solution);
                }
            }

            return paths;
        }
        /// <summary>
        /// Offset a single path with miter join
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static List<List<ScaledPoint>> Offset(this List<ScaledPoint> polygon, long distance, int clearDistance = 10, bool doNotDeleteSmallArea = false)
        {
            // Unlike OffsetPolygonSet, this offsetter does not call SetPreserveBounds, and it
            // takes an integer distance.
            PolygonOffset clipperOffset = new PolygonOffset(
                        ClipperDefaultConstants.miter_limit,
                        ClipperDefaultConstants.arc_tolerance,
                        ClipperDefaultConstants.preserve_collinear);
            clipperOffset.AddPath(polygon, GeometryJoinType.Miter, GeometryEndType.Polygon);
            var solution = new List<List<ScaledPoint>>();
            clipperOffset.GeneratePolygons(ref solution, distance);
            // A clearDistance of zero or less returns the raw offset output. The default of 10
            // sends the output through parallel-line coalescing, honouring doNotDeleteSmallArea.
            if (clearDistance > 0)
                return solution.CoalesceParallelLines(clearDistance, doNotDeleteSmallArea);
            return solution;
        }

        /// <summary>
        /// Offset multiple path with miter join
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static List<List<ScaledPoint>> Offset(this List<List<ScaledPoint>> polygons, long distance, int clearDistance = 10, bool doNotDeleteSmallArea = false)
        {
            PolygonOffset clipperOffset = new PolygonOffset(
                        ClipperDefaultConstants.miter_limit,
                        ClipperDefaultConstants.arc_tolerance,
                        ClipperDefaultConstants.preserve_collinear);
            // All paths go into one offsetter, so rings that grow into each other come out merged.
            // Coalescing follows on the same clearDistance rule as the single-path overload.
            clipperOffset.AddPolygons(polygons, GeometryJoinType.Miter, GeometryEndType.Polygon);
            var solution = new List<List<ScaledPoint>>();
            clipperOffset.GeneratePolygons(ref solution, distance);
            if (clearDistance > 0)
                return solution.CoalesceParallelLines(clearDistance, doNotDeleteSmallArea);
            return solution;
        }
    }
}

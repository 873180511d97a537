/*
 * Offsets and clips polygons with holes (ExPolygon), using PolygonOffset and PolygonClipper, and
 * trims clip sets to a bounding box. Offsetting runs OffsetEx → OffsetExRaw → OffsetExPolygonInner
 * → OffsetPath. The outer contour moves by delta and each hole by the opposite sign, and grown
 * pieces from several expolygons are merged with a union. DiffEx, UnionEx and IntersectionEx all
 * go through ClipperDoEx, which feeds every contour to the clipper, gets a PolygonTree back and
 * rebuilds expolygons from its nesting. The optional safety offset changes only the clip set, and
 * exceptions during clipping or tree conversion become empty or partial results.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        public static partial class GeometryUtils
        {
            /// <summary>
            /// Simplifies each island (a list of contours) with SimplifyIsland at the given
            /// tolerance and keeps only islands that come back non-null and non-empty, so the
            /// result can be shorter than the input and indexes need not line up. Null or empty
            /// input yields a new empty list, never null.
            /// </summary>
            public static List<List<List<ScaledPoint>>> SimplifyIslands(List<List<List<ScaledPoint>>> islands, long tolerance)
            {
                if (islands == null || !islands.Any())
                    return new List<List<List<ScaledPoint>>>();

                var result = new List<List<List<ScaledPoint>>>();

                foreach (var island in islands)
                {
                    var simplified = SimplifyIsland(island, tolerance);
                    if (simplified != null && simplified.Any())
                    {
                        result.Add(simplified);
                    }
                }

                return result;
            }

            /// <summary>
            /// Example: 180 degrees gives Math.PI; RadiansToDegrees below is the inverse up to
            /// floating-point rounding.
            /// </summary>
            public static double DegreesToRadians(double degrees) => degrees * Math.PI / 180.0;

            public static double RadiansToDegrees(double radians) => radians * 180.0 / Math.PI;

            /// <summary>
            /// Offsets every expolygon by delta. The pieces are unioned only when growing (delta
            /// &gt; 0) and more than one expolygon contributed, because grown neighbours can
            /// overlap. offsetCount counts contributing expolygons, not output pieces: one
            /// expolygon that splits into two pieces still counts 1 and skips the union. Shrinking
            /// never unions. The default join here is Round, unlike the single-expolygon overload.
            /// </summary>
            public static ExPolygons OffsetEx(ExPolygons expolygons, double delta,
               GeometryJoinType joinType = GeometryJoinType.Round, double miterLimit = 2.0)
            {
                if (expolygons == null || expolygons.Count == 0)
                    return new ExPolygons();

                var (result, offsetCount) = OffsetExRaw(expolygons, delta, joinType, miterLimit);

                if (offsetCount > 1 && delta > 0)
                {
                    return ClipperUnionEx(result);
                }

                return result;
            }

            /// <summary>
            /// Wraps one expolygon in a one-item collection and delegates. Its default join is
            /// Square, so calls that omit joinType get different corners than the collection
            /// overload.
            /// </summary>
            public static ExPolygons OffsetEx(ExPolygon expoly, double offsetMM,
                GeometryJoinType joinType = GeometryJoinType.Square, double miterLimit = 2.0)
            {
                if (expoly == null)
                    return new ExPolygons();

                var temp = new ExPolygons();
                temp.Add(expoly);
                return OffsetEx(temp, offsetMM, joinType, miterLimit);
            }

            /// <summary>
            /// Collects every expolygon's offset into one shared output list, skipping null or
            /// empty expolygons. It sums the 0/1 results of OffsetExPolygonInner so the caller
            /// knows how many expolygons contributed. No union happens here, so overlapping results
            /// stay separate.
            /// </summary>
            public static (ExPolygons result, int offsetCount) OffsetExRaw(
                ExPolygons expolygons,
                double delta,
                GeometryJoinType joinType,
                double miterLimit)
            {
                var output = new ExPolygons();
                int offsetCount = 0;

                foreach (var expoly in expolygons)
                {
                    if (expoly == null || expoly.IsEmpty())
                        continue;

                    offsetCount += OffsetExPolygonInner(expoly, delta, joinType, miterLimit, output);
                }

                return (output, offsetCount);
            }

            /// <summary>
            /// Appends one expolygon's offset to output. It returns 1 if the expolygon contributed,
            /// or 0 if the outer contour vanished or, when shrinking, nothing survived the hole
            /// subtraction. The outer moves by delta and every hole by -delta, so growing the shape
            /// shrinks its holes and shrinking widens them.
            /// </summary>
            public static int OffsetExPolygonInner(ExPolygon expoly, double delta,
                GeometryJoinType joinType, double miterLimit, ExPolygons output)
            {
                // The offset outer can come back as several contours or none, and each contour is
                // handled as a separate outer piece below.
                var innerOffset = OffsetPath(expoly.Outer, delta, joinType, miterLimit, GeometryEndType.Polygon);

                if (innerOffset.Count == 0)
                    return 0;

                // Without holes, each offset contour becomes its own hole-free expolygon.
                if (expoly.Holes == null || expoly.Holes.Count == 0)
                {
                    foreach (var item in innerOffset)
                    {
                        output.Add(item.ToExPolygon());
                    }
                    return 1;
                }

                var holesOffset = new List<List<ScaledPoint>>();

                foreach (var holeContour in expoly.Holes)
                {
                    var offsetHole = OffsetPath(holeContour, -delta, joinType, miterLimit, GeometryEndType.Polygon);
                    holesOffset.AddRange(offsetHole);
                }

                // Every hole vanished under its opposite offset, so the outer pieces are emitted
                // without holes.
                if (holesOffset.Count == 0)
                {
                    foreach (var item in innerOffset)
                    {
                        output.Add(item.ToExPolygon());
                    }
                }
                else if (delta < 0)
                {
                    // When shrinking, the widened holes can cut through the outer pieces, so they
                    // are removed with a boolean difference instead of being attached as holes.
                    var differenced = DiffPathsEx(innerOffset, holesOffset);
                    foreach (var d in differenced)
                    {
                        output.Add(d.ToExPolygon());
                    }

                    // Nothing survived the subtraction, so this expolygon is not counted.
                    if (differenced.Count == 0)
                        return 0;
                }
                else
                {
                    // When growing, the holes only shrink, so each offset hole is attached to an
                    // outer piece as it is. If the outer split into several pieces, every piece
                    // receives every offset hole, with no test of which piece contains it.
                    foreach (var item in innerOffset)
                    {
                        var poly = item.ToExPolygon();
                        foreach (var holeOffset in holesOffset)
                        {
                            // A fresh reversed copy for each piece leaves holesOffset in its
                            // original order for the next piece and gives each expolygon its own
                            // hole lists.
                            var reversedHole = new List<ScaledPoint>(holeOffset);
                            reversedHole.Reverse();
                            poly.Holes.Add(reversedHole);
                        }
                        output.Add(poly);
                    }
                }

                return 1;
            }

            /// <summary>
            /// Offsets one path with a new PolygonOffset and returns the resulting contours. The
            /// sign of delta and the orientation of the output depend on the path's winding, as
            /// handled below.
            /// </summary>
            public static List<List<ScaledPoint>> OffsetPath(
                List<ScaledPoint> path,
                double delta,
                GeometryJoinType joinType,
                double miterLimit,
                GeometryEndType endType)
            {
                var offset = new PolygonOffset(RadiansEpsilon, AngleEpsilon, MaximumEdgePointsGoal);

                // Miter uses the caller's limit and Square forces a limit of 1.0. Any other join,
                // such as Round, keeps PolygonOffset's default MiterLimit.
                switch (joinType)
                {
                    case GeometryJoinType.Miter:
                        offset.MiterLimit = miterLimit;
                        break;
                    case GeometryJoinType.Square:
                        offset.MiterLimit = 1.0;
                        break;
                }

                offset.AddPath(path, joinType, endType);

                var result = new List<List<ScaledPoint>>();

                // Counter-clockwise input has its delta negated before scaling and each output
                // contour reversed afterwards. Example: delta 0.2 on a clockwise path is scaled as
                // 0.2, while on a counter-clockwise path it is scaled as -0.2 and the returned
                // contours are flipped.
                bool isClockwise = IsClockwise(path);
                long internalDelta = ScaledEpsilon.Scale(isClockwise ? delta : -delta);

                offset.Execute(ref result, internalDelta);

                if (!isClockwise)
                {
                    foreach (var contour in result)
                    {
                        contour.Reverse();
                    }
                }

                return result;
            }

            /// <summary>
            /// Subtracts clip from subject with the NonZero fill rule. A null or empty subject
            /// gives a new empty set. A null or empty clip returns the subject instance itself, not
            /// a copy, so changing the result changes the caller's input.
            /// </summary>
            public static ExPolygons DiffEx(ExPolygons subject, ExPolygons clip,
                ApplySafetyOffset applySafetyOffset = ApplySafetyOffset.Yes)
            {
                if (subject == null || subject.Count == 0)
                    return new ExPolygons();
                if (clip == null || clip.Count == 0)
                    return subject;

                // When clip is modified, clipper will produce different results than originally 
                // acquired contours. To minimize this issue we compensate clip expolygons instead of subject. 
                if (applySafetyOffset == ApplySafetyOffset.Yes)
                    clip = ApplySafetyOffsetToExPolygons(clip);

                return ClipperDoEx(GeometryClipType.Difference, subject, clip, GeometryFillRule.NonZero);
            }

            /// <summary>
            /// Bool-flag adapter over DiffEx; the safety offset is on by default, as in DiffEx.
            /// </summary>
            public static ExPolygons DiffExSafe(ExPolygons subject, ExPolygons clip,
                bool applySafetyOffset = true)
            {
                return DiffEx(subject, clip,
                    applySafetyOffset ? ApplySafetyOffset.Yes : ApplySafetyOffset.No);
            }

            /// <summary>
            /// Unions subject with an empty clip set, which merges overlapping expolygons under the
            /// chosen fill rule.
            /// </summary>
            public static ExPolygons UnionEx(ExPolygons subject,
               GeometryFillRule fillType = GeometryFillRule.NonZero)
            {
                if (subject == null || subject.Count == 0)
                    return new ExPolygons();

                var empty = new ExPolygons();

                return ClipperDoEx(GeometryClipType.Union, subject, empty, fillType);
            }

            /// <summary>
            /// Returns the area common to subject and clip under NonZero; a null or empty side
            /// gives a new empty set. Unlike DiffEx, the safety offset is off by default.
            /// </summary>
            public static ExPolygons IntersectionEx(ExPolygons subject, ExPolygons clip,
                ApplySafetyOffset applySafetyOffset = ApplySafetyOffset.No)
            {
                if (subject == null || subject.Count == 0)
                    return new ExPolygons();
                if (clip == null || clip.Count == 0)
                    return new ExPolygons();

                if (applySafetyOffset == ApplySafetyOffset.Yes)
                    clip = ApplySafetyOffsetToExPolygons(clip);

                return ClipperDoEx(GeometryClipType.Intersection, subject, clip, GeometryFillRule.NonZero);
            }

            /// <summary>
            /// Runs the boolean operation without a safety offset, since DiffEx and IntersectionEx
            /// have already applied it when asked, and flattens the tree into expolygons.
            /// </summary>
            public static ExPolygons ClipperDoEx(GeometryClipType clipType, ExPolygons subject, ExPolygons clip, GeometryFillRule fillType)
            {
                var output = ClipperDoPolyTree(clipType, subject, clip, fillType, ApplySafetyOffset.No);
                return PolyTreeToExPolygons(output);
            }

            /// <summary>
            /// Adds every outer and hole contour with at least 3 points to PolygonClipper as a
            /// closed path. Holes get the same role as their outer, and the same fill rule applies
            /// to subject and clip. Asking for the safety offset with Union throws before any work
            /// starts. Any exception inside the try block yields an empty tree instead, so a
            /// clipper failure looks like an empty result.
            /// </summary>
            public static PolygonTree ClipperDoPolyTree(
                GeometryClipType clipType,
                ExPolygons subject,
                ExPolygons clip,
                GeometryFillRule fillType,
                ApplySafetyOffset applySafetyOffset)
            {
                if (applySafetyOffset == ApplySafetyOffset.Yes && clipType == GeometryClipType.Union)
                    throw new ArgumentException("ApplySafetyOffset doesn't make sense for clipType == CLIPPER_ADD");
                // Only clip is offset; subject goes to the clipper unchanged.
                if (applySafetyOffset == ApplySafetyOffset.Yes && clip != null)
                    clip = ApplySafetyOffsetToExPolygons(clip);

                var clipper = new PolygonClipper();
                var polytree = new PolygonTree();

                try
                {
                    // Convert subject
                    if (subject != null)
                        foreach (var expoly in subject)
                        {
                            // Add outer polygon contour
                            if (expoly.Outer != null && expoly.Outer.Count >= 3)
                                clipper.AddPath(expoly.Outer, GeometryPathRole.Subject, true);

                            // Add outer polygon holes
                            if (expoly.Holes != null)
                                foreach (var hole in expoly.Holes)
                                    if (hole != null && hole.Count >= 3)
                                        clipper.AddPath(hole, GeometryPathRole.Subject, true);
                        }

                    // Convert clip
                    if (clip != null)
                        foreach (var expoly in clip)
                        {
                            // Add outer polygon contour
                            if (expoly.Outer != null && expoly.Outer.Count >= 3)
                                clipper.AddPath(expoly.Outer, GeometryPathRole.Clip, true);

                            // Add outer polygon holes
                            if (expoly.Holes != null)
                                foreach (var hole in expoly.Holes)
                                    if (hole != null && hole.Count >= 3)
                                        clipper.AddPath(hole, GeometryPathRole.Clip, true);
                        }

                    // Perform the operation
                    clipper.Execute(clipType, polytree, fillType, fillType);

                    return polytree;
                }
                catch (Exception)
                {
                    return new PolygonTree();
                }
            }

            /// <summary>
            /// Converts each top-level node of the tree into expolygons. An exception stops the
            /// walk and returns what was collected so far, so a partial result is possible.
            /// </summary>
            public static ExPolygons PolyTreeToExPolygons(PolygonTree polytree)
            {
                var output = new ExPolygons();

                if (polytree == null || polytree.Count == 0)
                    return output;

                try
                {
                    // Convert each top-level polygon
                    for (int i = 0; i < polytree.Count; i++)
                    {
                        PolyTreeToExPolygonsRecursive(polytree.Childs[i], output);
                    }
                    return output;
                }
                catch (Exception)
                {
                    return output;
                }
            }

            /// <summary>
            /// Builds one expolygon from node: its copied contour is the outer, and each child with
            /// at least 3 points becomes a hole. Each grandchild, an island inside a hole, is
            /// converted recursively as a separate expolygon. Because this recursion runs before
            /// output.Add, nested islands appear in output before their enclosing polygon. A child
            /// with a null or short contour is skipped together with everything nested inside it.
            /// </summary>
            public static void PolyTreeToExPolygonsRecursive(PolygonNode node, ExPolygons output)
            {
                if (node == null || node.Contour == null || node.Contour.Count < 3)
                    return;

                if (node.Contour.Count >= 3)
                {

                    var expoly = new ExPolygon();
                    expoly.Outer = new List<ScaledPoint>(node.Contour);
                    expoly.Holes = new List<List<ScaledPoint>>();
                    var polygon = expoly;

                    if (node.Childs != null && node.Childs.Count > 0)
                    {
                        foreach (var child in node.Childs)
                        {
                            if (child.Contour != null)
                            {
                                if (child.Contour.Count < 3)
                                    continue;
                                polygon.Holes.Add(new List<ScaledPoint>(child.Contour));

                                if (child.Childs != null && child.Childs.Count > 0)
                                {
                                    foreach (var ch in child.Childs)
                                    {
                                        PolyTreeToExPolygonsRecursive(ch, output);
                                    }
                                }
                            }
                        }
                    }

                    output.Add(polygon);
                }
            }

            /// <summary>
            /// Same as UnionEx with NonZero; OffsetEx uses it to merge grown pieces.
            /// </summary>
            public static ExPolygons ClipperUnionEx(ExPolygons expolygons)
            {
                return UnionEx(expolygons, GeometryFillRule.NonZero);
            }

            /// <summary>
            /// Offsets every expolygon by SafetyOffset with a miter join and the default limit 2.0.
            /// If SafetyOffset is positive and more than one expolygon contributes, OffsetEx also
            /// unions the results.
            /// </summary>
            public static ExPolygons ApplySafetyOffsetToExPolygons(ExPolygons expolygons)
            {
                return OffsetEx(expolygons, SafetyOffset, GeometryJoinType.Miter);
            }

            /// <summary>
            /// Trims clip expolygons to the subject's bounding box widened by SafetyOffset / 2. An
            /// expolygon is dropped if it is null, empty or outside the box, or if its clipped
            /// outer has fewer than 3 points. Clipped holes with fewer than 3 points are dropped
            /// one by one. A null box returns the input instance unchanged, and a null or empty
            /// input gives a new empty set.
            /// </summary>
            public static ExPolygons ClipWithBBox(ExPolygons clipPolygons, BoundingBox2D subjectBBox)
            {
                if (clipPolygons == null || clipPolygons.Count == 0)
                    return new ExPolygons();
                if (subjectBBox == null)
                    return clipPolygons;

                var inflatedBBox = subjectBBox.Offset(SafetyOffset / 2);
                var filteredClipPolygons = new ExPolygons();

                foreach (var expoly in clipPolygons)
                {
                    if (expoly == null || expoly.IsEmpty())
                        continue;

                    var expolyBBox = expoly.GetBoundingBox();
                    // A bounding-box test rejects expolygons before any per-contour clipping is
                    // done.
                    if (expolyBBox == null || !inflatedBBox.IntersectsOther(expolyBBox))
                        continue;

                    var preservedOuter = expoly.Outer.Clip(inflatedBBox);
                    if (preservedOuter.Count < 3)
                        continue;

                    var preservedExpoly = preservedOuter.ToExPolygon();

                    if (expoly.Holes != null && expoly.Holes.Any())
                    {
                        foreach (var hole in expoly.Holes)
                        {
                            var clippedHole = hole.Clip(inflatedBBox);
                            if (clippedHole.Count >= 3)
                            {
                                preservedExpoly.Holes.Add(clippedHole);
                            }
                        }
                    }

                    filteredClipPolygons.Add(preservedExpoly);
                }

                return filteredClipPolygons;
            }
        }
    }
}

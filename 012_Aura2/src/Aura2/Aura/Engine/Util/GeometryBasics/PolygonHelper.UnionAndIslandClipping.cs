using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public static partial class PolygonHelper
    {
        public static List<List<List<ScaledPoint>>> UnionPoly(this List<List<List<ScaledPoint>>> one, List<ScaledPoint> other, bool alwaysClonePolys = true)
        {
            // When both inputs are null the result is null, unlike the set-based methods further
            // down, which return an empty list for missing input.
            if (one == null && other == null)
                return null;


            // If one is empty and other is empty but not null, neither early return fires and the
            // code falls through to the clip below with nothing to combine.
            if (one == null || !one.Any())
            {
                if (other != null && other.Any())
                {
                    return new List<List<List<ScaledPoint>>>()
                    {
                        new List<List<ScaledPoint>>()
                        {
                            // With alwaysClonePolys set, the single path goes through Clone rather
                            // than being placed into the result as is.
                            alwaysClonePolys ? other.Clone() : other
                        }
                    };
                }
            }

            if (other == null || !other.Any())
            {
                if (one != null && one.Any())
                    return new List<List<List<ScaledPoint>>>(alwaysClonePolys ? one.Clone() : one);
            }

            var finalRes = new List<List<List<ScaledPoint>>>();
            var one2 = MakeAHugeMess(one);

            List<List<ScaledPoint>> two;

            // Reaching this point with an empty other only happens when one is also null or empty,
            // because a non-empty one with an empty other has already returned.
            if (other == null || !other.Any())
                two = new List<List<ScaledPoint>>();
            else
            {
                two = new List<List<ScaledPoint>>();
                two.Add(other);
            }


            // Each result from the set overload is regrouped, so the returned islands may differ
            // in count from the inputs.
            foreach (var res in one2.UnionPoly(two, alwaysClonePolys))
            {
                finalRes.AddRange(res.AsGrouped());
            }


            return finalRes;
        }

        public static List<List<List<ScaledPoint>>> UnionPoly(this List<List<List<ScaledPoint>>> one, List<List<List<ScaledPoint>>> other, bool alwaysClonePolys = true)
        {
            if (one == null && other == null)
                return null;

            if (one == null || !one.Any())
            {
                if (other != null && other.Any())
                {
                    // Same pass-through rule as above: the other set is returned, cloned only when
                    // alwaysClonePolys is set.
                    return new List<List<List<ScaledPoint>>>(alwaysClonePolys ? other.Clone() : other);
                }
            }

            if (other == null || !other.Any())
            {
                if (one != null && one.Any())
                    return new List<List<List<ScaledPoint>>>(alwaysClonePolys ? one.Clone() : one);
            }

            var finalRes = new List<List<List<ScaledPoint>>>();
            var one2 = MakeAHugeMess(one);
            var two = MakeAHugeMess(other);

            foreach (var res in one2.UnionPoly(two, alwaysClonePolys))
            {
                finalRes.AddRange(res.AsGrouped());
            }

            return finalRes;
        }

        public static List<List<List<ScaledPoint>>> UnionPolyPreserveSmallAreas(this List<List<List<ScaledPoint>>> source)
        {
            if (source == null || source.Count == 0)
                return new List<List<List<ScaledPoint>>>();

            var clipper = PolygonClipper.Create();
            // Paths are added as closed subjects with no clip, so the union only merges the
            // subject paths with each other.
            clipper.AddPaths(source.MakeAHugeMess(), GeometryPathRole.Subject, true);


            var solution = new List<List<ScaledPoint>>();
            // NonZero on both sides means overlapping paths that wind the same way merge into one
            // area.
            clipper.Execute(GeometryClipType.Union, GeometryFillRule.NonZero, GeometryFillRule.NonZero, solution);

            // The flat solution is regrouped into islands, so holes end up with the outlines that
            // contain them.
            return solution.AsSingleSet().AsGrouped();

        }




        /// <summary>
        /// Union combines all polygons of the polygon set and returns the result as separate islands.
        /// </summary>
        /// <param name="source">Union the vertices of the polygons</param>
        /// <returns>Polygon consisting of the union of all polygons of the polygon set</returns>
        public static List<List<List<ScaledPoint>>> UnionPolyToSeparateIslandsSinglePass(this IReadOnlyList<List<List<ScaledPoint>>> source)
        {
            return Apan(GeometryClipType.Union, source, null);
        }

        /// <summary>
        /// Difference combines all polygons of the  clip  polygon from  subject  polygon This is a destructive effect, as such this does not return the input polygons based when output is possible.
        /// </summary>
        /// <param name="subject">The parent polygon</param>
        /// <param name="clip">The polygon to remove from subject</param>
        /// <returns>Polygon consisting of the removal of clip polygons from all subject polygons</returns>
        public static List<List<List<ScaledPoint>>> DifferencePolyToSeparateIslandsSinglePass(this IReadOnlyList<List<List<ScaledPoint>>> subject, IReadOnlyList<List<List<ScaledPoint>>> clip)
        {
            if (subject == null || subject.Count == 0)
                return new List<List<List<ScaledPoint>>>();

            if (clip == null || clip.Count == 0)
                return subject.Where(x => x != null && x.Count != 0).Select(x => x.Clone()).ToList();




            return Apan(GeometryClipType.Difference, subject, clip);
        }

        /// <summary>
        /// Intersection combines all polygons of the two polygon sets into a single polygon wherever they overlap. This is a destructive effect, as such this does not return the input polygons based when output is possible
        /// </summary>
        /// <param name="subject">The parent polygon</param>
        /// <param name="clip">The polygon set to intersect with subject</param>
        /// <returns>Polygon consisting of the overlap areas between polygon sets</returns>
        public static List<List<List<ScaledPoint>>> IntersectPolyToSeparateIslandsSinglePass(this IReadOnlyList<List<List<ScaledPoint>>> subject, IReadOnlyList<List<List<ScaledPoint>>> clip)
        {
            // An intersection with an empty side is always empty, so no clipping is done.
            if (subject == null || subject.Count == 0 || clip == null || clip.Count == 0)
                return new List<List<List<ScaledPoint>>>();


            return Apan(GeometryClipType.Intersection, subject, clip);
        }





        /// <summary>
        /// Union combines all polygons of the polygon set and returns the result as separate islands.
        /// </summary>
        /// <param name="source">Union the vertices of the polygons</param>
        /// <returns>Polygon consisting of the union of all polygons of the polygon set</returns>
        public static List<List<List<ScaledPoint>>> UnionPolyToSeparateIslandsCanonical(this IReadOnlyList<List<List<ScaledPoint>>> source)
        {
            if (source == null || source.Count == 0)
                return new List<List<List<ScaledPoint>>>();

            return ClipPolygonTree(GeometryClipType.Union, source);
        }

        /// <summary>
        /// Difference combines all polygons of the  clip  polygon from  subject  polygon This is a destructive effect, as such this does not return the input polygons based when output is possible.
        /// </summary>
        /// <param name="subject">The parent polygon</param>
        /// <param name="clip">The polygon to remove from subject</param>
        /// <returns>Polygon consisting of the removal of clip polygons from all subject polygons</returns>
        public static List<List<List<ScaledPoint>>> DifferencePolyToSeparateIslandsCanonical(this IReadOnlyList<List<List<ScaledPoint>>> subject, IReadOnlyList<List<List<ScaledPoint>>> clip)
        {
            if (subject == null || subject.Count == 0)
                return new List<List<List<ScaledPoint>>>();

            // This differs from the single-pass variant: an empty clip sends the subject through
            // Simplify with 0 instead of cloning it.
            if (clip == null || clip.Count == 0)
                return subject.Simplify(0, true);




            return ClipPolygonTree(GeometryClipType.Difference, subject, clip);
        }

        /// <summary>
        /// Intersection combines all polygons of the two polygon sets into a single polygon wherever they overlap. This is a destructive effect, as such this does not return the input polygons based when output is possible
        /// </summary>
        /// <param name="subject">The parent polygon</param>
        /// <param name="clip">The polygon set to intersect with subject</param>
        /// <returns>Polygon consisting of the overlap areas between polygon sets</returns>
        public static List<List<List<ScaledPoint>>> IntersectPolyToSeparateIslandsCanonical(this IReadOnlyList<List<List<ScaledPoint>>> subject, IReadOnlyList<List<List<ScaledPoint>>> clip)
        {
            if (subject == null || subject.Count == 0 || clip == null || clip.Count == 0)
                return new List<List<List<ScaledPoint>>>();


            return ClipPolygonTree(GeometryClipType.Intersection, subject, clip);
        }









        /// <summary>
        /// Difference combines all polygons of the  clip  polygon from  subject  polygon This is a destructive effect, as such this does not return the input polygons based when output is possible.
        /// </summary>
        /// <param name="subject">The parent polygon</param>
        /// <param name="clip">The polygon to remove from subject</param>
        /// <returns>Polygon consisting of the removal of clip polygons from all subject polygons</returns>
        public static List<List<List<ScaledPoint>>> DifferenceWithClipSafetyOffsetToSeparateIslandsSinglePass(
            this IReadOnlyList<List<List<ScaledPoint>>> subject,
            IReadOnlyList<List<List<ScaledPoint>>> clip,
            double safetyOffset)
        {
            if (subject == null || subject.Count == 0)
                return new List<List<List<ScaledPoint>>>();

            if (clip == null || clip.Count == 0)
                return subject.Where(x => x != null && x.Count != 0).Select(x => x.Clone()).ToList();

            // This check runs after the empty-input returns, so empty subject or clip never
            // throws, even with a zero offset. Any value up to .0001, including tiny positive
            // ones, is rejected.
            if (safetyOffset <= .0001)
                throw new ArgumentOutOfRangeException("You are trying to use a safetyOffset for the DifferenceWithClipSafetyOffsetToSeparateIslandsSinglePass method that is LE 0. Why are you calling the overload if you dont actually want to use a safetyOffset?");

            // The clip is grown by safetyOffset before subtraction, so more is removed from
            // subject than clip alone covers.
            var offsetClip = clip.SinglePassOffset(safetyOffset);
            // The offset clip can come back empty; in that case the subject is returned as
            // filtered copies, as for an empty clip. A non-empty result is wrapped as a single
            // clip entry.
            if (offsetClip.Count != 0)
                return Apan(GeometryClipType.Difference, subject, new List<List<List<ScaledPoint>>>() { offsetClip });
            else
                return subject.Where(x => x != null && x.Count != 0).Select(x => x.Clone()).ToList();
        }







        static List<List<List<ScaledPoint>>> ClipPolygonTree(GeometryClipType clipType, IReadOnlyList<List<List<ScaledPoint>>> pap = null, IReadOnlyList<List<List<ScaledPoint>>> rap = null)
        {
            var clipper = PolygonClipper.Create();
            var pathCount = 0;

            if (pap != null)
            {
                foreach (var pip in pap)
                {
                    // Null and empty islands are skipped so they add no paths and do not count
                    // toward pathCount.
                    if (pip != null && pip.Count != 0)
                    {
                        clipper.AddPaths(pip, GeometryPathRole.Subject, true);
                        pathCount += pip.Count;
                    }
                }
            }

            // Without any subject path there is nothing to keep, so the clip paths are never added
            // and Execute is not run.
            if (pathCount == 0)
                return new List<List<List<ScaledPoint>>>();

            if (rap != null)
            {
                foreach (var pip in rap)
                {
                    if (pip != null && pip.Count != 0)
                    {
                        // Clip paths are added only after the subject check, since with no subject
                        // every operation here yields nothing.
                        clipper.AddPaths(pip, GeometryPathRole.Clip, true);
                    }
                }
            }

            var thisSnazzyDude = PolygonTree.Create();
            var final = new List<List<List<ScaledPoint>>>();
            // The result goes into a tree rather than a flat list, so outline and hole nesting is
            // kept for Convert.
            clipper.Execute(clipType, GeometryFillRule.NonZero, GeometryFillRule.NonZero, thisSnazzyDude);
            // Convert starts from an empty path list and fills final through ref.
            Convert(new List<List<ScaledPoint>>(), thisSnazzyDude, ref final);
            return final;
        }
    }
}

/*
 * Subtracts clip geometry from subject geometry at three nesting levels: a single path, a polygon
 * as a list of paths, and a list of polygons. Each overload returns a new empty list for a null or
 * empty subject. When the clip is null or empty, it returns the subject unchanged, cloned when
 * alwaysCloneSubject is true. Otherwise some overloads flatten their inputs with MakeAHugeMess and
 * hand them to PolyClipper.Subtract. The others feed a new PolygonClipper, run a NonZero
 * difference and regroup the flat output with GetPolygons. No state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics { 
 
    public static partial class PolygonHelper
    {
        #region subtract
        /// <summary>
        /// Both sides are lists of polygons and both are flattened by MakeAHugeMess.
        /// PolyClipper.Subtract then does the work, and its groups are copied into a fresh result
        /// list.
        /// </summary>
        public static List<List<List<ScaledPoint>>> Difference(
            this List<List<List<ScaledPoint>>> subject,
            List<List<List<ScaledPoint>>> clip, 
            Int32 clearDistance = 10,
            bool alwaysCloneSubject = true,
            bool doNotDeleteSmallArea = false)
        {
            // A null or empty subject yields a new empty list rather than null, so callers can
            // iterate the result without a null check.
            if (subject == null || subject.Count == 0)
                return new List<List<List<ScaledPoint>>>();

            // With no clip there is nothing to subtract. If alwaysCloneSubject is false, the
            // caller receives the very same instance, so later edits to either list show in both.
            if (subject.Count == 0 || clip == null || clip.Count == 0)
            {
                if (alwaysCloneSubject)
                {
                    return subject.Clone();

                }
                else
                {
                    return subject;
                }
            }

            var result = new List<List<List<ScaledPoint>>>();
            var c = subject.MakeAHugeMess();

            var c2 = clip.MakeAHugeMess();

            // Arguments follow PolyClipper.Subtract's order, with doNotDeleteSmallArea before
            // alwaysCloneSubject, which differs from this method's own parameter order.
            var c3 = PolyClipper.Subtract(c, c2, clearDistance, doNotDeleteSmallArea, alwaysCloneSubject);

            if (c3.Count > 0)
                result.AddRange(c3);

            return result;
        }

        /// <summary>
        /// A single polygon minus a polygon list. Only the clip is flattened, and the subject goes
        /// to PolyClipper.Subtract as it is.
        /// </summary>
        public static List<List<List<ScaledPoint>>> Difference(
            this List<List<ScaledPoint>> subject,
            List<List<List<ScaledPoint>>> clip, Int32 clearDistance = 10,
            bool alwaysCloneSubject = true)
        {
            if (subject == null || subject.Count == 0)
                return new List<List<List<ScaledPoint>>>();


            if (subject.Count == 0 || clip == null || clip.Count == 0)
                return new List<List<List<ScaledPoint>>> {alwaysCloneSubject ? subject.Clone() : subject};

            var result = new List<List<List<ScaledPoint>>>();

            var c2 = clip.MakeAHugeMess();

            var c3 = PolyClipper.Subtract(subject, c2, clearDistance, alwaysCloneSubject);

            if (c3.Any())
                result.AddRange(c3);

            return result;
        }

        /// <summary>
        /// Same steps as the overload above, but the clip is typed as IReadOnlyList, so arrays and
        /// read-only collections can be passed.
        /// </summary>
        public static List<List<List<ScaledPoint>>> Difference(
            this List<List<ScaledPoint>> subject,
            IReadOnlyList<List<List<ScaledPoint>>> clip, Int32 clearDistance = 10,
            bool alwaysCloneSubject = true)
        {
            if (subject == null || !subject.Any())
                return new List<List<List<ScaledPoint>>>();


            if (subject == null || !subject.Any() || clip == null || !clip.Any())
                return new List<List<List<ScaledPoint>>> { alwaysCloneSubject ? subject.Clone() : subject };

            var result = new List<List<List<ScaledPoint>>>();

            var c2 = clip.MakeAHugeMess();

            var c3 = PolyClipper.Subtract(subject, c2, clearDistance, alwaysCloneSubject);

            if (c3.Any())
                result.AddRange(c3);

            return result;
        }
        

        /// <summary>
        /// A single path minus a single path, computed directly with a PolygonClipper instead of
        /// PolyClipper.
        /// </summary>
        public static List<List<List<ScaledPoint>>> Difference(
            this List<ScaledPoint> subject,
            List<ScaledPoint> clip,
            bool alwaysCloneSubject = true)
        {
            if (subject == null || !subject.Any())
                return new List<List<List<ScaledPoint>>>();

            if (!subject.Any() || clip == null || !clip.Any())
                return new List<List<List<ScaledPoint>>> { new List<List<ScaledPoint>> { alwaysCloneSubject ? subject.Clone() : subject } };

            var result = new List<List<ScaledPoint>>();

            var pc = new PolygonClipper();
            
            pc.Add(subject, GeometryPathRole.Subject,false);
            pc.Add(clip, GeometryPathRole.Clip,false);
            
            // Under NonZero filling, a point is inside wherever its winding count is nonzero, so
            // overlapping subject paths count as filled whatever their orientation.
            pc.Execute(GeometryClipType.Difference,result,GeometryFillRule.NonZero);
            

            // Execute fills result as a flat list of paths, and GetPolygons regroups them into
            // polygons. Here its first two arguments are fixed at 2 and false, not taken from the
            // caller.
            return result.GetPolygons(2, false, 195, 190);
        }

        /// <summary>
        /// A polygon minus a polygon. This is the PolygonClipper overload whose clearDistance and
        /// doNotDeleteSmallArea are passed on to GetPolygons.
        /// </summary>
        public static List<List<List<ScaledPoint>>> Difference(
            this List<List<ScaledPoint>> subject,
            List<List<ScaledPoint>> clip, 
            Int32 clearDistance = 10,
            bool doNotDeleteSmallArea = false,
            bool alwaysCloneSubject = true)
        {
            if (subject == null || !subject.Any())
                return new List<List<List<ScaledPoint>>>();
            
            if (subject == null || !subject.Any() || clip == null || !clip.Any())
                return new List<List<List<ScaledPoint>>> { alwaysCloneSubject ? subject.Clone() : subject };

            var result = new List<List<ScaledPoint>>();

            var c = new PolygonClipper();
            
            c.Add(subject, GeometryPathRole.Subject, false);
            c.Add(clip, GeometryPathRole.Clip, false);
            
            c.Execute(GeometryClipType.Difference, result, GeometryFillRule.NonZero);


            return result.GetPolygons(clearDistance, doNotDeleteSmallArea, 195, 190);
        }
        /// <summary>
        /// A list of polygons minus one path. The subject is flattened first so that all its paths
        /// enter the clipper as a single subject set.
        /// </summary>
        public static List<List<List<ScaledPoint>>> Difference(
            this List<List<List<ScaledPoint>>> subject,
            List<ScaledPoint> clip, bool alwaysCloneSubject = true)
        {
            if (subject == null || !subject.Any())
                return new List<List<List<ScaledPoint>>>();


            if (subject == null || !subject.Any() || clip == null || !clip.Any())
            {
                if (alwaysCloneSubject)
                {
                    return subject.Clone();

                }
                else
                {
                    return subject;
                }
            }

            var result = new List<List<ScaledPoint>>();

            var pc = new PolygonClipper();
            
            pc.Add(subject.MakeAHugeMess(), GeometryPathRole.Subject, false);
            pc.Add(clip, GeometryPathRole.Clip, false);
            
            pc.Execute(GeometryClipType.Difference, result, GeometryFillRule.NonZero);


            return result.GetPolygons(2, false, 195, 190);
        }

        /// <summary>
        /// A list of polygons minus one polygon. The subject is flattened, and the clip's paths are
        /// added as they are.
        /// </summary>
        public static List<List<List<ScaledPoint>>> Difference(
            this List<List<List<ScaledPoint>>> subject,
            List<List<ScaledPoint>> clip, 
            bool alwaysCloneSubject = true)
        {
            if (subject == null || !subject.Any())
                return new List<List<List<ScaledPoint>>>();


            if (subject == null || !subject.Any() || clip == null || !clip.Any())
            {
                if (alwaysCloneSubject)
                {
                    return subject.Clone();
                }

                return subject;
            }

            var result = new List<List<ScaledPoint>>();

            var pc = new PolygonClipper();
            
            pc.Add(subject.MakeAHugeMess(), GeometryPathRole.Subject, false);
            pc.Add(clip, GeometryPathRole.Clip, false);
            
            pc.Execute(GeometryClipType.Difference, result, GeometryFillRule.NonZero);


            return result.GetPolygons(2, false, 195, 190);
        }
        
        /// <summary>
        /// Both sides are lists of polygons, as in the first Difference. Here both are flattened
        /// into a single PolygonClipper pass instead of PolyClipper.Subtract, and there is no
        /// clearDistance parameter.
        /// </summary>
        public static List<List<List<ScaledPoint>>> Difference2(
            this List<List<List<ScaledPoint>>> subject,
            List<List<List<ScaledPoint>>> clip, 
            bool alwaysCloneSubject = true)
        {
            if (subject == null || !subject.Any())
                return new List<List<List<ScaledPoint>>>();


            if (subject == null || !subject.Any() || clip == null || !clip.Any())
            {
                if (alwaysCloneSubject)
                {
                    return subject.Clone();
                }

                return subject;
            }

            var result = new List<List<ScaledPoint>>();

            var pc = new PolygonClipper();
            
            pc.Add(subject.MakeAHugeMess(), GeometryPathRole.Subject, false);
            pc.Add(clip.MakeAHugeMess(), GeometryPathRole.Clip, false);
            
            pc.Execute(GeometryClipType.Difference, result, GeometryFillRule.NonZero);


            // The regrouping uses the same fixed arguments as the other PolygonClipper overloads
            // that take no clearDistance.
            return result.GetPolygons(2, false, 195, 190);
        }


        #endregion
    }
}

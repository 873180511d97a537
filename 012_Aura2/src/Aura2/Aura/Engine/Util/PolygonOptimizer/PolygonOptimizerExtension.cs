/*
 * Helpers for polygons held as lists of segments or points: rotating a list so a chosen index
 * comes first, and testing whether two polygons have the same vertices in any order. The segment
 * comparison reduces each polygon to its segments' start points and passes them to the point
 * comparison, which uses up matches from a copy of the second list.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.PolygonOptimizer
{
    public static class PolygonOptimizerExtension
    {
        /// <summary>The polygon's points: the start of every segment, in order.</summary>
        public static List<ScaledPoint> ConvertThisSegmentListPolyByOneStep(this List<Segment> segments)
        {
            return segments.Select(segment => segment.Start).ToList();
        }

        /// <summary>A new list with the same points, so the caller can take points out of it.</summary>
        public static List<ScaledPoint> ConvertThisPointListPolyByOneStep(this List<ScaledPoint> points)
        {
            return new List<ScaledPoint>(points);
        }

        /// <summary>
        /// Maps each old index i to its place after rotation, (i - newStartIndex + lstCount) %
        /// lstCount; with 4 items and start 1 this gives 3, 0, 1, 2. Adding lstCount keeps the
        /// result non-negative for starts inside the list. A count of zero or less returns null.
        /// </summary>
        public static List<int> NewOrder(int lstCount, int newStartIndex)
        {
            if (lstCount <= 0)
                return null;
            var result = new List<int>(lstCount);
            for (int i = 0; i < lstCount; i++)
            {
                int targetIndex = (i - newStartIndex + lstCount) % lstCount;
                result.Add(targetIndex);
            }
            return result;
        }

        /// <summary>
        /// Rotates so the item at newStartIndex comes first and the rest wrap around: [a,b,c,d]
        /// with start 1 becomes [b,c,d,a]. A null or empty list, or an index outside 0..Count-1,
        /// returns null; the source list is left as it was.
        /// </summary>
        public static List<T> ReorderList<T>(this List<T> source, int newStartIndex)
        {
            if (source == null || !source.Any() || newStartIndex >= source.Count || newStartIndex < 0)
                return null;
            List<int> newOrder = NewOrder(source.Count, newStartIndex);
            T[] array = new T[source.Count];
            for (int i = 0; i < source.Count; i++)
            {
                int targetIndex = newOrder[i];
                // Writes each item to its mapped slot in a new array rather than reading from
                // mapped slots.
                array[targetIndex] = source[i];
            }
            return System.Linq.Enumerable.ToList(array);
        }

        /// <summary>
        /// Null or empty lists give false, as do sizes that differ by more than one.
        /// </summary>
        public static bool IsTheSamePoly(this List<Segment> source, List<Segment> check)
        {
            if (source != null && source.Any() && check != null && check.Any())
            { 
                var a = source.Count;
                var j = check.Count;
                if (a != j)
                {
                    var b = Math.Abs(a - j);
                    if (b != 1)
                    {
                        return false;
                    }
                }
                var firstPoly = source.ConvertThisSegmentListPolyByOneStep();
                var secondPoly = check.ConvertThisSegmentListPolyByOneStep();
                return firstPoly.IsTheSamePoly(secondPoly);
            }
            return false;
        }

        public static bool IsTheSamePoly(this List<ScaledPoint> source, List<ScaledPoint> check)
        {
            if (source != null && source.Any() && check != null && check.Any())
            {
                var a = source.Count;
                var j = check.Count;
                if (a != j)
                {
                    var b = Math.Abs(a - j);
                    if (b != 1)
                    {
                        return false;
                    }
                }
                List<ScaledPoint> poly2 = check.ConvertThisPointListPolyByOneStep();
                bool result = true;
                foreach (var point in source)
                {
                    // Each source point takes one equal point (by ==) out of the copy, so a
                    // repeated point must appear as often in both lists; order does not matter.
                    var point2 = poly2.FirstOrDefault(cusat => cusat == point);
                    // FirstOrDefault gives a default value when nothing matches, so IndexOf checks
                    // that the value is really in the copy.
                    if (poly2.IndexOf(point2) == -1)
                    {
                        result = false;
                        break;
                    }
                    poly2.Remove(point2);
                }
                // Points left in the copy are ones in check that source lacks.
                if (poly2.Count != 0)
                {
                    result = false;
                }
                return result;
            }
            return false;
        }
    }
}

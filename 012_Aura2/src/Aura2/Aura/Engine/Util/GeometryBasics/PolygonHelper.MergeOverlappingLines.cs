/*
 * Converts polygons between point and segment form, transforms them by a matrix, cuts one
 * polygon's segments against another, and merges pairs of nearby opposite-running segments into a
 * single midline segment that carries an extrusion-width correction. The point-based
 * MergeOverlappingLines does the core work: it turns the points into closed segments, pairs them,
 * replaces the first of each pair with the midline, drops the partner, and splits what remains
 * into connected islands. The overloads that take only tryingEWUM set the thresholds from it and
 * drop short islands. The two-polygon variant first cuts each side against the other with
 * DestructWithPolygon and then merges across the two sides. The Clone helpers copy each segment,
 * so the working lists can change without touching the caller's lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public static partial class PolygonHelper
    {
        public static List<Aura2.Geometry.ScaledPoint> SegmentsToPoints(this List<Segment> polygon)
        {
            // Holds the most recently emitted point, so an endpoint shared by consecutive segments
            // is written only once.
            Aura2.Geometry.ScaledPoint last = default;
            int i;
            if (polygon == null || polygon.Any() == false)
            {
                return null;
            }

            List<Aura2.Geometry.ScaledPoint> ret = new List<Aura2.Geometry.ScaledPoint>();

            last = polygon[0].Pointb;
            ret.Add(polygon[0].Pointa);
            ret.Add(polygon[0].Pointb);

            // For segments (A,B),(B,C),(C,A) the output first grows to A,B,C,A, because each
            // Pointa equals the previous Pointb and is skipped.
            for (i = 1; i < polygon.Count; i++)
            {
                if (last != polygon[i].Pointa)
                {
                    ret.Add(polygon[i].Pointa);
                    last = polygon[i].Pointa;
                }

                if (last != polygon[i].Pointb)
                {
                    ret.Add(polygon[i].Pointb);
                    last = polygon[i].Pointb;
                }
            }

            // remove the last point as it's wrapping back
            // to the start point
            if (last == ret[0])
            {
                // In the (A,B),(B,C),(C,A) case the trailing A is dropped, which leaves A,B,C.
                ret.RemoveAt(ret.Count - 1);
            }

            return ret;
        }

        [ExcludeFromCodeCoverage]
        public static void ApplyMatrix(this List<List<Aura2.Geometry.ScaledPoint>> polygons, PointMatrix matrix)
        {
            // Changes the caller's inner lists in place, point by point, and returns nothing.
            foreach (List<Aura2.Geometry.ScaledPoint> polygon in polygons)
            {
                for (int i = 0; i < polygon.Count; i++)
                {
                    polygon[i] = polygon[i].ApplyMatrix(matrix);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public static List<Segment> ApplyMatrix(this List<Segment> polygons, PointMatrix matrix)
        {
            // Unlike the overload above, this builds a new list and leaves the input list as it
            // is.
            List<Segment> ret = new List<Segment>();

            foreach (Segment segment in polygons)
            {
                ret.Add(segment.ApplyMatrix(matrix));
            }

            return ret;
        }

        public static List<Aura2.Geometry.ScaledPoint> DestructWithPolygon(this List<Aura2.Geometry.ScaledPoint> sourcePolygon, List<Aura2.Geometry.ScaledPoint> destructingPolygon, long maxProximityDistance)
        {
            if (sourcePolygon == null || sourcePolygon.Any() == false)
            {
                return null;
            }

            // destructingPolygon must not be null, because Any throws on null. An empty cutter
            // returns the very same source list, not a copy.
            if (destructingPolygon.Any() == false)
            {
                return sourcePolygon;
            }

            // A closed segment list is built here so the closing edge back to the first point is
            // also cut.
            List<Segment> workingPolygon = sourcePolygon.SegmentizePolygon().ClosePolygon();

            // this loop points at each `Segment` from the source polygon from end to
            // start.
            for (int fromSegment = workingPolygon.Count - 1; fromSegment >= 0; fromSegment--)
            {
                // each piece of destructed polygon
                List<Segment> pieces = workingPolygon[fromSegment].Destruct(destructingPolygon, maxProximityDistance);

                // An empty result from Destruct keeps the original segment. Otherwise the pieces
                // take its place, in their own order.
                if (pieces.Any())
                {
                    workingPolygon.RemoveAt(fromSegment);
                    workingPolygon.InsertRange(fromSegment, pieces);
                }
            }

            return workingPolygon.SegmentsToPoints();
        }

        public static List<Segment> DestructWithPolygon(this List<Segment> sourcePolygon, List<Segment> destructingPolygon, long maxProximityDistance)
        {
            if (sourcePolygon == null || sourcePolygon.Any() == false)
            {
                return null;
            }

            if (destructingPolygon.Any() == false)
            {
                return sourcePolygon;
            }

            // The segments are cloned so the caller's list and its segment objects are not changed
            // by the replacement below.
            List<Segment> workingPolygon = sourcePolygon.Clone();

            // this loop points at each `Segment` from the source polygon from end to
            // start.
            for (int fromSegment = workingPolygon.Count - 1; fromSegment >= 0; fromSegment--)
            {
                // each piece of destructed polygon
                List<Segment> pieces = workingPolygon[fromSegment].Destruct(destructingPolygon, maxProximityDistance);

                if (pieces.Any())
                {
                    workingPolygon.RemoveAt(fromSegment);
                    workingPolygon.InsertRange(fromSegment, pieces);
                }
            }

            return workingPolygon;
        }

        public static List<List<Segment>> MergeOverlappingLines(this List<Aura2.Geometry.ScaledPoint> polygon, long maxProximityDistance, long minProximityDistance, long tryingEWUM)
        {
            // Maps each merged midline to First and each absorbed partner to Second. Only Second
            // entries are removed later.
            Dictionary<Segment, OverlapFlag> SegmentClasses = new Dictionary<Segment, OverlapFlag>();

            // A polygon whose closed perimeter is under 12 times maxProximityDistance is returned
            // whole, as one cloned island, with no merging.
            if (polygon.SegmentizePolygon().ClosePolygon().Sum(s => s.Length) < 12 * maxProximityDistance)
            {
                return new List<List<Segment>>() { polygon.SegmentizePolygon().ClosePolygon().Clone() };
            }

            List<Segment> clearedPolygon = polygon.SegmentsFromPolygon(maxProximityDistance)
                                                  .ClosePolygon();

            // select all combinations of segments
            for (int firstIndex = 0; firstIndex < clearedPolygon.Count; firstIndex++)
            {
                for (int secondIndex = firstIndex + 1; secondIndex < clearedPolygon.Count; secondIndex++)
                {
                    // The two distances pair the ends crosswise, first.Pointa with second.Pointb
                    // and first.Pointb with second.Pointa, so a match needs the two segments to
                    // run in opposite directions.
                    long distanceAA = (clearedPolygon[firstIndex].Pointa - clearedPolygon[secondIndex].Pointb).VectorLength;
                    long distanceBB = (clearedPolygon[firstIndex].Pointb - clearedPolygon[secondIndex].Pointa).VectorLength;

                    // skip if not near
                    if (distanceAA >= maxProximityDistance || distanceBB >= maxProximityDistance)
                    {
                        continue;
                    }

                    // fix EWUM
                    long fixRangeMin = Math.Min(distanceAA, distanceBB);

                    if (fixRangeMin <= minProximityDistance)
                    {
                        continue;
                    }

                    Aura2.Geometry.ScaledPoint start = clearedPolygon[firstIndex].Pointa;
                    Aura2.Geometry.ScaledPoint end = clearedPolygon[secondIndex].Pointb;
                    // move is half the vector from the first segment's start to the partner's end.
                    // The pair is kept only when GetLineDistance between this offset and the first
                    // segment's left perpendicular is positive, which restricts matches to one
                    // side of the first segment.
                    Aura2.Geometry.ScaledPoint move = ((start + end) / 2) - start;

                    if (PolygonHelper.GetLineDistance((clearedPolygon[firstIndex].Pointb - start).GetPerpendicularLeft(), move) <= 0)
                    {
                        continue;
                    }

                    // The midline runs from the midpoint of first.Pointa and second.Pointb to the
                    // midpoint of first.Pointb and second.Pointa, halfway between the two
                    // segments.
                    Segment fix = new Segment((clearedPolygon[firstIndex].Pointa + clearedPolygon[secondIndex].Pointb) / 2,
                                              (clearedPolygon[firstIndex].Pointb + clearedPolygon[secondIndex].Pointa) / 2);
                    // With fixRangeMin 700 and tryingEWUM 10, the correction is 700/10 + 2 = 72.
                    fix.ExtrusionWidthCorrection = Convert.ToDouble(fixRangeMin) / Convert.ToDouble(tryingEWUM) + 2;

                    clearedPolygon[firstIndex] = fix;

                    // Dictionary.Add throws on a duplicate key, so a segment that was already
                    // labelled keeps its first label.
                    if (SegmentClasses.ContainsKey(clearedPolygon[firstIndex]) == false)
                    {
                        SegmentClasses.Add(clearedPolygon[firstIndex], OverlapFlag.First);
                    }

                    if (SegmentClasses.ContainsKey(clearedPolygon[secondIndex]) == false)
                    {
                        SegmentClasses.Add(clearedPolygon[secondIndex], OverlapFlag.Second);
                    }

                    // Each first segment merges with at most one partner, the lowest-indexed match
                    // after it.
                    break;
                }
            }

            // Only the partners recorded under OverlapFlag.Second are removed. The merged
            // replacements, recorded under OverlapFlag.First, stay with their width correction.
            clearedPolygon.RemoveAll(s => SegmentClasses.TryGetValue(s, out OverlapFlag flag) && flag == OverlapFlag.Second);

            List<List<Segment>> ret = new List<List<Segment>>();
            List<Segment> island = new List<Segment>();

            // A new island starts wherever a segment's Pointa differs from the previous segment's
            // Pointb. Removing partners therefore splits the closed loop into open chains.
            foreach (Segment segment in clearedPolygon)
            {
                Segment last = island.LastOrDefault();
                if (last != null && last.Pointb != segment.Pointa)
                {
                    ret.Add(island);
                    island = new List<Segment>();
                }

                island.Add(segment);
            }

            if (island.Any())
            {
                ret.Add(island);
            }

            return ret;
        }

        [ExcludeFromCodeCoverage]
        public static List<List<Segment>> MergeOverlappingLines(this List<Segment> polygon, long maxProximityDistance, long minProximityDistance, long tryingEWUM)
                        {
            // Goes back through point form, so the segments are rebuilt from their endpoints
            // rather than used directly.
            return polygon.SegmentsToPoints().MergeOverlappingLines(maxProximityDistance, minProximityDistance, tryingEWUM);
        }

        [ExcludeFromCodeCoverage]
        public static List<List<Segment>> MergeOverlappingLines(this List<Segment> polygon, long tryingEWUM)
        {
            // Both thresholds are cast to int, so 100 * tryingEWUM must fit in an int. With
            // tryingEWUM 10 this gives 1000 and 500.
            int maxProximityDistance = (int)(100 * tryingEWUM);
            int minProximityDistance = (int)(50 * tryingEWUM);

            List<List<Segment>> segments = polygon.MergeOverlappingLines(maxProximityDistance, minProximityDistance, tryingEWUM);

            List<List<Segment>> ret = new List<List<Segment>>();
            foreach (List<Segment> seg in segments)
            {
                // Islands whose total length is at most maxProximityDistance, for example 1000 or
                // less when tryingEWUM is 10, are discarded.
                if (seg.Sum((s => s.Length)) <= maxProximityDistance)
                {
                    continue;
                }

                ret.Add(seg);
            }

            return ret;
        }

        public static (List<List<Segment>>, List<List<Segment>>) MergeOverlappingLines(List<Segment> polygonOne, List<List<Segment>> polygonsTwo, long maxProximityDistance, long minProximityDistance, long tryingEWUM)
        {
            Dictionary<Segment, OverlapFlag> SegmentLabels = new Dictionary<Segment, OverlapFlag>();
            
            // polygonsTwo is collapsed into one segment list, so all of its islands are matched as
            // a single pool.
            List<Segment> segmentsTwo = MakeAHugeMess(polygonsTwo);

            // An empty polygonOne makes DestructWithPolygon return null, and the loop below would
            // then fail. polygonOne must hold segments.
            List<Segment> clearedPolygonOne    = polygonOne.Clone().DestructWithPolygon(segmentsTwo, maxProximityDistance);
            List<Segment> clearedPolygonsTwoRet = segmentsTwo.Clone().DestructWithPolygon(polygonOne, maxProximityDistance);

            for (int firstIndex = 0; firstIndex < clearedPolygonOne.Count; firstIndex++)
            {
                // Every pair across the two lists is tried, not only i<j, because the segments
                // come from different polygons.
                for (int secondIndex = 0; secondIndex < clearedPolygonsTwoRet.Count; secondIndex++)
                {
                    // select all combinations of segments
                    long distanceAB = (clearedPolygonOne[firstIndex].Pointa - clearedPolygonsTwoRet[secondIndex].Pointb).VectorLength;
                    long distanceBA = (clearedPolygonOne[firstIndex].Pointb - clearedPolygonsTwoRet[secondIndex].Pointa).VectorLength;

                    // skip if not near
                    if (distanceAB >= maxProximityDistance)
                    {
                        continue;
                    }

                    if (distanceBA >= maxProximityDistance)
                    {
                        continue;
                    }

                    // With minProximityDistance 0, as the wrapper below passes, only pairs whose
                    // crosswise ends coincide exactly are skipped here.
                    long distance = Math.Min(distanceAB, distanceBA);

                    // fix EWUM
                    if (distance <= minProximityDistance)
                    {
                        continue;
                    }

                    // skip if not overlap
                    if (PolygonHelper.GetLineDistance(clearedPolygonOne[firstIndex].Pointb - clearedPolygonOne[firstIndex].Pointa,
                                                      clearedPolygonsTwoRet[secondIndex].Pointb - clearedPolygonsTwoRet[secondIndex].Pointa) >= 0)
                    {
                        continue;
                    }

                    Aura2.Geometry.ScaledPoint start = (clearedPolygonOne[firstIndex].Pointa + clearedPolygonsTwoRet[secondIndex].Pointb) / 2;
                    Aura2.Geometry.ScaledPoint end = (clearedPolygonOne[firstIndex].Pointb + clearedPolygonsTwoRet[secondIndex].Pointa) / 2;

                    Segment fix = new Segment(start, end);
                    // The same correction as in the single-polygon merge: distance / tryingEWUM +
                    // 2.
                    fix.ExtrusionWidthCorrection = Convert.ToDouble(distance) / Convert.ToDouble(tryingEWUM) + 2;
                    
                    // Only polygon one holds the midline. Its partner in polygon two is removed
                    // below.
                    clearedPolygonOne[firstIndex] = fix;
                    
                    if (SegmentLabels.ContainsKey(clearedPolygonOne[firstIndex]) == false)
                    {
                        SegmentLabels.Add(clearedPolygonOne[firstIndex], OverlapFlag.First);
                    }

                    if (SegmentLabels.ContainsKey(clearedPolygonsTwoRet[secondIndex]) == false)
                    {
                        SegmentLabels.Add(clearedPolygonsTwoRet[secondIndex], OverlapFlag.Second);
                    }

                    break;
                }
            }

            // Every labelled segment is removed from list two, whatever its flag.
            clearedPolygonsTwoRet.RemoveAll(s => SegmentLabels.ContainsKey(s));

            List<List<Segment>> ret = new List<List<Segment>>();
            List<Segment> island = new List<Segment>();

            // Both lists are split into islands by the same end-to-start continuity test as in the
            // single-polygon merge.
            foreach (Segment segment in clearedPolygonOne)
            {
                Segment last = island.LastOrDefault();
                if (last != null && last.Pointb != segment.Pointa)
                {
                    ret.Add(island);
                    island = new List<Segment>();
                }

                island.Add(segment);
            }

            if (island.Any())
            {
                ret.Add(island);
            }

            List<List<Segment>> ret2 = new List<List<Segment>>();
            List<Segment> island2 = new List<Segment>();

            foreach (Segment segment in clearedPolygonsTwoRet)
            {
                Segment last = island2.LastOrDefault();
                if (last != null && last.Pointb != segment.Pointa)
                {
                    ret2.Add(island2);
                    island2 = new List<Segment>();
                }

                island2.Add(segment);
            }

            if (island2.Any())
            {
                ret2.Add(island2);
            }

            return (ret, ret2);
        }

        public static (List<List<Segment>>, List<List<Segment>>) MergeOverlappingLines(List<Segment> polygonOne, List<List<Segment>> polygonsTwo, long tryingEWUM)
        {
            // minProximityDistance is 0 here, unlike the single-polygon wrapper, so any crosswise
            // end distance above zero and below 100 * tryingEWUM can merge.
            int maxProximityDistance = (int)(100 * tryingEWUM);
            int minProximityDistance = 0;

            (List<List<Segment>> segmentsOne, List<List<Segment>> segmentsTwo) =
                PolygonHelper.MergeOverlappingLines(polygonOne, polygonsTwo, maxProximityDistance, minProximityDistance, tryingEWUM);

            List<List<Segment>> ret1 = new List<List<Segment>>();
            foreach (List<Segment> seg in segmentsOne)
            {
                // Short islands are filtered on each side separately, with the same length limit
                // as maxProximityDistance.
                if (seg.Sum(s => s.Length) <= maxProximityDistance)
                {
                    continue;
                }

                ret1.Add(seg);
            }

            List<List<Segment>> ret2 = new List<List<Segment>>();
            foreach (List<Segment> seg in segmentsTwo)
            {
                if (seg.Sum(s => s.Length) <= maxProximityDistance)
                {
                    continue;
                }

                ret2.Add(seg);
            }

            return (ret1, ret2);
        }

        public static List<Segment> Clone(this List<Segment> polygon)
        {
            // A null list gives null, and an empty list gives a new empty list rather than the
            // same instance.
            if (polygon == null)
            {
                return null;
            }

            if (polygon.Any() == false)
            {
                return new List<Segment>();
            }

            List<Segment> ret = new List<Segment>();

            foreach (Segment segment in polygon)
            {
                // Each segment is copied through Segment.Clone, so later replacements in the
                // result do not alter the source list.
                ret.Add(segment.Clone());
            }

            return ret;
        }

        public static List<List<Segment>> Clone(this List<List<Segment>> island)
        {
            if (island == null)
            {
                return null;
            }

            if (island.Any() == false)
            {
                return new List<List<Segment>>();
            }

            List<List<Segment>> ret = new List<List<Segment>>();

            foreach (List<Segment> polygon in island)
            {
                // Each inner list is cloned through the overload above, so a null inner list
                // becomes a null entry.
                ret.Add(polygon.Clone());
            }

            return ret;
        }
    }
}

/*
 * Reorders a closed toolpath so it begins at the point nearest a requested position, for two
 * segment types: double-based model segments and integer scaled-point segments. Each public Rotate
 * overload supplies point accessors, flag setters and split lambdas to one generic Rotate. That
 * method groups segments into runs that each open with a non-extrusion segment, finds the segment
 * whose projection lies nearest the position, and splits that run there. It then re-emits all runs
 * so output starts at that point. Points are matched and measured in XY only, and distances are
 * compared as squared lengths.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

public static class ClosedGapPathStart
{
    private const double MergeSqrtTolerance = 0.001;
    
    public static List<ModelPathSegmentD> Rotate(List<ModelPathSegmentD> path, ModelPathPointD position)
    {
        // The position is rounded the same way the accessors round segment endpoints, so point
        // equality checks are consistent; split lambdas convert back with Unrounded before
        // touching real segments.
        position = Rounded(position);
        return Rotate(path, position, ConstantProvider.NumericConstants(27), seg => Rounded(seg.StartPoint), seg => Rounded(seg.EndPoint), seg => seg.IsExtrusion, (seg, first) => seg.IsTravel = first, seg => seg.SourceIdentity, (seg, identity) => seg.SourceIdentity = identity, seg => seg.Clone(),
            (seg, point) => seg.SplitAt(Unrounded(point)),
            (seg, point, atEnd) =>
                {
                    // Produces two clones: before runs from pathPoint to target and after runs
                    // from target back to pathPoint, where pathPoint is the end when atEnd is true
                    // and the start otherwise.
                    ModelPathPointD pathPoint = atEnd ? seg.EndPoint : seg.StartPoint;
                    ModelPathSegmentD before = seg.Clone();
                    ModelPathSegmentD after = seg.Clone();
                    after.EndPoint = pathPoint;
                    before.StartPoint = pathPoint;
                    ModelPathPointD target = Unrounded(point);
                    after.StartPoint = target;
                    before.EndPoint = target;
                    return (before, after);
                });
    }
    
    /// <summary>
    /// The radius here is 1, so radiusSquared is 1 and a squared distance below it on integer
    /// coordinates means an XY match. Split targets are truncated to long in a checked context, so
    /// out-of-range values throw OverflowException.
    /// </summary>
    public static List<Segment> Rotate(List<Segment> path, Aura2.Geometry.ScaledPoint position)
    {
        ModelPathPointD scaledPosition = Rounded(position);
        return Rotate(path, scaledPosition, 1.0, seg => Rounded(seg.StartPoint), seg => Rounded(seg.EndPoint), seg => seg.IsExtrusion, (seg, first) => seg.IsTravel = first, seg => seg.SourceIdentity, (seg, identity) => seg.SourceIdentity = identity, seg => seg.Clone(),
            (seg, point) => seg.SplitAt(checked(new Aura2.Geometry.ScaledPoint((long)point.X, (long)point.Y, (long)point.Z))),
            (seg, point, atEnd) =>
            {
                Aura2.Geometry.ScaledPoint pathPoint = atEnd ? seg.EndPoint : seg.StartPoint;
                Segment before = seg.Clone();
                Segment after = seg.Clone();
                after.EndPoint = pathPoint;
                before.StartPoint = pathPoint;
                Aura2.Geometry.ScaledPoint target = checked(new Aura2.Geometry.ScaledPoint((long)point.X, (long)point.Y, (long)point.Z));
                after.StartPoint = target;
                before.EndPoint = target;
                return (before, after);
            });
    }

    public static List<List<ModelPathSegmentD>> ExtrusionPaths(List<ModelPathSegmentD> path) => ExtrusionPaths(path, seg => seg.IsExtrusion);

    public static List<List<Segment>> ExtrusionPaths(List<Segment> path) => ExtrusionPaths(path, seg => seg.IsExtrusion);

    /// <summary>
    /// Starts a new run at the first item and at every non-extrusion item; for example [T, E, E, T,
    /// E] gives [[T, E, E], [T, E]], and [E, T, E] gives [[E], [T, E]].
    /// </summary>
    private static List<List<T>> ExtrusionPaths<T>(List<T> path, Func<T, bool> isExtrusion)
    {
        List<List<T>> pathList = [];
        foreach (T target in path)
        {
            if (pathList.Count is 0 || !isExtrusion(target))
            {
                pathList.Add([]);
            }
            pathList[^1].Add(target);
        }

        return pathList;
    }

    private static ModelPathPointD Rounded(Aura2.Geometry.ScaledPoint point) => new(point.X, point.Y, point.Z);
    /// <summary>
    /// Divides X and Y by the same constant that Unrounded multiplies by and rounds to whole
    /// numbers, leaving Z as is; the checked casts throw on overflow.
    /// </summary>
    private static ModelPathPointD Rounded(ModelPathPointD point) => checked(new ModelPathPointD((long)Math.Round(point.X / ConstantProvider.NumericConstants(1)), (long)Math.Round(point.Y / ConstantProvider.NumericConstants(1)), point.Z));
    private static ModelPathPointD Unrounded(ModelPathPointD point) => new(point.X * ConstantProvider.NumericConstants(1), point.Y * ConstantProvider.NumericConstants(1), point.Z);

    private static List<T> Rotate<T>(List<T> path, ModelPathPointD position, double radius, Func<T, ModelPathPointD> startPoint, Func<T, ModelPathPointD> endPoint, Func<T, bool> isExtrusion, Action<T, bool> setTravel, Func<T, ExtrusionSourceIdentity> getSourceIdentity, Action<T, ExtrusionSourceIdentity> setSourceIdentity, Func<T, T> clone, Func<T, ModelPathPointD, (T, T)> split, Func<T, ModelPathPointD, bool, (T, T)> splitWithFlag)
    {
        // An empty or open path, whose first start and last end differ in XY, is returned as the
        // same list instance, untouched.
        if (path.Count is 0 || !IsVectorPointEqual(startPoint(path[0]), endPoint(path[^1])))
        {
            return path;
        }
        
        // The identity is written into the caller's segments before cloning, so input and output
        // share it.
        ExtrusionSourceIdentity sourceIdentity = getSourceIdentity(path[0]) ?? ExtrusionSourceIdentity.Create(ExtrusionSourceKind.Unknown);
        foreach (T item in path)
        {
            setSourceIdentity(item, sourceIdentity);
        }

        // Runs hold clones, so later splitting and travel flags never alter the input segments.
        List<List<T>> pList = [];
        foreach (T item in path)
        {
            if (pList.Count is 0 || !isExtrusion(item))
            {
                pList.Add([]);
            }
            pList[^1].Add(clone(item));
        }

        int index = 0;
        int index2 = 0;
        ModelPathPointD sP = startPoint(path[0]); // nearest point.
        double minDist = double.MaxValue;
        // Strict comparison keeps the first segment found when distances tie.
        for (int listIndex = 0; listIndex < pList.Count; listIndex++)
        {
            for (int j = 0; j < pList[listIndex].Count; j++)
            {
                T k = pList[listIndex][j];
                ModelPathPointD m = Perpendicular(position, startPoint(k), endPoint(k));
                double dist = ReturnDistance(m, position);
                if (dist >= minDist)
                {
                    continue;
                }
                
                minDist = dist;
                index = listIndex;
                index2 = j;
                sP = m;
            }
        }

        T nearest = pList[index][index2];
        double toStart = ReturnDistance(position, startPoint(nearest));
        double toEnd = ReturnDistance(position, endPoint(nearest));
        double radiusSquared = radius * radius;
        // When the nearest segment's closer endpoint lies within the radius, the start snaps to
        // that endpoint instead of the projected point.
        if (toStart < toEnd) // closer to start than end
        {
            if (toStart < radiusSquared) // closer to startpoint than radius
            {
                sP = startPoint(nearest);
            }
        }
        else if (toEnd < radiusSquared)
        {
            sP = endPoint(nearest);
        }

        List<T> eL = pList[index];
        // A hit at index n splits the run into segments before n and from n on; a hit on the final
        // end returns Count, leaving list empty.
        int splitIndex = PathSplitAtPoint(eL, sP);
        List<T> head;
        List<T> list;
        if (splitIndex >= 0)
        {
            head = eL.GetRange(0, splitIndex);
            list = eL.GetRange(splitIndex, eL.Count - splitIndex);
        }
        else
        {
            // The projected point matches no endpoint, so the segment nearest to it is searched
            // again, seeded with the run's first start.
            int nearestIndex = 0;
            ModelPathPointD start = startPoint(eL[0]);
            double nearestLen = Math.Sqrt(ReturnDistance(start, sP));
            for (int segIndex = 0; segIndex < eL.Count; segIndex++)
            {
                ModelPathPointD renewStart = Perpendicular(sP, startPoint(eL[segIndex]), endPoint(eL[segIndex]));
                double renewLen = Math.Sqrt(ReturnDistance(renewStart, sP));
                if (renewLen >= nearestLen)
                {
                    continue;
                }
                
                start = renewStart;
                nearestLen = renewLen;
                nearestIndex = segIndex;
            }

            int ind = PathSplitAtPoint(eL, start);
            if (ind >= 0)
            {
                head = eL.GetRange(0, ind);
                // Math.Min guards ind equal to Count, which means the match was the last segment's
                // end; atEnd then tells the lambda to use that end.
                T source = eL[Math.Min(ind, eL.Count - 1)];
                (T, T) g = splitWithFlag(source, sP, ind == eL.Count);
                head.Add(g.Item1);
                list = eL.GetRange(ind, eL.Count - ind);
                list.Insert(0, g.Item2);
            }
            else
            {
                (T, T) g = split(eL[nearestIndex], sP);
                head = eL.GetRange(0, nearestIndex);
                head.Add(g.Item1);
                list = [g.Item2];
                list.AddRange(eL.Skip(nearestIndex + 1));
            }
        }

        // A single run is rotated in place; otherwise the run is replaced by head followed by
        // list, inserting list first so head lands before it and skipping empty parts.
        switch (pList.Count)
        {
            case 1:
                list.AddRange(head);
                pList[0] = list;
                break;
            default:
            {
                pList.RemoveAt(index);
                if (list.Count > 0)
                {
                    pList.Insert(index, list);
                }

                if (head.Count > 0)
                {
                    pList.Insert(index, head);
                }
                break;
            }
        }

        for (int ix = 0; ix < pList.Count; ix++)
        {
            List<T> iNC = pList[ix];
            int iCS = 0;
            double iRC = double.MaxValue;
            // j runs to Count inclusive so the run's final end point is also a candidate.
            for (int j = 0; j <= iNC.Count; j++)
            {
                double k = ReturnDistance(j == iNC.Count ? endPoint(iNC[^1]) : startPoint(iNC[j]), sP);
                
                if (k >= iRC)
                {
                    continue;
                }

                iRC = k;
                iCS = j;
            }

            // Runs whose nearest vertex is not within the radius of sP are skipped.
            if (iRC >= radiusSquared)
            {
                continue;
            }

            // Output order: this run from the chosen vertex, the later runs, the earlier runs,
            // then this run's leading part.
            List<List<T>> nL =
            [
                iNC[iCS..],
            ];
            nL.AddRange(pList.Skip(ix + 1));
            nL.AddRange(pList.Take(ix));
            nL.Add(iNC[..iCS]);
            List<T> pc = [];
            foreach (List<T> nc in nL)
            {
                for (int s2 = 0; s2 < nc.Count; s2++)
                {
                    // Only each run's first segment is marked as travel; the rest are cleared.
                    setTravel(nc[s2], s2 is 0);
                    pc.Add(nc[s2]);
                }
            }

            foreach (T eff in pc)
            {
                setSourceIdentity(eff, sourceIdentity);
            }

            return pc;
        }

        // Reached only when no run has a vertex within the radius of sP.
        throw new InvalidOperationException(StringTable.GetFormatString(9293));

        // Returns the index of the first segment starting at point, Count if it equals the last
        // end, or -1.
        int PathSplitAtPoint(List<T> segments, ModelPathPointD point)
        {
            for (int n = 0; n < segments.Count; n++)
            {
                if (IsVectorPointEqual(startPoint(segments[n]), point))
                {
                    return n;
                }
            }

            return IsVectorPointEqual(endPoint(segments[^1]), point) ? segments.Count : -1;
        }
    }

    /// <summary>
    /// Projects point onto the segment; for a line (0,0) to (10,0) and point (3,4), divide is (7*10
    /// + -4*0) / 100 = 0.7, giving (0.3*10, 0) = (3, 0).
    /// </summary>
    private static ModelPathPointD Perpendicular(ModelPathPointD point, ModelPathPointD lineStart, ModelPathPointD lineEnd)
    {
        if (IsVectorPointEqual(lineStart, lineEnd))
        {
            return lineStart;
        }

        double disX = lineEnd.X - lineStart.X;
        double disY = lineEnd.Y - lineStart.Y;
        double d = disX * disX + disY * disY;
        double divide = ((lineEnd.X - point.X) * disX + (lineEnd.Y - point.Y) * disY) / d;
        // divide measures from lineEnd toward lineStart, so 0 to 1 keeps the projection on the
        // segment; coordinates are truncated to long.
        if (divide >= 0 && divide <= 1)
        {
            return checked(new ModelPathPointD((long)(divide * lineStart.X + (1 - divide) * lineEnd.X), (long)(divide * lineStart.Y + (1 - divide) * lineEnd.Y), lineStart.Z));
        }
        
        // Outside the segment the nearer endpoint is returned; point (-5,2) gives divide 1.5, and
        // squared distances 29 versus 229 pick lineStart.
        if (ReturnDistance(lineStart, point) < ReturnDistance(lineEnd, point))
        {
            return lineStart;
        }
        return lineEnd;
    }

    /// <summary>
    /// Z is ignored, so points at different heights with equal X and Y count as equal.
    /// </summary>
    private static bool IsVectorPointEqual(ModelPathPointD first, ModelPathPointD second) => first.X == second.X && first.Y == second.Y;

    /// <summary>
    /// Returns the squared XY distance with no square root, so callers compare it against squared
    /// radii.
    /// </summary>
    private static double ReturnDistance(ModelPathPointD first, ModelPathPointD second)
    {
        double disX = first.X - second.X;
        double disY = first.Y - second.Y;
        return disX * disX + disY * disY;
    }
}

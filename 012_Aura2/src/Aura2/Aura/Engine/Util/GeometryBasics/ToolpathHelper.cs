/*
 * Splits a toolpath's steps into islands, which are runs of lines on one layer, and derives
 * per-island geometry for later use. GetToolpathIslands walks the steps once to build the islands
 * and their lines and to record each point's step index in MapCs. It then computes each island's
 * convex-hull contour and runs three setup passes in a fixed order. SetupIntersections turns the
 * contour into island.Segments, and SetupTpPath depends on those segments. SetupSegments splits
 * each line into pieces and fills its Segments, Outerseg and Innerseg lists. The small extension
 * methods at the top reshape an island's lines into point or segment lists.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Models.Entities.Project;
using Aura2.Geometry;
using Aura2.Slicer;
using g3;

#endregion

namespace Aura2.Aura.Engine.Util.GeometryBasics;

public static class ToolpathHelper
{
    /// <summary>
    /// Takes the first point of each line, giving one point per line in line order; a line with no
    /// points would throw here.
    /// </summary>
    public static List<ScaledPoint> OuterContour(this ToolpathIsland island)
    {
        var points = new List<ScaledPoint>();
        island.Lines.ForEach(li => points.Add(li.Points[0]));
        return points;
    }

    /// <summary>
    /// Copies each line's points into a new list, so adding or removing entries in the result does
    /// not change the island's lines.
    /// </summary>
    public static List<List<ScaledPoint>> Contours(this ToolpathIsland island)
    {
        var contours = new List<List<ScaledPoint>>();
        island.Lines.ForEach(li => contours.Add(li.Points.Select(p => p).ToList()));
        return contours;
    }

    public static List<List<ScaledPoint>> FullArea(this ToolpathIsland island)
    {
        var fullAreas = new List<List<ScaledPoint>>();
        island.Lines.ForEach(li => fullAreas.Add(li.Points.Select(p => p).ToList()));
        return fullAreas;
    }

    /// <summary>
    /// Pairs each point with its successor, so a line of n points yields n-1 segments and a
    /// one-point line yields an empty list.
    /// </summary>
    public static List<List<Segment>> OuterSegments(this ToolpathIsland island)
    {
        var segments = new List<List<Segment>>();
        island.Lines.ForEach(li => segments.Add(li.Points.Zip(li.Points.Skip(1), (a, b) => new Segment(a, b)).ToList()));
        return segments;
    }

    public static List<List<Segment>> InnerSegments(this ToolpathIsland island)
    {
        var segments = new List<List<Segment>>();
        island.Lines.ForEach(li => segments.Add(li.Points.Zip(li.Points.Skip(1), (a, b) => new Segment(a, b)).ToList()));
        return segments;
    }

    /// <summary>
    ///     Converts a 2.5D continuous toolpath into separated islands of G1 lines
    /// </summary>
    public static List<ToolpathIsland> GetToolpathIslands(Toolpath toolpath)
    {
        // zIdx starts at -1 so that the first step, which always starts a new layer, brings it to
        // 0.
        var islands = new List<ToolpathIsland>();

        ToolpathStep prevStep = null;
        var stepIdx = 0;
        var zIdx    = -1;

        foreach (var t in toolpath.Steps)
        {
            // Step coordinates are multiplied by a provider scale factor and truncated to
            // integers.
            var p = new ScaledPoint((int)(t.X * ConstantProvider.NumericConstants(9)), (int)(t.Y * ConstantProvider.NumericConstants(9)), (int)(t.Z * ConstantProvider.NumericConstants(9)));
            var isNewIsland = false;

            if (prevStep == null || prevStep.Layer != t.Layer || prevStep.Line > t.Line)
            {
                // zIdx counts layers, not islands, so it only advances when the layer actually
                // changes.
                if (prevStep == null || prevStep.Layer != t.Layer) zIdx += 1;
                islands.Add(new ToolpathIsland(islands.Count, zIdx, (int)p.Z, new List<ScaledPoint>(), new List<ToolpathLine>(), new List<Segment>(), new Dictionary<ScaledPoint, int>()));

                isNewIsland = true;
            }

            var currentIsland = islands.Last();
            // A new line starts with every new island and whenever the step's line number differs
            // from the previous step's.
            if (isNewIsland || prevStep.Line != t.Line)
            {
                currentIsland.Lines.Add(new ToolpathLine(currentIsland.Lines.Count, zIdx, t.Feedrate, new List<ScaledPoint>(), new List<List<ScaledPoint>>(), new List<List<ScaledPoint>>(), new List<List<ScaledPoint>>(), new SortedSet<int>(), new AxisAlignedBox2d(false)));
            }

            currentIsland.Lines.Last().Points.Add(p);
            // Records the step index for this point; if the same point occurs again, the later
            // step index replaces the earlier one.
            currentIsland.MapCs[p] = stepIdx;
            prevStep = t;

            stepIdx += 1;
        }

        foreach (var island in islands)
        {
            // Gathers every point of the island in 2D for the hull and, in the same pass, grows
            // each line's bounding box.
            var hullPoints = new List<Vector2d>();
            foreach (var polyLine3D in island.Lines)
            {
                foreach (var p in polyLine3D.Points)
                {
                    hullPoints.Add(new Vector2d((float)p.X, (float)p.Y));
                    polyLine3D.Bounds.Contain(hullPoints.Last());
                }
            }

            var contour = island.Contour;
            // If hull construction throws, the exception is swallowed and whatever was added to
            // the contour so far is kept, which may be nothing.
            try
            {
                foreach (var c in new ConvexHull2(hullPoints, ConstantProvider.NumericConstants(76), QueryNumberType.QT_INTEGER).GetHullPolygon().Vertices)
                {
                    contour.Add(new ScaledPoint((int)c.x, (int)c.y, 0));
                }
            }
            catch (Exception)
            {
            }
        }

        // Each island needs its contour before these passes run, and SetupTpPath reads the
        // Segments that SetupIntersections builds.
        foreach (var island in islands)
        {
            island.SetupIntersections(toolpath);
            island.SetupTpPath(toolpath);
            island.SetupSegments(toolpath);
        }

        return islands;
    }

    /// <summary>
    /// Builds the closed contour as segments, where the last point links back to the first. With 4
    /// contour points, i=3 pairs with index 0.
    /// </summary>
    private static void SetupIntersections(this ToolpathIsland island, Toolpath toolpath)
    {
        var points      = island.Contour;
        var lineChanges = new HashSet<int>();

        for (var i = 0; i < island.Contour.Count; i++)
        {
            var lineIdx        = island.MapCs[points[i]];
            var line           = toolpath.Steps[lineIdx];
            var nextPointIndex = i == points.Count - 1 ? 0 : i + 1;

            var nextLineIdx = island.MapCs[points[nextPointIndex]];
            var nextLine    = toolpath.Steps[nextLineIdx];

            // Records a break where the two contour points map to non-adjacent steps or to
            // different toolpath lines.
            if (Math.Abs(nextLineIdx - lineIdx) > 1 || line.Line != nextLine.Line)
                lineChanges.Add(island.Segments.Count);

            island.Segments.Add(new Segment(points[i], points[nextPointIndex]));
        }
    }

    /// <summary>
    /// Marks which points of each line run along the contour. Every line point is projected onto
    /// every contour segment. For each segment, the references are grouped into consecutive runs,
    /// and only runs close to the nearest distance are kept.
    /// </summary>
    private static void SetupTpPath(this ToolpathIsland island, Toolpath toolpath)
    {
        var segmentRefs = new List<List<PointRef>>(island.Segments.Count);
        for (var si = 0; si < island.Segments.Count; si++)
        {
            segmentRefs.Add(new List<PointRef>());
        }

        var lineIdx = 0;
        foreach (var line in island.Lines)
        {
            // Reverses a line in place when its winding differs from the contour's, so point order
            // and segment positions run the same way.
            if (line.Points.IsClockwise() != island.Contour.IsClockwise())
                line.Points.Reverse();

            for (var pi = 0; pi < line.Points.Count; pi++)
            {
                var p = line.Points[pi];
                for (var si = 0; si < island.Segments.Count; si++)
                {
                    var segment = island.Segments[si];
                    var closest = segment.ClosestPoint(p);
                    var d       = p.Distance(closest); // distance of point to other point
                    // Points whose projection falls outside the segment are skipped.
                    if (!segment.Contains(closest)) continue;

                    var pos     = (int)segment.Start.Distance(closest);
                    // A point near the segment's reference point is also added to the next
                    // segment, wrapping from the last segment to 0, with position 0 there.
                    var nearEnd = p.Distance(ScaledPointConverter2.CreateScaledPoint(segment)) < ConstantProvider.NumericConstants(10);
                    segmentRefs[si].Add(new PointRef(lineIdx, pi, d, pos));
                    if (nearEnd)
                    {
                        var nextSi = si == island.Segments.Count - 1 ? 0 : si + 1;
                        segmentRefs[nextSi].Add(new PointRef(lineIdx, pi, d, 0));
                    }
                }
            }

            lineIdx += 1;
        }

        for (var si = 0; si < segmentRefs.Count; si++)
        {
            var refs = segmentRefs[si];
            if (!refs.Any()) continue;

            // Sorting by distance first only serves to find minDist. The refs are then re-sorted
            // by line and point for grouping.
            refs.Sort(CompareByDistance);
            var minDist = refs[0].Dist;
            refs.Sort(CompareByLine);

            var groupOf   = new Dictionary<int, int>();
            var groups    = new List<List<PointRef>>();
            var direction = 0;

            for (var ri = 0; ri < refs.Count; ri++)
            {
                // Skips repeated refs to the same line point, so each point joins at most one
                // group.
                if (ri > 0 && CompareByLine(refs[ri - 1], refs[ri]) == 0) continue;

                // A ref extends the current group only if it is the next point of the same line
                // and its position keeps moving in the group's direction. For example, positions
                // 10,20,30 form one group, while 10,20,15 split before 15.
                var continuesGroup = ri != 0
                                     && groups.Last().Last().LineIdx == refs[ri].LineIdx
                                     && groups.Last().Last().PointIdx + 1 == refs[ri].PointIdx
                                     && (direction == 0 || Math.Sign(refs[ri].Pos - groups.Last().Last().Pos) == direction);
                if (!continuesGroup)
                {
                    groups.Add(new List<PointRef>());
                    direction = 0;
                }

                groups.Last().Add(refs[ri]);
                groupOf.Add(ri, groups.Count - 1);
                direction = groups.Last().Count > 1 ? Math.Sign(refs[ri].Pos - refs[ri - 1].Pos) : 0;
            }

            // Keeps at most one group per distinct group index, entering only refs within a
            // provider tolerance of minDist. Entries are ordered by line, then position, then
            // point.
            var closestGroups = new SortedList<PointRef, int>(new PointRefPosComparer());
            for (var ri = 0; ri < refs.Count; ri++)
            {
                if (groupOf.ContainsKey(ri) && refs[ri].Dist < minDist + ConstantProvider.NumericConstants(10))
                {
                    if (!closestGroups.ContainsValue(groupOf[ri]))
                        closestGroups.Add(refs[ri], groupOf[ri]);
                }
            }

            // Every point of each kept group is recorded in its line's OnContour set.
            foreach (var groupIdx in closestGroups.Values)
            {
                var line = island.Lines[groups[groupIdx][0].LineIdx];
                foreach (var pointRef in groups[groupIdx])
                {
                    _ = line.Points[pointRef.PointIdx];
                    line.OnContour.AddIfMissing(pointRef.PointIdx);
                }
            }
        }
    }

    /// <summary>
    /// Splits each line into pieces using lengths derived from the tool width. The first two pieces
    /// become the line's Segments, and some are also kept as outer or inner segments.
    /// </summary>
    private static void SetupSegments(this ToolpathIsland island, Toolpath toolpath)
    {
        // The cut distance is a provider factor times the tool width in millimetres, truncated to
        // an int.
        var distToCut = (int)(ConstantProvider.NumericConstants(27) * toolpath.ToolWidthMm);

        var outerStarts = new List<List<List<ScaledPoint>>>();
        var outerEnds   = new List<List<List<ScaledPoint>>>();
        var innerStarts = new List<List<List<ScaledPoint>>>();
        var innerEnds   = new List<List<List<ScaledPoint>>>();

        foreach (var line in island.Lines)
        {
            var pieces = line.Points.BreakToSegmentLengths(ConstantProvider.GetConstant(2) * distToCut, distToCut, false);
            innerStarts.Add(new List<List<ScaledPoint>>());
            innerEnds.Add(new List<List<ScaledPoint>>());
            outerEnds.Add(new List<List<ScaledPoint>>());
            outerStarts.Add(new List<List<ScaledPoint>>());

            foreach (var piece in pieces)
            {
                // Closes a piece by appending its first point when it has more than a set number
                // of points and its ends are close.
                if (piece.Count > ConstantProvider.GetConstant(5) && piece[0].IsCloseTo(piece.Last()))
                    piece.Add(piece[0]);
            }

            if (pieces.Count > 0)
            {
                // The first piece is split with a different length factor than the second. A first
                // piece that yields no segments is kept neither as an outer start nor as an outer
                // end.
                line.Segments.AddRange(pieces[0].BreakToSegmentLengths(ConstantProvider.GetConstant(197) * distToCut, distToCut, false));
                if (line.Segments.Any())
                {
                    outerStarts.Last().Add(pieces[0]);
                    outerEnds.Last().Add(line.Segments.Last());
                }
            }

            // Only the first two pieces are used. The second piece is reversed in place after it
            // has been split.
            if (pieces.Count > 1)
            {
                line.Segments.AddRange(pieces[1].BreakToSegmentLengths(ConstantProvider.GetConstant(2) * distToCut, distToCut, false));
                innerStarts.Last().Add(pieces[1]);
                innerStarts.Last().Last().Reverse();
                innerEnds.Last().Add(line.Segments.Last());
            }
        }

        for (var i = 0; i < island.Lines.Count; i++)
        {
            var w = 0;
            foreach (var outer in outerEnds[i])
            {
                // An outer end is kept only if every point of every line in the island lies on the
                // matching outer start piece.
                var onAll = true;
                foreach (var other in island.Lines)
                {
                    foreach (var p in other.Points)
                    {
                        if (!p.LiesOn(outerStarts[i][w]))
                        {
                            onAll = false;
                            break;
                        }
                    }

                    if (!onAll) break;
                }

                if (onAll) island.Lines[i].Outerseg.Add(outer);
                w += 1;
            }

            w = 0;
            foreach (var inner in innerEnds[i])
            {
                // An inner end is kept only if its start piece overlaps the points of no line,
                // including its own line.
                var free = true;
                foreach (var other in island.Lines)
                {
                    if (innerStarts[i][w].Overlaps(other.Points))
                    {
                        free = false;
                        break;
                    }
                }

                if (free) island.Lines[i].Innerseg.Add(inner);
                w += 1;
            }
        }
    }

    /// <summary>
    /// Orders refs by ascending distance and breaks ties by line and then point, so the first
    /// element after sorting carries the smallest distance.
    /// </summary>
    private static int CompareByDistance(PointRef a, PointRef b)
    {
        if (a.Dist != b.Dist)
            return a.Dist < b.Dist ? -1 : 1;

        return CompareByLine(a, b);
    }

    /// <summary>
    /// Orders refs by line index and then point index; a result of 0 means both refer to the same
    /// line point.
    /// </summary>
    private static int CompareByLine(PointRef a, PointRef b)
    {
        if (a.LineIdx != b.LineIdx)
            return a.LineIdx - b.LineIdx;

        return a.PointIdx - b.PointIdx;
    }

    private static void AddIfMissing(this SortedSet<int> set, int value)
    {
        if (!set.Contains(value)) set.Add(value);
    }

    /// <summary>
    /// Links a line point to a contour segment: Dist is how far the point lies from its projection,
    /// and Pos is how far that projection lies from the segment start, truncated.
    /// </summary>
    public record PointRef(int LineIdx, int PointIdx, double Dist, int Pos)
    {
        public int    LineIdx  { get; init; } = LineIdx;
        public int    PointIdx { get; init; } = PointIdx;
        public double Dist     { get; init; } = Dist;
        public int    Pos      { get; init; } = Pos;
    }

    public class PointRefPosComparer : IComparer<PointRef>
    {
        /// <summary>
        /// Orders refs by line, then position along the segment, then point index, which sets the
        /// order of the SortedList keys in SetupTpPath.
        /// </summary>
        public int Compare(PointRef p, PointRef q)
        {
            if (p.LineIdx != q.LineIdx)
                return p.LineIdx - q.LineIdx;
            if (p.Pos != q.Pos)
                return p.Pos < q.Pos ? -1 : 1;

            return p.PointIdx - q.PointIdx;
        }
    }
}

/*
 * Builds parallel infill scan lines across a rotated, scaled outline, and separately turns
 * existing sparse paths into a multi-line infill pattern. BuildInfillLines binds the edges of two
 * surfaces into polygon groups and crosses those edges with a fixed set of evenly spaced lines. It
 * then cleans up the crossings on each line and links every crossing from the main surface to
 * neighbours on the same or an adjacent line. Finally it pairs the crossings into outer and inner
 * spans that become linked segments. All of that state lives in the one grid context object, which
 * each step reads and fills in the order shown; ApplySparseInfillMultiLine does not use it.
 */
namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
using Clipper2Lib;

public partial class InfillHelperPlastic
{
    /// <summary>
    /// Returns two lists indexed by scan line: the inner covered spans, which are linked to their
    /// crossings and to each other, and the outer spans they sit in. Throws
    /// InvalidOperationException when the crossings cannot be linked or paired consistently.
    /// </summary>
    private static (List<List<ChainPoint>>, List<List<ChainPoint>>) BuildInfillLines(
        SurfaceGeometryD surface,
        SurfaceGeometryD additionalRotatedSurface,
        double offsetX,
        double offsetY,
        long darkLinesCount,
        double distance,
        double angle,
        int vectorMagnitude,
        long? fixedSpacing = default,
        bool showAll = false)
    {
        var gridData = InfillContextFactory4.Create();

        gridData.ShowAll = showAll;
        gridData.Cos = Math.Cos(angle);
        gridData.Sin = Math.Sin(angle);
        // Coordinates are scaled by Ratio, a base constant raised to vectorMagnitude, and
        // InverseRatio is used at the end to convert measured lengths back out of that scale.
        gridData.Ratio = Math.Pow(ConstantProvider.NumericConstants(18), vectorMagnitude);
        gridData.InverseRatio = ConstantProvider.NumericConstants(2) / gridData.Ratio;
        gridData.CosValue = DoubleOps.ToRational(gridData.Cos);
        gridData.SinValue = DoubleOps.ToRational(gridData.Sin);
        // The offsets are brought into the same scaled units as the bound geometry; the cast to
        // long drops any fractional part of Ratio.
        gridData.OffsetX = NumericRatio.Multiply(DoubleOps.ToRational(offsetX), LongConverter.ToRational((long)gridData.Ratio));
        gridData.OffsetY = NumericRatio.Multiply(DoubleOps.ToRational(offsetY), LongConverter.ToRational((long)gridData.Ratio));
        gridData.SegmentGroups = new List<List<(Rational, Rational)>>();

        // The additional surface must be bound first so that its groups take indices below
        // additionalCount, which later decides IsTop for each crossing.
        InfillAreaBinder.Bind(gridData, additionalRotatedSurface);
        var additionalCount = gridData.SegmentGroups.Count;
        InfillAreaBinder.Bind(gridData, surface);

        // There are 2 * darkLinesCount + 1 lines; checked makes an oversized count throw
        // OverflowException instead of wrapping.
        gridData.Lines = Enumerable.Range(0, checked((int)(2 * darkLinesCount + 1)))
            .Select(DelegateCache.Instance.CreateWallSegmentList)
            .ToList();
        gridData.LinePositions = new long[gridData.Lines.Count];

        if (fixedSpacing.HasValue)
        {
            // Example: with darkLinesCount 2 and a step of 10 units, first is -2 * 10 + 5 = -15,
            // so the five positions are -15, -5, 5, 15, 25; every product is checked for overflow.
            var unit = checked((long)(gridData.Ratio * UnitConverter.FromMillimeters(1)));
            var step = checked(fixedSpacing.Value * unit);
            var first = checked((0 - darkLinesCount) * step + step / 2);
            for (var k = 0; k < gridData.LinePositions.Length; k++)
            {
                gridData.LinePositions[k] = checked(first + k * step);
            }

            gridData.LineSpacing = LongConverter.ToRational(step);
        }
        else
        {
            for (var k = 0; k < gridData.LinePositions.Length; k++)
            {
                // Without fixed spacing, line k sits at (k - darkLinesCount) * distance * Ratio
                // plus a constant fraction of one spacing, rounded through a Point64 and read back
                // from X.
                gridData.LinePositions[k] = new Point64(
                    (k - darkLinesCount) * distance * gridData.Ratio +
                    distance * gridData.Ratio / ConstantProvider.NumericConstants(3),
                    ConstantProvider.NumericConstants(7)).X;
            }

            gridData.LineSpacing = NumericRatio.Multiply(DoubleOps.ToRational(distance), LongConverter.ToRational((long)gridData.Ratio));
        }

        // Each group is treated as a closed polygon, so edge j runs from vertex j - 1 to vertex j,
        // and edge 0 runs from the last vertex to the first.
        for (var groupIndex = 0; groupIndex < gridData.SegmentGroups.Count; groupIndex++)
        {
            var item = gridData.SegmentGroups[groupIndex];
            for (var j = 0; j < item.Count; j++)
            {
                var idx = j == 0 ? item.Count - 1 : j - 1;
                var start = item[idx];
                var end = item[j];
                // An edge whose Item1 values are equal never crosses a scan line, and skipping it
                // also keeps the division in the interpolation below from being by zero.
                if (PointEquality2.AreEqual(start.Item1, end.Item1)) continue;

                var minPt = PointOrdering.IsLess(start.Item1, end.Item1) ? start.Item1 : end.Item1;
                var maxPt = PointPrecedence.IsGreater(start.Item1, end.Item1) ? start.Item1 : end.Item1;

                // The edge contributes a crossing to every line index in the half-open range from
                // minIdx up to, but not including, maxIdx.
                var minIdx = IndexLocator.Locate(gridData, minPt);
                var maxIdx = IndexLocator.Locate(gridData, maxPt);

                for (var g = minIdx; g < maxIdx; g++)
                {
                    var idxPt = LongConverter.ToRational(NodeSampler.Sample(gridData, g));
                    var isMarked = false;
                    Rational position;

                    if (PointEquality2.AreEqual(idxPt, start.Item1))
                    {
                        var before = item[idx == 0 ? item.Count - 1 : idx - 1];
                        // When a line passes exactly through the start vertex, a positive product
                        // means the previous vertex and the edge end lie on the same side, so the
                        // outline only touches the line there and no crossing is recorded.
                        if (PointPrecedence.IsGreater(
                                NumericRatio.Multiply(
                                    PointSubtractor.Subtract(before.Item1, start.Item1),
                                    PointSubtractor.Subtract(end.Item1, start.Item1)),
                                LongConverter.ToRational(0)))
                            continue;
                        position = start.Item2;
                        isMarked = true;
                    }
                    else if (PointEquality2.AreEqual(idxPt, end.Item1))
                    {
                        if (PointPrecedence.IsGreater(
                                NumericRatio.Multiply(
                                    PointSubtractor.Subtract(item[(j + 1) % item.Count].Item1, end.Item1),
                                    PointSubtractor.Subtract(start.Item1, end.Item1)),
                                LongConverter.ToRational(0)))
                            continue;
                        position = end.Item2;
                        isMarked = true;
                    }
                    else
                    {
                        // Linear interpolation along the edge: for start (0, 10), end (4, 30) and
                        // a line at 1, the position is 10 + 1 * 20 / 4 = 15.
                        position = PointAdder.Add(
                            start.Item2,
                            PointScaler2.Divide(
                                NumericRatio.Multiply(
                                    PointSubtractor.Subtract(idxPt, start.Item1),
                                    PointSubtractor.Subtract(end.Item2, start.Item2)),
                                PointSubtractor.Subtract(end.Item1, start.Item1)));
                    }

                    var link = NodeFactory.Create();
                    link.StartIndex = groupIndex;
                    link.EndIndex = j;
                    link.Position = position;
                    // Only crossings from the main surface are top crossings; those from the
                    // additional surface serve as the inner boundaries.
                    link.IsTop = groupIndex >= additionalCount;
                    link.IsAscending = PointPrecedence.IsGreater(end.Item1, start.Item1);
                    link.IsMarked = isMarked;
                    gridData.Lines[g].Add(link);
                }
            }
        }

        // Each line is sorted by its crossings and then rebuilt so that a vertex lying exactly on
        // a line is not counted twice through its two adjacent edges.
        foreach (var line in gridData.Lines)
        {
            var sorted = line
                .OrderBy(DelegateCache.Instance.GetSegmentEnds)
                .ThenBy(DelegateCache.Instance.IsFirstFlagSet)
                .ThenBy(DelegateCache.Instance.IsSecondFlagSet)
                .ToList();
            line.Clear();

            foreach (var link in sorted)
            {
                if (line.Count > 0)
                {
                    var last = line[line.Count - 1];
                    // Between two consecutive marked crossings from the same group, an equal
                    // position drops the newer one. If both run the same way, an ascending pair
                    // keeps the earlier crossing and a descending pair keeps the later one.
                    if (last.StartIndex == link.StartIndex && last.IsMarked && link.IsMarked)
                    {
                        if (PointEquality2.AreEqual(last.Position, link.Position)) continue;
                        if (last.IsAscending == link.IsAscending)
                        {
                            if (link.IsAscending) continue;
                            line[line.Count - 1] = link;
                            continue;
                        }
                    }
                }

                line.Add(link);
            }
        }

        var indexState = new IndexState();
        var cursor = new EdgeCursor();
        var neighbor = new NeighborCursor();
        for (indexState.LineIndex = 0; indexState.LineIndex < gridData.Lines.Count; indexState.LineIndex++)
        {
            foreach (var link in gridData.Lines[indexState.LineIndex])
            {
                cursor.Current = link;
                if (!cursor.Current.IsTop) continue;

                // The best-candidate trackers are reset before each top crossing, so that the
                // previous line, the next line and the same line (searched both ways) compete for
                // its Previous and Next neighbours.
                neighbor.BestPrevious = ConstantProvider.GetConstant(85);
                neighbor.BestNext = ConstantProvider.GetConstant(85);

                if (indexState.LineIndex > 0)
                {
                    foreach (var other in gridData.Lines[indexState.LineIndex - 1])
                    {
                        NeighborLinker2.Link(gridData, other, indexState.LineIndex - 1, true, ref indexState, ref cursor, ref neighbor);
                    }
                }

                if (indexState.LineIndex + 1 < gridData.Lines.Count)
                {
                    foreach (var other in gridData.Lines[indexState.LineIndex + 1])
                    {
                        NeighborLinker2.Link(gridData, other, indexState.LineIndex + 1, false, ref indexState, ref cursor, ref neighbor);
                    }
                }

                foreach (var other in gridData.Lines[indexState.LineIndex])
                {
                    NeighborLinker2.Link(gridData, other, indexState.LineIndex, true, ref indexState, ref cursor, ref neighbor);
                    NeighborLinker2.Link(gridData, other, indexState.LineIndex, false, ref indexState, ref cursor, ref neighbor);
                }

                // Every top crossing must end up with both neighbours; otherwise the outline
                // cannot be walked as closed chains.
                if (cursor.Current.Previous == null || cursor.Current.Next == null)
                {
                    throw new InvalidOperationException(StringTable.GetFormatString(18402));
                }
            }
        }

        // Every line, including line 0, is examined.
        for (var lineIndex = 0; lineIndex < gridData.Lines.Count; lineIndex++)
        {
            var line = gridData.Lines[lineIndex];
            for (var k = 0; k + 1 < line.Count; k++)
            {
                var current = line[k];
                var next = line[k + 1];
                // Looks only at a descending top crossing followed directly by an ascending one,
                // which is a gap between two spans on the same line.
                if (!current.IsTop || current.IsAscending || !next.IsTop || !next.IsAscending) continue;

                // forward is current's same-line neighbour that lies further along the line, and
                // backward is next's same-line neighbour that lies earlier; either is null when
                // that neighbour is on another line.
                var forward = current.PreviousLine == lineIndex && line.IndexOf(current.Previous) > k
                    ? current.Previous
                    : current.NextLine == lineIndex && line.IndexOf(current.Next) > k
                        ? current.Next
                        : null;
                var backward = next.PreviousLine == lineIndex && line.IndexOf(next.Previous) < k + 1
                    ? next.Previous
                    : next.NextLine == lineIndex && line.IndexOf(next.Next) < k + 1
                        ? next.Next
                        : null;

                // When the two neighbours sit side by side, the gap is already bridged and needs
                // no padding.
                if (forward != null && backward != null && line.IndexOf(backward) + 1 == line.IndexOf(forward))
                    continue;

                // Otherwise a closing and an opening node are inserted at the midpoint, for
                // example 15 for positions 10 and 20; only their position and direction are set.
                var middle = PointScaler2.Divide(PointAdder.Add(current.Position, next.Position), LongConverter.ToRational(2));

                // k is advanced past both inserted nodes, so the new pair is never tested as a gap
                // itself.
                k++;
                var closing = NodeFactory.Create();
                closing.Position = middle;
                closing.IsAscending = false;
                line.Insert(k, closing);

                k++;
                var opening = NodeFactory.Create();
                opening.Position = middle;
                opening.IsAscending = true;
                line.Insert(k, opening);
            }
        }

        gridData.Chains = gridData.Lines.Select(DelegateCache.Instance.CreateInfillPointList).ToList();
        var grids = gridData.Lines.Select(DelegateCache.Instance.CreateInfillPointListB).ToList();

        for (var lineIndex = 0; lineIndex < gridData.Lines.Count; lineIndex++)
        {
            var line = gridData.Lines[lineIndex];
            var outerLinks = line.Where(DelegateCache.Instance.IsMarkedFlag).ToList();
            var innerLinks = line.Where(DelegateCache.Instance.GetMarkedFlag).ToList();

            // Both filtered lists must have an even count because they are read in pairs, each
            // pair an ascending entry followed by a descending one.
            if ((outerLinks.Count & 1) != 0 || (innerLinks.Count & 1) != 0)
            {
                throw new InvalidOperationException(StringTable.GetFormatString(18229));
            }

            for (var k = 0; k < innerLinks.Count; k += 2)
            {
                if (!innerLinks[k].IsAscending || innerLinks[k + 1].IsAscending)
                {
                    throw new InvalidOperationException(StringTable.GetFormatString(18180));
                }
            }

            for (var k = 0; k < outerLinks.Count; k += 2)
            {
                var first = outerLinks[k];
                var second = outerLinks[k + 1];
                // An outer pair must also have its second position no earlier than its first; the
                // pair defines the outer span.
                if (!first.IsAscending || second.IsAscending || PointOrdering.IsLess(second.Position, first.Position))
                {
                    throw new InvalidOperationException(StringTable.GetFormatString(18257));
                }

                var covered = new List<EdgeLink>();
                var coveredStart = default(Rational);
                var coveredEnd = default(Rational);
                // Each inner pair is clipped to the outer span, and only a non-empty overlap is
                // kept. For outer 0..100 and inner pairs 10..20 and 50..120, covered holds both
                // pairs, coveredStart is 10 and coveredEnd is 100.
                for (var m = 0; m < innerLinks.Count; m += 2)
                {
                    var innerStart = innerLinks[m];
                    var innerEnd = innerLinks[m + 1];
                    var from = PointPrecedence.IsGreater(innerStart.Position, first.Position) ? innerStart.Position : first.Position;
                    var to = PointOrdering.IsLess(innerEnd.Position, second.Position) ? innerEnd.Position : second.Position;
                    if (!PointSameness.IsSameOrAfter(from, to))
                    {
                        if (covered.Count == 0)
                        {
                            coveredStart = from;
                        }

                        coveredEnd = to;
                        covered.Add(innerStart);
                        covered.Add(innerEnd);
                    }
                }

                // An outer span that overlaps no inner pair yields no segments.
                if (covered.Count == 0) continue;

                var outer = SegmentFactory2.Create();
                SegmentStartSetter.SetLine(outer, lineIndex);
                SegmentPointSetter.SetStart(outer, PointProjector.Project(gridData, lineIndex, first.Position));
                SegmentEndSetter.SetEnd(outer, PointProjector.Project(gridData, lineIndex, second.Position));
                // Endpoints are projected back from line space, and measured positions are
                // multiplied by InverseRatio to undo the scaling.
                SegmentWeightSetter.SetStartLength(outer, PointLengthMeasurer.Measure(ref first.Position) * gridData.InverseRatio);
                SegmentTailWeightSetter.SetEndLength(outer, PointLengthMeasurer.Measure(ref second.Position) * gridData.InverseRatio);

                var inner = SegmentFactory2.Create();
                SegmentStartSetter.SetLine(inner, lineIndex);
                SegmentPointSetter.SetStart(inner, PointProjector.Project(gridData, lineIndex, coveredStart));
                SegmentEndSetter.SetEnd(inner, PointProjector.Project(gridData, lineIndex, coveredEnd));
                SegmentWeightSetter.SetStartLength(inner, PointLengthMeasurer.Measure(ref coveredStart) * gridData.InverseRatio);
                SegmentTailWeightSetter.SetEndLength(inner, PointLengthMeasurer.Measure(ref coveredEnd) * gridData.InverseRatio);
                // The inner segment is tied to its outer span, and the loop below registers it
                // against each covered crossing in both directions.
                SegmentLinker.Link(inner, outer);

                foreach (var link in covered)
                {
                    SegmentRegistry.GetLinks(link).Add(inner);
                    SegmentBackRegistry.GetLinks(inner).Add(link);
                }

                gridData.Chains[lineIndex].Add(inner);
                grids[lineIndex].Add(outer);
            }
        }

        // After every chain entry exists, each is linked in both directions; this has to run after
        // all lines are filled, because the links can reach other lines.
        var outputState = new ProcessCursor();
        var outputCursor = new OutputCursor();
        for (outputState.LineIndex = 0; outputState.LineIndex < gridData.Lines.Count; outputState.LineIndex++)
        {
            foreach (var point in gridData.Chains[outputState.LineIndex])
            {
                outputCursor.Current = point;
                OutputLinker.Link(gridData, false, ref outputState, ref outputCursor);
                OutputLinker.Link(gridData, true, ref outputState, ref outputCursor);
            }
        }

        return (gridData.Chains, grids);
    }

    /// <summary>
    /// Clips infill generated from the existing sparse path footprints to the offset sparse areas,
    /// then drops the resulting segments that the collector rejects against a spacing-based
    /// threshold.
    /// </summary>
    public virtual List<List<Segment>> ApplySparseInfillMultiLine(
        IReadOnlyList<List<List<ScaledPoint>>> sparseAreas,
        IReadOnlyList<List<Segment>> sparsePaths,
        long lineSpacingUM,
        int lineCount)
    {
        var collector = CollectorFactory.Create();

        if (sparsePaths == null || sparsePaths.Count == 0)
        {
            return new List<List<Segment>>();
        }

        // The line count is clamped to at least 1 and at most a fixed constant; a count of 1
        // returns a copy of the input paths.
        var effectiveLineCount = Math.Clamp(lineCount, 1, ConstantProvider.GetConstant(2));

        if (effectiveLineCount == 1 ||
            sparseAreas == null ||
            sparseAreas.Count == 0 ||
            lineSpacingUM <= 0)
        {
            // Если параметры не позволяют создать сетку, возвращаем оригинальные пути
            return SegmentsCloner.Clone(sparsePaths);
        }

        // The first segment found in any path is kept as the seed passed to the segment filler; no
        // segments at all gives an empty result.
        var seedSegment = sparsePaths
            .SelectMany(DelegateCache.Instance.AsSegmentEnumerable)
            .FirstOrDefault();

        if (seedSegment == null)
        {
            return new List<List<Segment>>();
        }

        var toolFootprints = PathsFactory2.Create(PathKind.Line, 0);

        foreach (var path in sparsePaths)
        {
            // Paths with fewer than two points cannot form a line footprint and are left out.
            var points = ScaledPointsExtractor.Extract(path);
            if (points != null && points.Count >= 2)
            {
                PathsAppender.Append(toolFootprints, IslandPathConverter.Convert(points, PathKind.Line, 0, 0));
            }
        }

        // Если не удалось создать геометрию инструментов, возвращаем оригинальные пути
        if (PathsCounter.Count(toolFootprints) == 0)
        {
            return SegmentsCloner.Clone(sparsePaths);
        }

        // The sparse areas are offset by the line spacing before they are used as the clip region.
        var fieldMap = AreaOffsetter.Offset(sparseAreas, lineSpacingUM);

        // The infill paths are built from the footprints, the spacing and the clamped line count,
        // then clipped against the offset areas with the non-zero fill rule.
        var infillLines = ClipExecutor.Execute(
            InfillPathBuilder.Build(toolFootprints, lineSpacingUM, effectiveLineCount),
            fieldMap,
            FillOptions.Create(),
            InfillFillRule.NonZero,
            ConstantProvider.GetConstant(18),
            InfillOpenPathMode.None);

        var staggeredSegments = new List<List<Segment>>();
        SegmentCollectorFiller.Fill(staggeredSegments, infillLines, seedSegment);

        // The removal threshold scales linearly with the line spacing in micrometres.
        collector.Threshold = ConstantProvider.NumericConstants(97) * lineSpacingUM;
        staggeredSegments.RemoveAll(collector.ShouldRemove);

        return staggeredSegments;
    }
}

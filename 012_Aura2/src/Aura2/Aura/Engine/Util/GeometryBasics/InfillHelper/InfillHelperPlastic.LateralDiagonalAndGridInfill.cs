/*
 * Generates parallel straight infill lines for plastic layers. The public overloads take one
 * island or a list of islands, derive a line spacing from extrusion width and infill percent, and
 * derive one or more anchor offsets from the absolute Z height. They pass both to
 * BuildLateralLines, which clips evenly spaced lines against each outer contour minus its holes
 * and turns the surviving pieces into Segment lists. ChainIslandsByDistance separately reorders
 * island lists into a single chain joined by short gaps between their first points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
using static Clipper2Lib.Clipper;
using Clipper2Lib;
using System.Xml.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        /// <summary>
        /// Greedy shortest-edge path through the islands, in the style of Kruskal with node degree
        /// capped at two. Each inner list needs at least one segment, because its first pathPoint
        /// is the island's position. Example with first points at x=0, 1 and 3: edges (0,1)=1 and
        /// (1,2)=2 are taken, which gives 2 = n-1, so the walk goes 0,1,2.
        /// </summary>
        private static List<List<ModelPathSegmentD>> ChainIslandsByDistance(List<List<ModelPathSegmentD>> sourceList)
        {
            List<List<ModelPathSegmentD>> pathSegmentLinesVisitSorted;

            // Zero or one island is returned as the same list instance, not a copy.
            if (sourceList.Count < 2)
            {
                return sourceList;
            }

            // One entry per unordered pair (i<k), so the list grows quadratically with island
            // count.
            List<(int, int, double)> distMap = new List<(int, int, double)>();

            for (int i = 0; i < sourceList.Count; ++i)
            {
                for (int k = i + 1; k < sourceList.Count; ++k)
                {
                    distMap.Add((i, k, sourceList[i][0].pathPoint.Distance(sourceList[k][0].pathPoint)));
                }

            }

            // List.Sort is unstable, so pairs with equal distances have no fixed order.
            distMap.Sort((a, b) => a.Item3.CompareTo(b.Item3));

            int[] index = Enumerable.Range(0, sourceList.Count).ToArray();
            // Despite its name this holds each node's degree in the chain being built; a node at 2
            // is interior and takes no more edges.
            int[] dist = new int[sourceList.Count];
            List<int>[] neighbors = Enumerable.Range(0, sourceList.Count).Select(a => new List<int>()).ToArray();

            int pathCount = 0;

            // Union-find lookup without path compression; index holds parent links, and a root
            // points to itself.
            int FindRoot(int node)
            {
                while (index[node] != node)
                    node = index[node];
                return node;
            }

            foreach (var dm in distMap)
            {
                if (dist[dm.Item1] < 2 && dist[dm.Item2] < 2)
                {
                    var r1 = FindRoot(dm.Item1);
                    var r2 = FindRoot(dm.Item2);

                    // Same root means both ends are already in one chain, and joining them would
                    // close a cycle.
                    if (r1 == r2)
                        continue;

                    index[r2] = r1;

                    dist[dm.Item1]++;
                    dist[dm.Item2]++;

                    neighbors[dm.Item1].Add(dm.Item2);
                    neighbors[dm.Item2].Add(dm.Item1);

                    pathCount++;

                    // n-1 edges make one open path. Any two leftover chains always have endpoints
                    // with degree below 2 whose pair was already scanned, so the loop cannot end
                    // with several chains.
                    if (pathCount == sourceList.Count - 1)
                        break;
                }

            }

            // Starts from an endpoint of the chain, which is the lowest-indexed node with fewer
            // than two neighbours.
            int start = Enumerable.Range(0, sourceList.Count).First(i => dist[i] < 2);

            // iterate trough neighbors in order from start

            int prev = -1;

            pathSegmentLinesVisitSorted = new List<List<ModelPathSegmentD>>(sourceList.Count);

            while (start >= 0)
            {
                pathSegmentLinesVisitSorted.Add(sourceList[start]);

                // Picks the neighbour not just visited; -1 at the far endpoint ends the walk.
                var next1 = neighbors[start].FirstOrDefault(n => n != prev, -1);

                prev = start;

                start = next1;
            }

            return pathSegmentLinesVisitSorted;
        }

        public virtual List<List<Segment>> GetLateralDiagonalInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox, long extrusionWidthUM, double infillPercent, double infillAngleDegree,
            long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            var result = new List<List<Segment>>();

            if (areaIslands == null || !areaIslands.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0.0)
            {
                return result;
            }

            // Jedes Inselpaar separat scannen – jede Insel bekommt ein eigenes Liniengitter
            foreach (var island in areaIslands)
            {
                // Null or empty islands are skipped; each remaining island gets its own line grid
                // clipped to that island alone.
                if (island == null || !island.Any()) continue;
                var islandInfill = GetLateralDiagonalInfill(island, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree,
                    infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM);
                if (islandInfill.Any())
                    result.AddRange(islandInfill);
            }
            return result;
        }

        public List<List<Segment>> GetLateralDiagonalInfill(List<List<ScaledPoint>> areaOutlines, BoundingBox partBoundingBox, long extrusionWidthUM,
           double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            double spacing, anchor;

            if (areaOutlines == null || !areaOutlines.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0.0)
            {
                return new List<List<Segment>>();
            }

            double a = extrusionWidthUM.AsDouble();
            // Spacing is the extrusion width divided by the multiplier derived from infillPercent,
            // so lower infill gives wider gaps.
            spacing = a / infillPercent.AsMultiplier();
            // The anchor is a Z-proportional offset wrapped into [0, spacing), so the line
            // positions shift from layer to layer.
            anchor = WrapModulo(ConstantProvider.NumericConstants(128).FromPolarCoord(a, infillLayerHeightMM) * absoluteZUM.AsDouble(), spacing);

            return BuildLateralLines(areaOutlines, partBoundingBox, extrusionWidthUM, spacing, infillAngleDegree,
                new double[] { anchor }, infillExtensionUM, layerIndex);
        }

        /// <summary>
        /// Positive modulo with snapping. For example, a=-3 and b=10 give -3 from %, which becomes
        /// 7. A result within the ConstantProvider threshold of either 0 or b is returned as 0.
        /// </summary>
        private static double WrapModulo(double a, double b)
        {
            var result = a % b;

            if (result < 0) result += b;
            if (result < ConstantProvider.NumericConstants(4) || b - result < ConstantProvider.NumericConstants(4))
                return 0;

            return result;
        }

        public virtual List<List<Segment>> GetLateralGridInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox, long extrusionWidthUM, double infillPercent,
            double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM, double lateralGridAngle1Degree = -45.0,
            double lateralGridAngle2Degree = 45.0, int multiLineCount = 1, double? geometryLayerHeightMM = null)
        {
            var result = new List<List<Segment>>();

            if (areaIslands == null || !areaIslands.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0.0)
            {
                return result;
            }

            foreach (var island in areaIslands)
            {
                // Null or empty islands need no check here, because the single-island overload
                // returns an empty list for them.
                var islandInfill = GetLateralGridInfill(
                    island, partBoundingBox, extrusionWidthUM, infillPercent,
                    infillAngleDegree, infillExtensionUM, layerIndex,
                    infillLayerHeightMM, absoluteZUM,
                    lateralGridAngle1Degree, lateralGridAngle2Degree, multiLineCount, geometryLayerHeightMM);
                result.AddRange(islandInfill);
            }

            return result;
        }

        public List<List<Segment>> GetLateralGridInfill(List<List<ScaledPoint>> areaOutlines, BoundingBox partBoundingBox, long extrusionWidthUM,
            double infillPercent, double infillAngleDegree, long infillExtensionUM,
            int layerIndex, double infillLayerHeightMM, long absoluteZUM, double lateralGridAngle1Degree = -45.0,
            double lateralGridAngle2Degree = 45.0, int multiLineCount = 1, double? geometryLayerHeightMM = null)
        {
            if (areaOutlines == null || !areaOutlines.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0.0)
            {
                return new List<List<Segment>>();
            }

            double a = extrusionWidthUM.AsDouble();

            // Caps the line count per group so spacing cannot grow without limit; values below 1
            // become 1.
            multiLineCount = Math.Clamp(multiLineCount, 1, ConstantProvider.GetConstant(2));

            // Geometry layer height falls back to the infill layer height when none is given.
            var gLayerHeightMM = geometryLayerHeightMM ?? infillLayerHeightMM;

            // Same base spacing as the diagonal variant, scaled by a constant and by the clamped
            // multiLineCount.
            var spacing = a / infillPercent.AsMultiplier() * ConstantProvider.NumericConstants(3) * multiLineCount;

            var z = absoluteZUM.AsDouble();
            var gridAngle1 = lateralGridAngle1Degree.FromPolarCoord(a, gLayerHeightMM);
            var gridAngle2 = lateralGridAngle2Degree.FromPolarCoord(a, gLayerHeightMM);
            // Both angle values are scaled by Z and handed with the spacing to cgpo, whose
            // returned values become the anchors. In BuildLateralLines every anchor shares one
            // rotation, so the families stay parallel and differ only in offset.
            var anchor = ContourBuilder.cgpo(new[] { gridAngle1 * z, gridAngle2 * z }, spacing);

            return BuildLateralLines(areaOutlines, partBoundingBox, extrusionWidthUM, spacing, infillAngleDegree,
                anchor, infillExtensionUM, layerIndex);
        }

        //Linienmuster Infill
        private static List<List<Segment>> BuildLateralLines(
            List<List<ScaledPoint>> areaOutlines, // Umrissflächen für den Infill – z.B. ein Inselpaar (äußeres Umfang + Loch-Polygon)
            BoundingBox partBoundingBox,
            long extrusionWidthUM,
            double spacing,
            double infillAngleDegree, // Winkel der Musterlinien
            IReadOnlyList<double> anchors,
            long infillExtensionUM,
            int layerIndex) // Die Layer-Nr.
        {
            var result = new List<List<Segment>>();

            // With no positive spacing or no anchors, the line index range below would be
            // undefined.
            if (spacing <= 0.0 || anchors == null || anchors.Count == 0)
                return result;

            // Area, clipping and line math happen relative to this origin, and the same X/Y go
            // back into cfvq when segments are built.
            ScaledPoint origin = OffsetCalculator.cfoq(partBoundingBox);
            PathsD area = IslandConverter.ceui(areaOutlines, origin.X, origin.Y);

            // A zero extension leaves the contours as converted; any other value passes them
            // through cfwo with that distance and round joins.
            if (infillExtensionUM != 0L)
            {
                area = PathInflater2.cfwo(area, infillExtensionUM.AsDouble(), InfillJoinType.CH_Round, DefaultJoinSettings.cexe(),
                    ConstantProvider.GetConstant(2), false, ConstantProvider.GetConstant(194), ConstantProvider.GetConstant(195),
                    ConstantProvider.GetConstant(18), ConstantProvider.NumericConstants(3));
            }

            var (outers, holes) = PathPairSplitter.cfiu(PathCopier2.cfvi(area));

            // A single rotation value derived from infillAngleDegree is used for every outer and
            // anchor. The clip area goes through cfis with -rotation and each clipped line with
            // +rotation, so both use the same value with opposite sign.
            double rotation = (infillAngleDegree + ConstantProvider.NumericConstants(108)) * ConstantProvider.NumericConstants(38) / ConstantProvider.NumericConstants(58);
            double minLineLength = extrusionWidthUM.AsDouble() * ConstantProvider.NumericConstants(112);

            foreach (PathD outer in outers)
            {
                // A hole belongs to this outer when its first point is not outside it. A hole that
                // lies inside several outers is therefore passed to each of them.
                PathsD outerHoles = PathCollector.cfjc(
                    holes.Where(hole => hole.Count > 0 && PointInPolygon(hole[0], outer) != PointInPolygonResult.IsOutside), PathKind.Area);
                PathsD clipArea = PathCollector.cfjc(
                    PathIntersector.cfws(outer, outerHoles).Select(path => PathOffsetter2.cfis(path, -rotation)), PathKind.Area);

                var (lower, upper) = BoundsCalculator.cgik(clipArea);
                // Extending the lines one spacing past the bounds in y lets every line fully cross
                // the area before clipping.
                double lowerY = lower.y - spacing;
                double upperY = upper.y + spacing;

                foreach (double anchor in anchors)
                {
                    // The index range reaches one extra line past each side. Example: lower.x=0,
                    // upper.x=100, anchor=5 and spacing=20 give n from -2 to 6, so x runs from -35
                    // to 125.
                    long firstIndex = (long)Math.Floor((lower.x - anchor) / spacing) - 1;
                    long lastIndex = (long)Math.Ceiling((upper.x - anchor) / spacing) + 1;

                    PathsD lines = PathsFactory2.ceto(PathKind.Polygon, 0);
                    for (long n = firstIndex; n <= lastIndex; n++)
                    {
                        double x = n * spacing + anchor;
                        PathD line = PathFactory.ceuc(PathKind.Polygon, 2);
                        PathAppender.ceug(line, new PointD(x, lowerY, 0.0));
                        PathAppender.ceug(line, new PointD(x, upperY, 0.0));
                        PathsAppender.cets(lines, line);
                    }

                    // Even-odd filling with open-path mode keeps the inside pieces of each line; a
                    // line crossing a hole comes back as several pieces.
                    var intersection = ClipExecutor.cfji(lines, clipArea, DefaultJoinSettings.cexe(),
                        InfillFillRule.CH_EvenOdd, ConstantProvider.GetConstant(18), InfillOpenPathMode.CH_OpenPathMode_Open);

                    // Sorting by mean x and then by lowest y sweeps the pieces across the area
                    // column by column and bottom to top inside a column.
                    var orderedLines = intersection
                        .Where(path => path.Count >= 2)
                        .OrderBy(path => path.Average(p => p.x))
                        .ThenBy(path => path.Min(p => p.y));

                    foreach (PathD item in orderedLines)
                    {
                        // Pieces shorter than the width-based minimum are dropped.
                        if (PathLengthCalculator.cgpu(item) < minLineLength)
                            continue;

                        // Every piece is first made to run toward increasing y, and on odd layers
                        // it is flipped again, so print direction alternates between layers.
                        if (item[0].y > item[item.Count - 1].y)
                            item.Reverse();

                        if ((layerIndex & 1) != 0)
                            item.Reverse();

                        PathD rotated = PathOffsetter2.cfis(item, rotation);

                        var segments = new List<Segment>();

                        for (int k = 1; k < rotated.Count; ++k)
                        {
                            var v1 = PointFactory.cfvq(rotated[k - 1], origin.X, origin.Y);
                            var v2 = PointFactory.cfvq(rotated[k], origin.X, origin.Y);

                            // Consecutive points that become equal after conversion would form
                            // zero-length segments, so they are skipped.
                            if (v1 == v2)
                                continue;

                            var seg2 = new Segment(v1, v2);
                            SelfInstanceHolder197.cbux(seg2, true);
                            segments.Add(seg2);
                        }

                        // A piece whose steps were all skipped adds nothing to the result.
                        if (segments.Count > 0)
                            result.Add(segments);
                    }
                }
            }

            return result;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// The steps GetSolidInfill runs: nodes of neighbouring lines, fibre paths over them, their
    /// trimming and connection to the outline, and the plain fill of what is left.
    /// </summary>
    public partial class InfillHelperFiber
    {
        public enum SegmentType { LINE, TRAVEL }

        /// <summary>GetSolidInfill over every island, under the name the solid fibre producer calls it by.</summary>
        public (List<PolygonFiber> polygonFiber, List<Segment> segments) CreateInfillSolidFiber(List<List<List<ScaledPoint>>> islands, BoundingBox partBoundingBox, ref SolidFiberInfillData solidFiberFiberData, int macroLayerNumber, List<List<List<ScaledPoint>>> plasticCenterlineSurface = null)
            => GetSolidInfill(islands, partBoundingBox, in solidFiberFiberData, macroLayerNumber, plasticCenterlineSurface);

        /// <summary>The islands of the plastic centreline surface whose box meets the island's box; null without a surface.</summary>
        private static List<List<List<ScaledPoint>>> SelectCenterline(List<List<List<ScaledPoint>>> plasticCenterlineSurface, List<List<ScaledPoint>> island)
        {
            if (plasticCenterlineSurface == null)
            {
                return null;
            }
            var box = BoxOf(island);
            return plasticCenterlineSurface.Where(surface => surface != null && surface.Any(path => path.Count > 0))
                .Where(surface =>
                {
                    var other = BoxOf(surface);
                    return other.minX <= box.maxX && other.maxX >= box.minX && other.minY <= box.maxY && other.maxY >= box.minY;
                }).ToList();
        }

        private static (long minX, long minY, long maxX, long maxY) BoxOf(List<List<ScaledPoint>> paths)
        {
            var points = paths.Where(p => p != null).SelectMany(p => p).ToList();
            if (points.Count == 0)
            {
                return (0, 0, -1, -1);
            }
            return (points.Min(p => p.X), points.Min(p => p.Y), points.Max(p => p.X), points.Max(p => p.Y));
        }

        /// <summary>
        /// Chains the lines of consecutive sets into nodes that a fibre can run as a zigzag: a line
        /// joins the node whose last line lies in the set before and whose matching end (end to
        /// end, then start to start, alternately) is within nodeSpacing; otherwise it starts a node.
        /// </summary>
        private List<InfillNode> CreateInfillNodes(List<List<Segment>> segmentSets, List<List<Segment>> islandsSimplified, int nodeSpacing)
        {
            List<InfillNode> nodes = new List<InfillNode>();
            List<InfillNode> previousSet = new List<InfillNode>();
            foreach (List<Segment> segmentSet in segmentSets)
            {
                _cancellationToken.ThrowIfCancellationRequested();
                List<InfillNode> currentSet = new List<InfillNode>();
                foreach (Segment line in segmentSet)
                {
                    InfillNode joined = null;
                    foreach (InfillNode node in previousSet.Where(n => !currentSet.Contains(n)))
                    {
                        Segment last = node.Lines[node.Lines.Count - 1];
                        bool endToEnd = node.Lines.Count % 2 == 1;
                        double gap = endToEnd ? last.End.Distance(line.End) : last.Start.Distance(line.Start);
                        if (gap <= nodeSpacing)
                        {
                            List<Segment> startToStart = new List<Segment> { Segment.Create(last.Start, line.Start) };
                            List<Segment> endToEndSegments = new List<Segment> { Segment.Create(last.End, line.End) };
                            if (node.TryAppendLineWithInnerConnections(last, line, startToStart, endToEndSegments))
                            {
                                joined = node;
                                break;
                            }
                        }
                    }
                    if (joined == null)
                    {
                        joined = new InfillNode();
                        joined.AddLine(line);
                        nodes.Add(joined);
                    }
                    currentSet.Add(joined);
                }
                previousSet = currentSet;
            }
            return nodes;
        }

        /// <summary>
        /// One path per node long enough for fibre (its lines of at least lineSpacing summed reach
        /// sufficientPathLength); the lines of the other nodes come back as leftovers.
        /// </summary>
        private (List<List<PathNode>>, List<Segment>) BuildPathNodes(List<InfillNode> nodes, int sufficientPathLength, int lineSpacing)
        {
            List<List<PathNode>> paths = new List<List<PathNode>>();
            List<Segment> leftovers = new List<Segment>();
            foreach (InfillNode node in nodes)
            {
                _cancellationToken.ThrowIfCancellationRequested();
                node.LengthUM = (int)node.Lines.Sum(line => line.LengthExact);
                if (node.Lines.Count == 0 || node.LengthUM < sufficientPathLength || node.Lines.All(line => line.LengthExact < lineSpacing))
                {
                    leftovers.AddRange(node.Lines);
                    continue;
                }
                Segment first = node.Lines[0];
                Segment last = node.Lines[node.Lines.Count - 1];
                paths.Add(new List<PathNode>
                {
                    new PathNode
                    {
                        InfillNode = node,
                        Enter = (StartFlag.Start, first),
                        Exit = (node.Lines.Count % 2 == 1 ? StartFlag.End : StartFlag.Start, last),
                    }
                });
            }
            return (paths, leftovers);
        }

        /// <summary>
        /// The paths joined into one, in their order, when each next path starts within nodeSpacing
        /// of where the one before ends; null (keep them apart) otherwise or with fewer than two.
        /// </summary>
        private static List<Segment> ProcessBulgedInfillsV2(List<List<Segment>> processedBulgedInfills, List<List<Segment>> segmentSets, List<List<ScaledPoint>> islands, List<Segment> solidInfillSegments, int nodeSpacing)
        {
            if (processedBulgedInfills.Count < 2)
            {
                return null;
            }
            List<Segment> combined = new List<Segment>(processedBulgedInfills[0]);
            for (int i = 1; i < processedBulgedInfills.Count; i++)
            {
                ScaledPoint end = combined[combined.Count - 1].End;
                ScaledPoint start = processedBulgedInfills[i][0].Start;
                if (end.Distance(start) > nodeSpacing)
                {
                    return null;
                }
                if (end != start)
                {
                    combined.Add(Segment.Create(end, start));
                }
                combined.AddRange(processedBulgedInfills[i]);
            }
            return combined;
        }

        /// <summary>Each path without the segments whose middle lies outside the island (contour in, holes out).</summary>
        private static List<List<Segment>> TrimInfillSegments(List<List<Segment>> paths, List<List<ScaledPoint>> islands, List<Segment> solidInfillSegments, int nodeSpacing)
            => paths.Select(path => path.Where(segment => IsInsideIsland(Middle(segment), islands)).ToList()).ToList();

        private static ScaledPoint Middle(Segment segment) => new ScaledPoint((segment.Start.X + segment.End.X) / 2, (segment.Start.Y + segment.End.Y) / 2);

        private static bool IsInsideIsland(ScaledPoint point, List<List<ScaledPoint>> island)
        {
            int inside = 0;
            foreach (List<ScaledPoint> path in island.Where(p => p != null && p.Count >= 3))
            {
                if (PolygonClipper.PointInPolygon(point, path) != 0)
                {
                    inside++;
                }
            }
            return inside % 2 == 1;
        }

        /// <summary>The shortest move from where the path ends onto the island's outline.</summary>
        private static List<Segment> GetConnectionPath(List<List<ScaledPoint>> islands, Segment lastEdgeEnd)
        {
            List<List<Segment>> outline = islands.Where(p => p != null && p.Count >= 2).Select(p => InfillHelperUtil.ConvertListSetToSegments(p, true, 1.0)).ToList();
            (ScaledPoint, long, int, int)? hit = outline.FindRayIntersection(lastEdgeEnd.End);
            if (!hit.HasValue || hit.Value.Item2 == 0)
            {
                return new List<Segment>();
            }
            return new List<Segment> { Segment.Create(lastEdgeEnd.End, hit.Value.Item1) };
        }

        /// <summary>The segments whose middle lies in one of the surface's islands; all of them without a surface.</summary>
        private static List<Segment> SelectSegments(List<Segment> segments, List<List<List<ScaledPoint>>> plasticCenterlineSurface)
        {
            if (plasticCenterlineSurface == null)
            {
                return segments;
            }
            return segments.Where(segment => segment != null && plasticCenterlineSurface.Any(island => island != null && IsInsideIsland(Middle(segment), island))).ToList();
        }

        /// <summary>
        /// The area the segments cover, each grown by overlapUM on both sides (square ends), as
        /// islands (contour first, then holes), with points nearer than cleanDistanceUM merged;
        /// null without segments.
        /// </summary>
        private static List<List<List<ScaledPoint>>> BuildLayerIslands(List<Segment> segments, int overlapUM, int cleanDistanceUM)
        {
            if (segments == null || segments.Count == 0)
            {
                return null;
            }
            PolygonOffset offset = new PolygonOffset();
            foreach (Segment segment in segments)
            {
                offset.AddPath(new List<ScaledPoint> { segment.Start, segment.End }, GeometryJoinType.Square, GeometryEndType.Square);
            }
            PolygonTree tree = new PolygonTree();
            offset.Execute(ref tree, overlapUM);
            List<List<List<ScaledPoint>>> islands = new List<List<List<ScaledPoint>>>();
            AddIslands(tree.Childs, islands, cleanDistanceUM);
            return islands;
        }

        private static void AddIslands(List<PolygonNode> nodes, List<List<List<ScaledPoint>>> islands, int cleanDistanceUM)
        {
            foreach (PolygonNode node in nodes)
            {
                if (node.IsHole || node.Contour.Count < 3)
                {
                    continue;
                }
                List<List<ScaledPoint>> island = new List<List<ScaledPoint>> { PolygonClipper.CleanPolygon(node.Contour, cleanDistanceUM) };
                foreach (PolygonNode hole in node.Childs)
                {
                    island.Add(PolygonClipper.CleanPolygon(hole.Contour, cleanDistanceUM));
                    AddIslands(hole.Childs, islands, cleanDistanceUM);
                }
                islands.Add(island);
            }
        }

        /// <summary>The path's segments in walking order, the lines as LINE and the moves between them as TRAVEL.</summary>
        private List<(Segment, SegmentType)> GetPathSegmentTypes(List<PathNode> path)
        {
            List<Segment> lines = path.SelectMany(node => node.InfillNode.Lines).ToList();
            return _infillHelperUtil.ExtractPathNodeToSegments(path)
                .Select(segment => (segment, lines.Contains(segment) || lines.Any(line => line.Start == segment.End && line.End == segment.Start) ? SegmentType.LINE : SegmentType.TRAVEL))
                .ToList();
        }
    }
}

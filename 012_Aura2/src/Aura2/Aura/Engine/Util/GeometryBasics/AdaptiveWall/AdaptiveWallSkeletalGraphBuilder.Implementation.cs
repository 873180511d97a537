/*
 * Turns Voronoi output and a track plan into the skeletal graph's topology. CollectCellEdges
 * gathers an ordered run of finite primary edges for each marked cell. BuildHalfEdges splits every
 * graph edge into a twin pair and attaches ribs keyed by linked wall cells. AssignSectors then
 * orders each node's outgoing half-edges into one cycle with a sector per consecutive pair,
 * BuildQuadFaces adds one face per half-edge, and ValidateHalfEdges clears node validity wherever
 * these links disagree. DetectRegions groups connected nodes and excludes any region holding an
 * invalid node. Sampling helpers turn curved Voronoi edges into polylines, and half-edges,
 * sectors, ribs and faces refer to each other by list index.
 */
using Aura2.Aura.Engine.Util.GeometryBasics.BoostVoronoiLib;
using Aura2.Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs;
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using ScaledPoint = Aura2.Geometry.ScaledPoint;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

public static partial class AdaptiveWallSkeletalGraphBuilder
{
    /// <summary>
    /// Each plan whose EdgeIndex lies inside graph.Edges gives up to two entries per zone: its
    /// start paired with its base, and its end paired with its top. Entries are keyed by the edge's
    /// left span, the rounded position and the kind, so a repeated key is dropped. The local
    /// function reads the captured edge, which is set before each plan's zones are processed.
    /// </summary>
    private static List<LayoutParameters> BuildTransitionParameters(AdaptiveWallSkeletalGraph graph, IReadOnlyDictionary<int, AdaptiveWallEdgeTransitionPlan> plans)
    {
        var parameters = new List<LayoutParameters>();
        var keys = new HashSet<(int, long, int)>();
        AdaptiveWallSkeletalEdge edge = null;
        foreach (var plan in plans.Values)
        {
            // Out-of-range edge indices are skipped rather than throwing.
            if (plan.EdgeIndex < 0)
            {
                continue;
            }

            if (plan.EdgeIndex >= graph.Edges.Count)
            {
                continue;
            }

            edge = graph.Edges[plan.EdgeIndex];
            foreach (var zone in plan.Zones)
            {
                AddTransitionPlan(zone.Start, zone.Base, zone);
                AddTransitionPlan(zone.End, zone.Top, zone);
            }
        }

        return parameters;

        void AddTransitionPlan(double position, double other, AdaptiveWallTransitionZone zone)
        {
            // An entry is produced only when the position or its partner lies at or below the
            // lower threshold constant or at or above the upper one. Both tests use the unclamped
            // values.
            var positionAtEnd = position <= ConstantProvider.NumericConstants(4) || position >= ConstantProvider.NumericConstants(66);
            var otherAtEnd = other <= ConstantProvider.NumericConstants(4) || other >= ConstantProvider.NumericConstants(66);
            if (!positionAtEnd && !otherAtEnd)
            {
                return;
            }

            position = Math.Clamp(position, 0.0, 1.0);
            // The partner being at or above the upper threshold picks the zone's Kind and an
            // EndProgress of 0. Otherwise the entry gets the zone's Flag and the partner clamped
            // to the range 0 to 1.
            var kind = other >= ConstantProvider.NumericConstants(66) ? zone.Kind : zone.Flag;
            // Scaling and rounding away from zero to a long makes nearly equal positions share one
            // key, so only the first of them is kept.
            var roundedPosition = (long)Math.Round(position * ConstantProvider.NumericConstants(158), MidpointRounding.AwayFromZero);
            var key = (edge.LeftSpanId, roundedPosition, kind);
            if (!keys.Add(key))
            {
                return;
            }

            parameters.Add(new LayoutParameters
            {
                SpanId = edge.LeftSpanId,
                StartProgress = position,
                Kind = kind,
                EndProgress = other >= ConstantProvider.NumericConstants(66) ? 0.0 : Math.Clamp(other, 0.0, 1.0),
            });
        }
    }

    /// <summary>
    /// Skips null cells and cells with Marker 0. Point cells use TryCollectPointCellEdges, segment
    /// cells use TryCollectSegmentCellEdges, and a cell with neither source, or whose collection
    /// fails, adds nothing.
    /// </summary>
    private static List<VoronoiCellEdges> CollectCellEdges(IReadOnlyList<Cell> cells, List<List<ScaledPoint>> polygons, IReadOnlyList<(int Boundary, int Vertex, int Previous, int Next)> sites, SegmentGroup segmentGroup)
    {
        List<Edge> edges = null;
        var result = new List<VoronoiCellEdges>();
        foreach (var cell in cells)
        {
            if (cell == null || cell.Marker == 0)
            {
                continue;
            }

            if (cell.ContainsPoint)
            {
                if (!TryCollectPointCellEdges(cell, polygons, sites, segmentGroup, out edges))
                {
                    continue;
                }
            }
            else if (!cell.ContainsSegment || !TryCollectSegmentCellEdges(cell, out edges))
            {
                continue;
            }

            // For a segment cell, first is P1 and second is P0, matching a run that starts at an
            // edge leaving P1 and ends at one arriving at P0. A point cell uses its point for
            // both.
            var first = cell.ContainsPoint ? cell.Point.Value : cell.Segment.P1;
            var second = cell.ContainsPoint ? cell.Point.Value : cell.Segment.P0;
            result.Add(new VoronoiCellEdges(cell, edges, first, second));
        }

        return result;
    }

    /// <summary>
    /// Finds where the cell's edge run leaves the segment's end P1 and where it returns to its
    /// start P0, among primary edges with both vertices finite. Then it takes the cyclic range
    /// between them. Non-primary or infinite edges are skipped in the scan and do not break a run
    /// of matches.
    /// </summary>
    private static bool TryCollectSegmentCellEdges(Cell cell, out List<Edge> edges)
    {
        edges = new List<Edge>();
        var cellEdges = cell.Edges;
        if (cellEdges.Count == 0 || cell.Segment == null)
        {
            return false;
        }

        var segmentStart = cell.Segment.P0;
        var segmentEnd = cell.Segment.P1;
        var firstIndex = -1;
        var lastIndex = -1;
        var firstFound = false;
        var passedFirst = false;
        var lastLocked = false;
        for (var index = 0; index < cellEdges.Count; index++)
        {
            var edge = cellEdges[index];
            if (!edge.IsPrimary)
            {
                continue;
            }

            var from = VertexPoints.ToNullableScaledPoint(edge.Vertex0);
            var to = VertexPoints.ToNullableScaledPoint(edge.Vertex1);
            if (!from.HasValue || !to.HasValue)
            {
                continue;
            }

            // firstIndex moves forward through consecutive edges leaving P1 and stops at the last
            // of that first run. The first non-matching edge after it sets passedFirst, and later
            // matches are ignored.
            if (from.Value == segmentEnd && !passedFirst)
            {
                firstIndex = index;
                firstFound = true;
            }
            else if (firstFound)
            {
                passedFirst = true;
            }

            // A match at P0 seen before passedFirst is provisional (lastLocked), and a later match
            // replaces it. Example: for edges [A→P0, P1→B, C, D→P0], A is replaced by D and the
            // run is P1→B through D. With only A, the run wraps around to A.
            if (to.Value == segmentStart && (lastIndex < 0 || lastLocked))
            {
                lastLocked = !passedFirst;
                lastIndex = index;
            }
        }

        if (firstIndex < 0 || lastIndex < 0)
        {
            return false;
        }

        return TryCollectEdgeRange(cellEdges, firstIndex, lastIndex, out edges);
    }

    /// <summary>
    /// Walks cyclically from first to last inclusive, for at most Count steps. Any non-primary or
    /// infinite edge in the range clears the list and fails. With five edges, first 3 and last 1
    /// gives indices 3, 4, 0, 1. When first equals last, the single edge is rejected by the count
    /// check.
    /// </summary>
    private static bool TryCollectEdgeRange(IReadOnlyList<Edge> cellEdges, int first, int last, out List<Edge> edges)
    {
        edges = new List<Edge>();
        if (first < 0 || first >= cellEdges.Count || last < 0 || last >= cellEdges.Count)
        {
            return false;
        }

        var index = first;
        for (var step = 0; step < cellEdges.Count; step++)
        {
            var edge = cellEdges[index];
            if (!edge.IsPrimary || edge.Vertex0 == null || edge.Vertex1 == null)
            {
                edges.Clear();
                return false;
            }

            edges.Add(edge);
            if (index == last)
            {
                return edges.Count > 1;
            }

            index = (index + 1) % cellEdges.Count;
        }

        edges.Clear();
        return false;
    }

    private static bool IsInsideSourceWedge(Cell cell, ScaledPoint vertex, ScaledPoint point, List<List<ScaledPoint>> polygons, IReadOnlyList<(int Boundary, int Vertex, int Previous, int Next)> sites, SegmentGroup segmentGroup)
    {
        // SourceIndex is checked against sites.Count before the checked cast, so the cast stays in
        // int range.
        var siteIndex = cell.SourceIndex >= 0 && cell.SourceIndex < sites.Count ? checked((int)cell.SourceIndex) : -1;
        if (siteIndex < 0)
        {
            return false;
        }

        var boundary = sites[siteIndex].Boundary;
        if (boundary < 0 || boundary >= polygons.Count)
        {
            return false;
        }

        var polygon = polygons[boundary];
        if (polygon == null || polygon.Count < 3)
        {
            return false;
        }

        // Uses the first polygon vertex equal to the given point. The loops below skip repeated
        // copies of it, so before and after are distinct points. If every vertex equals it, the
        // method returns false.
        var vertexIndex = -1;
        for (var index = 0; index < polygon.Count; index++)
        {
            if (polygon[index] == vertex)
            {
                vertexIndex = index;
                break;
            }
        }

        if (vertexIndex < 0)
        {
            return false;
        }

        var previous = (vertexIndex + polygon.Count - 1) % polygon.Count;
        while (previous != vertexIndex && polygon[previous] == vertex)
        {
            previous = (previous + polygon.Count - 1) % polygon.Count;
        }

        var next = (vertexIndex + 1) % polygon.Count;
        while (next != vertexIndex && polygon[next] == vertex)
        {
            next = (next + 1) % polygon.Count;
        }

        if (previous == vertexIndex || next == vertexIndex)
        {
            return false;
        }

        var before = polygon[previous];
        var after = polygon[next];
        var groupOrientation = segmentGroup.Orientation(boundary);
        // before and after are swapped when the polygon's signed-area orientation differs from the
        // segment group's orientation for that boundary. This includes a zero-area polygon
        // whenever the group reports a nonzero orientation.
        if (GetOrientation(polygon) != groupOrientation)
        {
            var swap = after;
            after = before;
            before = swap;
        }

        return IsInsideWedge(before, vertex, after, point);
    }

    /// <summary>
    /// Both arms are scaled to one fixed length so their dot products with the point direction can
    /// be compared. normal is the point direction rotated a quarter turn counterclockwise, and each
    /// side value is the cross product of the point direction with an arm. When the arms fall on
    /// opposite sides, the sign of the before arm's side decides. Otherwise the arms' projections
    /// onto the point direction are compared.
    /// </summary>
    private static bool IsInsideWedge(ScaledPoint before, ScaledPoint vertex, ScaledPoint after, ScaledPoint point)
    {
        long beforeX = before.X - vertex.X;
        long beforeY = before.Y - vertex.Y;
        long afterX = after.X - vertex.X;
        long afterY = after.Y - vertex.Y;
        NormalizeVector(ref beforeX, ref beforeY);
        NormalizeVector(ref afterX, ref afterY);
        long pointX = point.X - vertex.X;
        long pointY = point.Y - vertex.Y;
        long normalX = -pointY;
        long normalY = pointX;
        long beforeSide = beforeX * normalX + beforeY * normalY;
        long afterSide = afterX * normalX + afterY * normalY;
        if ((beforeSide > 0) != (afterSide > 0))
        {
            return beforeSide > 0;
        }

        long beforeAlong = beforeX * pointX + beforeY * pointY;
        return (afterX * pointX + afterY * pointY < beforeAlong) == (beforeSide > 0);

        static void NormalizeVector(ref long x, ref long y)
        {
            // An arm shorter than one unit, such as a zero vector, is replaced by a fixed x-only
            // vector so the side tests still get a direction.
            var length = Math.Sqrt((double)x * x + (double)y * y);
            if (length < 1.0)
            {
                x = ConstantProvider.GetConstant(196);
                y = 0;
                return;
            }

            x = (long)Math.Round(x * ConstantProvider.NumericConstants(22) / length, MidpointRounding.AwayFromZero);
            y = (long)Math.Round(y * ConstantProvider.NumericConstants(22) / length, MidpointRounding.AwayFromZero);
        }
    }

    /// <summary>
    /// The site is added only if no entry already in edge.Sites satisfies holder.Matches.
    /// </summary>
    private static void AddBoundarySite(AdaptiveWallSkeletalEdge edge, AdaptiveWallBoundarySite site)
    {
        var holder = new BoundarySiteHolder();
        holder.Site = site;
        if (edge.Sites.Any(holder.Matches))
        {
            return;
        }

        edge.Sites.Add(holder.Site);
    }

    /// <summary>
    /// For each edge, the forward half-edge (start to end, left cell and span) is added, then the
    /// backward one (end to start, right cell and span), so twins sit at consecutive indices. A
    /// half-edge whose cell index is outside the plan's cells marks both endpoint nodes invalid and
    /// gets no ribs or quad side. AssignSectors, BuildQuadFaces and ValidateHalfEdges must run in
    /// this order, since faces read sectors and validation reads both.
    /// </summary>
    private static void BuildHalfEdges(AdaptiveWallSkeletalGraph graph, TrackPlanContext trackPlan)
    {
        foreach (var edge in graph.Edges)
        {
            var forwardIndex = graph.HalfEdges.Count;
            var backwardIndex = forwardIndex + 1;
            graph.HalfEdges.Add(new AdaptiveWallSkeletalHalfEdge
            {
                Index = forwardIndex,
                EdgeIndex = edge.Index,
                Origin = edge.Start,
                Target = edge.End,
                Twin = backwardIndex,
                CellIndex = edge.LeftCell,
                SpanId = edge.LeftSpanId,
            });
            graph.HalfEdges.Add(new AdaptiveWallSkeletalHalfEdge
            {
                Index = backwardIndex,
                EdgeIndex = edge.Index,
                Origin = edge.End,
                Target = edge.Start,
                Twin = forwardIndex,
                CellIndex = edge.RightCell,
                SpanId = edge.RightSpanId,
            });
            edge.ForwardHalfEdge = forwardIndex;
            edge.BackwardHalfEdge = backwardIndex;
        }

        var ribIndexMap = new Dictionary<int, int>();
        foreach (var halfEdge in graph.HalfEdges)
        {
            if (halfEdge.CellIndex < 0 || halfEdge.CellIndex >= trackPlan.Cells.Count)
            {
                graph.Nodes[halfEdge.Origin].IsValid = false;
                graph.Nodes[halfEdge.Target].IsValid = false;
                continue;
            }

            var cell = trackPlan.Cells[halfEdge.CellIndex];
            var startRib = GetOrCreateRib(halfEdge.Origin, cell.OriginNeighbor);
            var endRib = GetOrCreateRib(halfEdge.Target, cell.TargetNeighbor);
            halfEdge.StartRib = startRib;
            halfEdge.EndRib = endRib;
            graph.QuadSides.Add(new AdaptiveWallSkeletalQuadSide
            {
                Index = graph.QuadSides.Count,
                HalfEdge = halfEdge.Index,
                StartRib = startRib,
                EndRib = endRib,
            });
        }

        AssignSectors(graph, trackPlan);
        BuildQuadFaces(graph);
        ValidateHalfEdges(graph, trackPlan);

        // Returns -1 when the neighbour cell is null or invalid, has a degree other than 1 or 2,
        // or lacks a link or track. The key is the smaller of the cell's and its link's ids, so
        // both cells of a linked pair share one rib. For example, linked cells 7 and 4 both map to
        // key 4, and the first caller's node index and position are kept.
        int GetOrCreateRib(int nodeIndex, WallCell cell)
        {
            if (cell == null || !cell.IsValid)
            {
                return -1;
            }

            var degree = (int)cell.Degree;
            if (degree != 1 && degree != 2)
            {
                return -1;
            }

            if (cell.Link == null || cell.Track == null)
            {
                return -1;
            }

            var key = Math.Min(cell.Id, cell.Link.Id);
            if (ribIndexMap.TryGetValue(key, out var ribIndex))
            {
                return ribIndex;
            }

            // The rib position is the start segment's point when that segment has zero length,
            // otherwise the end segment's point, descaled by the plan's scale.
            var point = cell.StartSegment.Length == 0 ? cell.StartSegment.Point : cell.EndSegment.Point;
            ribIndex = graph.Ribs.Count;
            graph.Ribs.Add(new AdaptiveWallSkeletalRib
            {
                Index = ribIndex,
                NodeIndex = nodeIndex,
                TrackCount = cell.Track.TrackCount,
                Width = cell.Track.Width,
                Position = ScaledPointScaling.Descale(point, trackPlan.Scale),
                CellKey = key,
            });
            ribIndexMap.Add(key, ribIndex);
            return ribIndex;
        }
    }

    /// <summary>
    /// Validation only clears flags. A bad half-edge marks its origin node invalid, a bad node is
    /// marked directly, and a bad sector or face is and-ed with its existing flag and also
    /// invalidates the nodes it touches. Half-edge checks cover twin symmetry, rib presence, the
    /// cell's link to the twin's cell, matching boundary vertex keys, neighbour partners, rib keys
    /// and the around-node links.
    /// </summary>
    private static void ValidateHalfEdges(AdaptiveWallSkeletalGraph graph, TrackPlanContext trackPlan)
    {
        foreach (var halfEdge in graph.HalfEdges)
        {
            var valid = !(halfEdge.Twin < 0 || halfEdge.Twin >= graph.HalfEdges.Count || graph.HalfEdges[halfEdge.Twin].Twin != halfEdge.Index || halfEdge.StartRib < 0) && halfEdge.EndRib >= 0;
            if (valid && halfEdge.CellIndex >= 0 && halfEdge.CellIndex < trackPlan.Cells.Count)
            {
                var cell = trackPlan.Cells[halfEdge.CellIndex];
                var twin = graph.HalfEdges[halfEdge.Twin];
                valid = cell.IsValid
                    && cell.Link?.Index == twin.CellIndex
                    && graph.Nodes[halfEdge.Origin].BoundaryVertices.SequenceEqual(cell.StartSegment.Source.VertexKeys)
                    && graph.Nodes[halfEdge.Target].BoundaryVertices.SequenceEqual(cell.EndSegment.Source.VertexKeys)
                    && cell.OriginNeighbor?.Partner != null
                    && cell.TargetNeighbor?.Partner != null
                    && graph.Ribs[halfEdge.StartRib].CellKey == Math.Min(cell.OriginNeighbor.Id, cell.OriginNeighbor.Link.Id)
                    && graph.Ribs[halfEdge.EndRib].CellKey == Math.Min(cell.TargetNeighbor.Id, cell.TargetNeighbor.Link.Id);
            }
            else
            {
                valid = false;
            }

            if (halfEdge.Origin >= 0 && halfEdge.Origin < graph.Nodes.Count)
            {
                valid &= !(halfEdge.NextAround < 0 || halfEdge.NextAround >= graph.HalfEdges.Count || halfEdge.PrevAround < 0) && halfEdge.PrevAround < graph.HalfEdges.Count;
                if (valid)
                {
                    var next = graph.HalfEdges[halfEdge.NextAround];
                    var previous = graph.HalfEdges[halfEdge.PrevAround];
                    valid &= !(next.Origin != halfEdge.Origin || previous.Origin != halfEdge.Origin || next.PrevAround != halfEdge.Index) && previous.NextAround == halfEdge.Index;
                }

                if (!valid)
                {
                    graph.Nodes[halfEdge.Origin].IsValid = false;
                }
            }
        }

        foreach (var node in graph.Nodes)
        {
            // A node needs one outgoing half-edge per distinct incident edge, no duplicate
            // outgoing entries, and one sector per incident edge entry.
            var expectedSectors = node.IncidentEdges.Count == 0 ? 0 : node.IncidentEdges.Count;
            if (node.OutgoingHalfEdges.Count != node.IncidentEdges.Distinct().Count() || node.Sectors.Count != expectedSectors || node.OutgoingHalfEdges.Distinct().Count() != node.OutgoingHalfEdges.Count)
            {
                node.IsValid = false;
            }
        }

        foreach (var sector in graph.Sectors)
        {
            bool sectorValid;
            if (sector.Node < 0 || sector.Node >= graph.Nodes.Count
                || sector.FirstHalfEdge < 0 || sector.FirstHalfEdge >= graph.HalfEdges.Count
                || sector.SecondHalfEdge < 0 || sector.SecondHalfEdge >= graph.HalfEdges.Count
                || sector.StartRib < 0 || sector.StartRib >= graph.Ribs.Count
                || sector.EndRib < 0 || sector.EndRib >= graph.Ribs.Count
                || graph.HalfEdges[sector.FirstHalfEdge].Origin != sector.Node
                || graph.HalfEdges[sector.SecondHalfEdge].Origin != sector.Node
                || graph.HalfEdges[sector.FirstHalfEdge].NextAround != sector.SecondHalfEdge)
            {
                sectorValid = false;
            }
            else if (sector.IsSingle)
            {
                sectorValid = graph.Nodes[sector.Node].IncidentEdges.Count == 1 && sector.FirstHalfEdge == sector.SecondHalfEdge && sector.StartRib != sector.EndRib;
            }
            else
            {
                sectorValid = graph.Nodes[sector.Node].IncidentEdges.Count > 1 && sector.FirstHalfEdge != sector.SecondHalfEdge;
            }

            sector.IsValid = sector.IsValid & sectorValid;
            if (!sector.IsValid)
            {
                graph.Nodes[sector.Node].IsValid = false;
            }
        }

        foreach (var face in graph.QuadFaces)
        {
            var faceValid = !(face.HalfEdge < 0 || face.HalfEdge >= graph.HalfEdges.Count || face.TwinFace < 0) && face.TwinFace < graph.QuadFaces.Count;
            if (faceValid)
            {
                var halfEdge = graph.HalfEdges[face.HalfEdge];
                // Face index equal to half-edge index, and TwinFace equal to the twin half-edge
                // index, hold because BuildQuadFaces adds faces in half-edge index order.
                faceValid = face.Index == face.HalfEdge
                    && face.EdgeIndex == halfEdge.EdgeIndex
                    && face.TwinFace == halfEdge.Twin
                    && graph.QuadFaces[face.TwinFace].TwinFace == face.Index
                    && face.StartRib == halfEdge.StartRib
                    && face.EndRib == halfEdge.EndRib;
                faceValid &= IsFaceAdjacent(face, halfEdge);
                _ = graph.Nodes[halfEdge.Target];
                _ = graph.Nodes[halfEdge.Origin];
                faceValid &= IsFaceAdjacentReverse(face, halfEdge);
            }

            face.IsValid = face.IsValid & faceValid;
            if (!face.IsValid)
            {
                var edge = graph.Edges[face.EdgeIndex];
                graph.Nodes[edge.Start].IsValid = false;
                graph.Nodes[edge.End].IsValid = false;
            }
        }

        // The face's start sector must be valid, sit at the half-edge's origin, begin with this
        // half-edge and share its start rib.
        bool IsFaceAdjacent(AdaptiveWallSkeletalQuadFace quadFace, AdaptiveWallSkeletalHalfEdge edgeOfFace)
        {
            if (quadFace.StartSector < 0 || quadFace.StartSector >= graph.Sectors.Count)
            {
                return false;
            }

            var nodeSector = graph.Sectors[quadFace.StartSector];
            if (!nodeSector.IsValid)
            {
                return false;
            }

            if (nodeSector.Node != edgeOfFace.Origin)
            {
                return false;
            }

            if (nodeSector.FirstHalfEdge != edgeOfFace.Index)
            {
                return false;
            }

            return nodeSector.StartRib == quadFace.StartRib;
        }

        // The face's end sector must be valid, sit at the half-edge's target, end with the twin
        // half-edge and share its end rib.
        bool IsFaceAdjacentReverse(AdaptiveWallSkeletalQuadFace quadFace, AdaptiveWallSkeletalHalfEdge edgeOfFace)
        {
            if (quadFace.EndSector < 0 || quadFace.EndSector >= graph.Sectors.Count)
            {
                return false;
            }

            var nodeSector = graph.Sectors[quadFace.EndSector];
            if (!nodeSector.IsValid)
            {
                return false;
            }

            if (nodeSector.Node != edgeOfFace.Target)
            {
                return false;
            }

            if (nodeSector.SecondHalfEdge != edgeOfFace.Twin)
            {
                return false;
            }

            return nodeSector.EndRib == quadFace.EndRib;
        }
    }

    /// <summary>
    /// An edge counts as invalid when it lacks a twin or next, or when its twin's twin is not the
    /// edge itself. Primary edges also need both vertices and both cell indices to be non-negative.
    /// </summary>
    private static void CountInvalidEdges(IReadOnlyList<Edge> edges, AdaptiveWallSkeletalGraph graph)
    {
        foreach (var edge in edges)
        {
            var valid = edge.Twin != null && edge.Next != null && ReferenceEquals(edge.Twin.Twin, edge);
            if (edge.IsPrimary)
            {
                valid &= edge.Vertex0 != null && edge.Vertex1 != null && edge.CellIndex >= 0 && edge.TwinCellIndex >= 0;
            }

            if (!valid)
            {
                graph.InvalidEdgeCount++;
            }
        }
    }

    private static void AssignSectors(AdaptiveWallSkeletalGraph graph, TrackPlanContext trackPlan)
    {
        var context = new BuildContext();
        context.Graph = graph;
        context.Plan = trackPlan;
        // Maps cell index to half-edge index. ToDictionary throws ArgumentException if two
        // half-edges share a non-negative cell index.
        context.NodeIndexMap = graph.HalfEdges
            .Where(halfEdge => halfEdge.CellIndex >= 0)
            .ToDictionary(halfEdge => halfEdge.CellIndex, halfEdge => halfEdge.Index);
        foreach (var halfEdge in graph.HalfEdges)
        {
            // When FindTwin returns a half-edge, both sides are re-linked to each other, replacing
            // the pairing set in BuildHalfEdges.
            var twin = context.FindTwin(halfEdge);
            if (twin >= 0)
            {
                halfEdge.Twin = twin;
                graph.HalfEdges[twin].Twin = halfEdge.Index;
            }
        }

        foreach (var node in graph.Nodes.OrderBy(item => item.Index))
        {
            var nodeContext = new NodeContext();
            nodeContext.Context = context;
            nodeContext.Node = node;
            // Outgoing half-edges come from distinct incident edges and are sorted by index, so
            // the cycle below starts from the smallest one.
            var outgoing = node.IncidentEdges.Distinct().Select(nodeContext.OutgoingHalfEdgeOf).OrderBy(index => index).ToList();
            node.OutgoingHalfEdges.Clear();
            if (outgoing.Count == 0)
            {
                node.IsValid = false;
                continue;
            }

            var nextByHalfEdge = new Dictionary<int, int>();
            foreach (var halfEdgeIndex in outgoing)
            {
                var next = context.FindNextAround(halfEdgeIndex, node.Index, outgoing.Count);
                if (next >= 0)
                {
                    nextByHalfEdge[halfEdgeIndex] = next;
                }
            }

            // A single outgoing half-edge is its own next and previous. Its one sector runs from
            // its start rib to its twin's end rib and is valid only if both ribs are set and
            // differ.
            if (outgoing.Count == 1)
            {
                var only = outgoing[0];
                var halfEdge = graph.HalfEdges[only];
                halfEdge.NextAround = only;
                halfEdge.PrevAround = only;
                node.OutgoingHalfEdges.Add(only);
                var twinEndRib = graph.HalfEdges[halfEdge.Twin].EndRib;
                var sector = new AdaptiveWallSkeletalNodeSector
                {
                    Index = graph.Sectors.Count,
                    Node = node.Index,
                    FirstHalfEdge = only,
                    SecondHalfEdge = only,
                    StartRib = halfEdge.StartRib,
                    EndRib = twinEndRib,
                    IsSingle = true,
                };
                sector.IsValid = node.IsValid && halfEdge.StartRib >= 0 && twinEndRib >= 0 && halfEdge.StartRib != twinEndRib;
                graph.Sectors.Add(sector);
                node.Sectors.Add(sector.Index);
                continue;
            }

            // Every outgoing half-edge needs a next half-edge, and all the nexts must be distinct.
            // Otherwise the node is invalid and its outgoing list is stored unordered, with no
            // sectors.
            if (nextByHalfEdge.Count != outgoing.Count || nextByHalfEdge.Values.Distinct().Count() != outgoing.Count)
            {
                node.IsValid = false;
                node.OutgoingHalfEdges.AddRange(outgoing);
                continue;
            }

            // Following the nexts from the smallest index must visit every outgoing half-edge and
            // return to the start. For outgoing 2, 5, 8 with 2→8, 8→5, 5→2 the cycle is [2, 8, 5].
            // With 2→5, 5→2, 8→8 it stops at [2, 5] and the node is invalid.
            var cycle = new List<int>();
            var cursor = outgoing[0];
            for (var step = 0; step < outgoing.Count; step++)
            {
                if (cycle.Contains(cursor))
                {
                    break;
                }

                cycle.Add(cursor);
                cursor = nextByHalfEdge[cursor];
            }

            if (cycle.Count != outgoing.Count || cursor != cycle[0])
            {
                node.IsValid = false;
                node.OutgoingHalfEdges.AddRange(outgoing);
                continue;
            }

            node.OutgoingHalfEdges.AddRange(cycle);
            for (var position = 0; position < cycle.Count; position++)
            {
                var halfEdgeIndex = cycle[position];
                var nextIndex = cycle[(position + 1) % cycle.Count];
                var previousIndex = cycle[(position + cycle.Count - 1) % cycle.Count];
                var halfEdge = graph.HalfEdges[halfEdgeIndex];
                var nextHalfEdge = graph.HalfEdges[nextIndex];
                halfEdge.PrevAround = previousIndex;
                halfEdge.NextAround = nextIndex;
                // Each sector spans from this half-edge's start rib to the end rib of the next
                // half-edge's twin.
                var endRib = graph.HalfEdges[nextHalfEdge.Twin].EndRib;
                var sector = new AdaptiveWallSkeletalNodeSector
                {
                    Index = graph.Sectors.Count,
                    Node = node.Index,
                    FirstHalfEdge = halfEdgeIndex,
                    SecondHalfEdge = nextIndex,
                    StartRib = halfEdge.StartRib,
                    EndRib = endRib,
                };
                sector.IsValid = node.IsValid && halfEdge.StartRib >= 0 && endRib >= 0;
                graph.Sectors.Add(sector);
                node.Sectors.Add(sector.Index);
            }
        }
    }

    /// <summary>
    /// Adds one face per half-edge in index order, so with an empty QuadFaces list a face's index
    /// equals its half-edge index and TwinFace can use the twin's index. Each sector is the first
    /// one at the node that passes the context predicate, or -1 if none does. A face is valid only
    /// when both end nodes are valid and both ribs are set.
    /// </summary>
    private static void BuildQuadFaces(AdaptiveWallSkeletalGraph graph)
    {
        var sectorContext = new SectorContext();
        sectorContext.Graph = graph;
        foreach (var current in graph.HalfEdges.OrderBy(halfEdge => halfEdge.Index))
        {
            var edgeContext = new EdgeContext();
            edgeContext.HalfEdge = current;
            var twinContext = new EdgeRefContext();
            twinContext.Twin = graph.HalfEdges[edgeContext.HalfEdge.Twin];
            var halfEdge = edgeContext.HalfEdge;
            var startSector = graph.Nodes[halfEdge.Origin].Sectors
                .Select(sectorContext.FirstNodeSector)
                .Where(edgeContext.StartsSector)
                .Select(sector => sector.Index)
                .DefaultIfEmpty(-1)
                .First();
            var endSector = graph.Nodes[halfEdge.Target].Sectors
                .Select(sectorContext.SecondNodeSector)
                .Where(twinContext.EndsSector)
                .Select(sector => sector.Index)
                .DefaultIfEmpty(-1)
                .First();
            var face = new AdaptiveWallSkeletalQuadFace
            {
                Index = graph.QuadFaces.Count,
                HalfEdge = halfEdge.Index,
                TwinFace = halfEdge.Twin,
                EdgeIndex = halfEdge.EdgeIndex,
                StartRib = halfEdge.StartRib,
                EndRib = halfEdge.EndRib,
                StartSector = startSector,
                EndSector = endSector,
                SpanId = halfEdge.Site.SpanId,
            };
            face.IsValid = graph.Nodes[halfEdge.Origin].IsValid && graph.Nodes[halfEdge.Target].IsValid && halfEdge.StartRib >= 0 && halfEdge.EndRib >= 0;
            graph.QuadFaces.Add(face);
        }
    }

    private static List<ScaledPoint> SampleEdge(Edge edge, AdaptiveWallBoundarySite first, AdaptiveWallBoundarySite second, long step, double angle)
    {
        var start = VertexPoints.ToScaledPoint(edge.Vertex0);
        var end = VertexPoints.ToScaledPoint(edge.Vertex1);
        var firstIsPoint = first.Point.HasValue;
        var secondIsPoint = second.Point.HasValue;
        // && binds tighter than ||, so a straight edge or an edge between two segment sites
        // returns just its endpoints. Two point sites go to SampleBetweenPoints, and a point with
        // a segment goes to SampleParabola with the point as focus and the segment as directrix.
        if (!firstIsPoint && !secondIsPoint || !edge.IsCurved)
        {
            return [start, end];
        }

        if (firstIsPoint == secondIsPoint)
        {
            return SampleBetweenPoints(first.Point.Value, second.Point.Value, start, end, step, angle);
        }

        var focus = first.Point.HasValue ? first.Point : second.Point;
        var directrix = first.Segment ?? second.Segment;
        if (!focus.HasValue || directrix == null)
        {
            return [start, end];
        }

        return SampleParabola(focus.Value, directrix, start, end, step, angle);
    }

    /// <summary>
    /// The edge lies along the bisector of the two sites, and positions are signed projections onto
    /// the bisector direction measured from the sites' midpoint. Two extra points at offsets of
    /// plus and minus siteDistance times a tangent derived from angle are inserted when the samples
    /// pass them. step must be positive, since it divides.
    /// </summary>
    private static List<ScaledPoint> SampleBetweenPoints(ScaledPoint firstSite, ScaledPoint secondSite, ScaledPoint start, ScaledPoint end, long step, double angle)
    {
        long deltaX = secondSite.X - firstSite.X;
        long deltaY = secondSite.Y - firstSite.Y;
        long siteDistance = ScaledPoint.Distance(firstSite, secondSite);
        long directionX = -deltaY;
        long directionY = deltaX;
        var length = Math.Sqrt((double)directionX * directionX + (double)directionY * directionY);
        if (length <= 0.0)
        {
            return [start, end];
        }

        var origin = new ScaledPoint((firstSite.X + secondSite.X) / 2, (firstSite.Y + secondSite.Y) / 2, 0L);
        var startProjection = ProjectOntoLine(start);
        var endProjection = ProjectOntoLine(end);
        var tangent = ConstantProvider.NumericConstants(16) / Math.Tan((ConstantProvider.NumericConstants(38) - angle) * ConstantProvider.NumericConstants(16));
        var lowOffset = (long)(-siteDistance * tangent);
        var highOffset = (long)(siteDistance * tangent);
        var lowPoint = new ScaledPoint(origin.X + (long)(directionX * lowOffset / length), origin.Y + (long)(directionY * lowOffset / length), 0L);
        var highPoint = new ScaledPoint(origin.X + (long)(directionX * highOffset / length), origin.Y + (long)(directionY * highOffset / length), 0L);
        long sign = 1;
        // When the edge runs against the bisector direction, sign becomes -1 and the low and high
        // points swap, so every comparison below follows the walk from start to end.
        if (startProjection > endProjection)
        {
            sign = -1;
            var swapPoint = highPoint;
            highPoint = lowPoint;
            lowPoint = swapPoint;
            var swapOffset = highOffset;
            highOffset = lowOffset;
            lowOffset = swapOffset;
        }

        var addLow = lowOffset * sign > startProjection * sign;
        var addHigh = highOffset * sign > startProjection * sign;
        long segmentX = end.X - start.X;
        long segmentY = end.Y - start.Y;
        // The step count is distance over step, rounded to nearest and then made even. A length of
        // 5000 with step 800 gives (5000 + 400) / 800 = 6 steps and five interior samples, and a
        // length of 3700 gives 5, raised to 6.
        var steps = (ScaledPoint.Distance(start, end) + step / 2) / step;
        if (steps % 2 == 1)
        {
            steps += 1;
        }

        var points = new List<ScaledPoint> { start };
        for (long index = 1; index < steps; index++)
        {
            var sample = new ScaledPoint(start.X + segmentX * index / steps, start.Y + segmentY * index / steps, 0L);
            var projection = ProjectOntoLine(sample);
            if (addLow && lowOffset * sign < projection * sign)
            {
                points.Add(lowPoint);
                addLow = false;
            }

            if (addHigh && highOffset * sign < projection * sign)
            {
                points.Add(highPoint);
                addHigh = false;
            }

            points.Add(sample);
        }

        if (addHigh && highOffset * sign < endProjection * sign)
        {
            points.Add(highPoint);
        }

        points.Add(end);
        return points;

        long ProjectOntoLine(ScaledPoint point)
        {
            long offsetX = point.X - origin.X;
            long offsetY = point.Y - origin.Y;
            return (long)(((double)offsetX * directionX + (double)offsetY * directionY) / length);
        }
    }

    /// <summary>
    /// Samples points equidistant from the focus and the directrix, in a frame at the foot of the
    /// focus on the directrix line. The along axis runs parallel to the line and the height axis
    /// points from the foot toward the focus, with height = along² / (2f) + f / 2 for focal
    /// distance f. With f = 1000, along 0 gives height 500 (the vertex) and along 1000 gives 1000.
    /// </summary>
    private static List<ScaledPoint> SampleParabola(ScaledPoint focus, Segment directrix, ScaledPoint start, ScaledPoint end, long step, double angle)
    {
        var lineStart = directrix.P0;
        var lineEnd = directrix.P1;
        long lineX = lineEnd.X - lineStart.X;
        long lineY = lineEnd.Y - lineStart.Y;
        long lineLength = ScaledPoint.Distance(lineStart, lineEnd);
        if (lineLength <= 0)
        {
            return [start, end];
        }

        var startProjection = ProjectOntoSegment(start);
        var endProjection = ProjectOntoSegment(end);
        var focusProjection = ProjectOntoSegment(focus);
        var foot = FootOnLine(focus, lineStart, lineEnd);
        long footX = foot.X - focus.X;
        long footY = foot.Y - focus.Y;
        long focalDistance = ScaledPoint.Distance(focus, foot);
        if (focalDistance == 0L)
        {
            return [start, end];
        }

        var footLength = Math.Sqrt((double)footX * footX + (double)footY * footY);
        // The rotation maps along to the direction perpendicular to the foot vector and height to
        // the direction from the foot to the focus, before offsetting by the foot.
        var cosAngle = -footY / footLength;
        var sinAngle = footX / footLength;
        var slope = Math.Atan(angle * ConstantProvider.NumericConstants(16));
        var lowAlong = (long)(-slope * focalDistance);
        var highAlong = (long)(slope * focalDistance);
        var cornerHeight = lowAlong * lowAlong / (2 * focalDistance) + focalDistance / 2;
        var lowPoint = RotateAroundAnchor(lowAlong, cornerHeight);
        var highPoint = RotateAroundAnchor(highAlong, cornerHeight);
        long sign = startProjection > endProjection ? -1 : 1;
        if (sign < 0)
        {
            var swapPoint = highPoint;
            highPoint = lowPoint;
            lowPoint = swapPoint;
            var swapAlong = highAlong;
            highAlong = lowAlong;
            lowAlong = swapAlong;
        }

        var fromStart = startProjection - focusProjection;
        var toEnd = endProjection - focusProjection;
        // Corner points at along = ±slope × f are added only when they lie strictly between the
        // start and end projections, in walking order. The vertex is added when the walk crosses
        // along 0.
        var addLow = !(lowAlong * sign <= fromStart * sign) && lowAlong * sign < toEnd * sign;
        var addHigh = !(highAlong * sign <= fromStart * sign) && highAlong * sign < toEnd * sign;
        var vertex = RotateAroundAnchor(0, focalDistance / 2);
        var addVertex = !(fromStart * sign >= 0) && toEnd * sign > 0;
        // Unlike SampleBetweenPoints, the step count here is the projected span over step, rounded
        // away from zero and not forced even. A count below 2 gives no interior samples.
        var steps = (long)Math.Round((double)Math.Abs(endProjection - startProjection) / (double)step, MidpointRounding.AwayFromZero);
        var points = new List<ScaledPoint> { start };
        for (long index = 1; index < steps; index++)
        {
            var along = startProjection + (endProjection - startProjection) * index / steps - focusProjection;
            var height = along * along / (2 * focalDistance) + focalDistance / 2;
            if (addLow && lowAlong * sign < along * sign)
            {
                points.Add(lowPoint);
                addLow = false;
            }

            if (addVertex && along * sign > 0)
            {
                points.Add(vertex);
                addVertex = false;
            }

            if (addHigh && highAlong * sign < along * sign)
            {
                points.Add(highPoint);
                addHigh = false;
            }

            points.Add(RotateAroundAnchor(along, height));
        }

        if (addVertex)
        {
            points.Add(vertex);
        }

        if (addHigh)
        {
            points.Add(highPoint);
        }

        points.Add(end);
        return points;

        long ProjectOntoSegment(ScaledPoint point)
        {
            return (long)(((double)(point.X - lineStart.X) * lineX + (double)(point.Y - lineStart.Y) * lineY) / lineLength);
        }

        ScaledPoint RotateAroundAnchor(long along, long height)
        {
            return new ScaledPoint(
                foot.X + (long)Math.Round(along * cosAngle - height * sinAngle, MidpointRounding.AwayFromZero),
                foot.Y + (long)Math.Round(along * sinAngle + height * cosAngle, MidpointRounding.AwayFromZero),
                0L);
        }
    }

    private static ScaledPoint FootOnLine(ScaledPoint point, ScaledPoint lineStart, ScaledPoint lineEnd)
    {
        // SampleParabola uses this result as the foot of the focus on the directrix.
        return LineProjection.Project(point, lineStart, lineEnd, false);
    }

    /// <summary>
    /// Nodes are keyed by boundary vertex. A repeated key returns the existing node, which keeps
    /// its point, takes the larger clearance and keeps its boundary vertex list sorted. A new node
    /// takes the next list index.
    /// </summary>
    private static AdaptiveWallSkeletalNode GetOrCreateNode(AdaptiveWallSkeletalGraph graph, NodeLookup lookup, ScaledPoint point, long clearanceUM, int boundaryVertex)
    {
        if (lookup.NodeIndexByKey.TryGetValue(boundaryVertex, out var index))
        {
            var existing = graph.Nodes[index];
            existing.ClearanceUM = Math.Max(existing.ClearanceUM, clearanceUM);
            if (!existing.BoundaryVertices.Contains(boundaryVertex))
            {
                existing.BoundaryVertices.Add(boundaryVertex);
                existing.BoundaryVertices.Sort();
            }

            lookup.NodeIndexByKey[boundaryVertex] = existing.Index;
            return existing;
        }

        var node = new AdaptiveWallSkeletalNode
        {
            Index = graph.Nodes.Count,
            Point = point,
            ClearanceUM = clearanceUM,
        };
        node.BoundaryVertices.Add(boundaryVertex);
        graph.Nodes.Add(node);
        lookup.NodeIndexByKey[boundaryVertex] = node.Index;
        return node;
    }

    /// <summary>
    /// Runs a breadth-first search over incident edges from each unlabelled node in index order,
    /// numbering regions 0, 1, 2 and so on. Only nodes with a negative RegionIndex start or join a
    /// region. Nodes 0 and 1 joined by an edge plus an isolated node 2 give regions 0 and 1, and a
    /// region holding any invalid node is added to ExcludedRegions.
    /// </summary>
    private static void DetectRegions(AdaptiveWallSkeletalGraph graph)
    {
        var region = 0;
        foreach (var start in graph.Nodes.OrderBy(node => node.Index))
        {
            if (start.RegionIndex >= 0)
            {
                continue;
            }

            var queue = new Queue<int>();
            start.RegionIndex = region;
            queue.Enqueue(start.Index);
            var allValid = true;
            while (queue.Count != 0)
            {
                var node = graph.Nodes[queue.Dequeue()];
                allValid &= node.IsValid;
                foreach (var edgeIndex in node.IncidentEdges)
                {
                    var edge = graph.Edges[edgeIndex];
                    var neighbourIndex = edge.Start == node.Index ? edge.End : edge.Start;
                    var neighbour = graph.Nodes[neighbourIndex];
                    if (neighbour.RegionIndex >= 0)
                    {
                        continue;
                    }

                    neighbour.RegionIndex = region;
                    queue.Enqueue(neighbourIndex);
                }
            }

            if (!allValid)
            {
                graph.ExcludedRegions.Add(region);
            }

            region++;
        }
    }

    /// <summary>
    /// Returns the sign of twice the shoelace area, summed in double so the coordinate products
    /// cannot overflow long. The triangle (0,0), (1,0), (0,1) sums to 1 and gives +1. Fewer than
    /// three points or a zero area gives 0.
    /// </summary>
    private static int GetOrientation(List<ScaledPoint> polygon)
    {
        if (polygon == null || polygon.Count < 3)
        {
            return 0;
        }

        var area = 0.0;
        for (var index = 0; index < polygon.Count; index++)
        {
            var current = polygon[index];
            var next = polygon[(index + 1) % polygon.Count];
            area += (double)current.X * next.Y - (double)next.X * current.Y;
        }

        return Math.Sign(area);
    }

    /// <summary>
    /// For each track count from the lower up to, but not including, the higher, the position is
    /// where the strategy's width for that count falls linearly between the edge's start and end
    /// widths. Only positions strictly between 0 and 1 are kept. Widths 1000 to 3000 with a width
    /// of 2000 give 0.5, and equal widths return early before dividing.
    /// </summary>
    private static void AddTrackCountTransitions(AdaptiveWallSkeletalGraph graph, AdaptiveWallSkeletalEdge edge, AdaptiveWallTrackLayoutStrategy strategy, ScaledPoint start, ScaledPoint end)
    {
        var startCount = strategy.TrackCountFor(edge.StartWidth);
        var endCount = strategy.TrackCountFor(edge.EndWidth);
        if (startCount == endCount)
        {
            return;
        }

        if (edge.StartWidth == edge.EndWidth)
        {
            return;
        }

        var lowest = Math.Min(startCount, endCount);
        var highest = Math.Max(startCount, endCount);
        for (var trackCount = lowest; trackCount < highest; trackCount++)
        {
            var position = (double)(strategy.WidthFor(trackCount) - edge.StartWidth) / (double)(edge.EndWidth - edge.StartWidth);
            if (!(position <= 0.0) && !(position >= 1.0))
            {
                graph.TrackCountTransitions.Add(new AdaptiveWallTrackCountTransition
                {
                    EdgeIndex = edge.Index,
                    TrackCount = trackCount,
                    Position = position,
                    Point = Lerp(start, end, position),
                });
            }
        }
    }

    /// <summary>
    /// t is not clamped, and X, Y and Z are each rounded away from zero.
    /// </summary>
    private static ScaledPoint Lerp(ScaledPoint from, ScaledPoint to, double t)
    {
        return new ScaledPoint(
            (long)Math.Round(from.X + (to.X - from.X) * t, MidpointRounding.AwayFromZero),
            (long)Math.Round(from.Y + (to.Y - from.Y) * t, MidpointRounding.AwayFromZero),
            0L)
        {
            Z = (long)Math.Round(from.Z + (to.Z - from.Z) * t, MidpointRounding.AwayFromZero),
        };
    }

    internal sealed class NodeLookup
    {
        /// <summary>
        /// Maps a boundary vertex key to the index of its node in graph.Nodes.
        /// </summary>
        internal readonly Dictionary<int, int> NodeIndexByKey = new Dictionary<int, int>();
    }

    internal sealed partial class BoundarySiteHolder
    {
        public AdaptiveWallBoundarySite Site;
    }

    internal sealed partial class BuildContext
    {
        public AdaptiveWallSkeletalGraph Graph;
        public TrackPlanContext Plan;
        public Dictionary<int, int> NodeIndexMap;
    }

    internal sealed partial class NodeContext
    {
        public AdaptiveWallSkeletalNode Node;
        public BuildContext Context;
    }

    internal sealed partial class SectorContext
    {
        public AdaptiveWallSkeletalGraph Graph;
    }

    internal sealed partial class EdgeContext
    {
        public AdaptiveWallSkeletalHalfEdge HalfEdge;
    }

    internal sealed partial class EdgeRefContext
    {
        public AdaptiveWallSkeletalHalfEdge Twin;
    }

    internal sealed partial class BuildState
    {
        /// <summary>
        /// Entry i describes the i-th segment given to the Voronoi builder: its boundary, vertex,
        /// and the neighbouring vertex indices in segment direction.
        /// </summary>
        public List<(int Boundary, int Vertex, int Previous, int Next)> Sites;
        /// <summary>
        /// Discretization step already multiplied by Scale.
        /// </summary>
        public long Step;
        public AdaptiveWallTrackLayoutStrategy ResolvedStrategy;
        public AdaptiveWallSkeletalGraph Graph;
        public TrackPlanContext TrackPlan;
        /// <summary>
        /// Strategy as passed in. ResolvedStrategy supplies the scale and drives track counts and
        /// strategy application.
        /// </summary>
        public AdaptiveWallTrackLayoutStrategy Strategy;
        public long Scale;
    }
}

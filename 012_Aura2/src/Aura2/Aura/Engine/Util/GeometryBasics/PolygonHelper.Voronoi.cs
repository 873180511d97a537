/*
 * Classifies a Voronoi diagram of point and segment sites into inside, outside and boundary parts,
 * and turns its edges into toolpaths that carry a width. CompleteVoronoi fills a PolygonGrid in
 * ordered passes: it marks vertices that touch a site, then classifies infinite and
 * segment-bounded edges with a cross-product side test, then flood-fills the remaining unknown
 * edges and cells from cell to cell across twin edges. Each pass reads what earlier passes wrote,
 * so their order matters. GetVDPolygons walks the edges in twin pairs and shares one array of
 * per-pair flags with FollowChain. Small helpers give exact point equality, polygon orientation,
 * doubled site distance and segment angle.
 */
using Aura2.Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs;
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public static partial class PolygonHelper
    {
        /// <summary>
        /// Returns a grid sized by point count, edge count and segment count. Later passes read
        /// only labels that earlier passes stored in it.
        /// </summary>
        private static PolygonGrid CompleteVoronoi(IReadOnlyList<Edge?> edges, int numPoints, int numSegments)
        {
            double segmentDx = 0, segmentDy = 0;
            PolygonGrid grid = new PolygonGrid(numPoints, edges.Count, numSegments);

            // Vertices that coincide with the input site of their cell lie on the boundary
            foreach (Edge? edge in edges)
            {
                // Only the start vertex (Edge0) is tested here. An edge with no start vertex or no
                // cell is skipped.
                if (edge?.Edge0 == null)
                    continue;
                if (edge.Cell == null)
                    continue;
                if (SourceEquals(edge.Edge0, edge.Cell))
                    grid.SetVertex(edge.Edge0, GridCell.Boundary);
            }

            // Secondary edges end in the point site of their cell
            foreach (Edge? edge in edges)
            {
                if (edge == null)
                    continue;
                // Only secondary edges reach the endpoint test below. Primary edges, and edges
                // missing a vertex or either cell, are skipped.
                if (edge.IsPrimary())
                    continue;
                if (edge.Edge0 == null || edge.Cell == null)
                    continue;
                if (edge.Twin?.Cell == null)
                    continue;

                // The edge's own cell is preferred when both cells hold a point site.
                Cell? pointCell = edge.Cell.ContainsPoint ? edge.Cell :
                    edge.Twin.Cell.ContainsPoint ? edge.Twin.Cell : null;
                if (pointCell == null || !pointCell.Point.HasValue)
                    continue;

                ScaledPoint point = pointCell.Point.Value;
                // Coordinates must match exactly. The start vertex is checked first, so at most
                // one endpoint is marked.
                if (PointsEqual(edge.Edge0, point))
                    grid.SetVertex(edge.Edge0, GridCell.Boundary);
                else if (PointsEqual(edge.Edge1, point))
                    grid.SetVertex(edge.Edge1, GridCell.Boundary);
            }

            foreach (Edge? edge in edges)
            {
                if (edge == null)
                    continue;
                if (edge.Cell == null)
                    continue;
                if (edge.Twin?.Cell == null)
                    continue;

                // A missing end vertex means an infinite edge. If both vertices are missing, the
                // edge is left for the flood fill.
                if (edge.Edge1 == null)
                {
                    // Infinite edges are outside
                    if (edge.Edge0 != null)
                    {
                        // A secondary infinite edge lies on the boundary for its twin and start
                        // vertex. A primary one is outside throughout, and the edge itself is
                        // outside in both cases.
                        bool secondary = !edge.IsPrimary();
                        grid.SetEdge(edge, EdgeBucket.Outside);
                        grid.SetEdge(edge.Twin, secondary ? EdgeBucket.Boundary : EdgeBucket.Outside);
                        grid.SetVertex(edge.Edge0, secondary ? GridCell.Boundary : GridCell.Outside);

                        // If the edge's cell has no point, the twin's cell is used even when it
                        // also has none.
                        Cell pointCell = edge.Cell.ContainsPoint ? edge.Cell : edge.Twin.Cell;
                        Cell otherCell = pointCell == edge.Cell ? edge.Twin.Cell : edge.Cell;
                        grid.SetCell(pointCell, CellSide.Outside);
                        grid.SetCell(otherCell, otherCell.ContainsPoint ? CellSide.Outside : CellSide.Boundary);
                    }
                }
                else if (edge.Edge0 != null)
                {
                    // Finite edges get a label here only when one of their two cells holds a
                    // segment site.
                    Cell? segmentCell = edge.Cell.ContainsSegment ? edge.Cell :
                        edge.Twin.Cell.ContainsSegment ? edge.Twin.Cell : null;
                    if (segmentCell?.Segment == null)
                        continue;

                    GridCell startSide = grid.GetVertex(edge.Edge0);
                    GridCell endSide = grid.GetVertex(edge.Edge1);
                    bool touchesBoundary = startSide == GridCell.Boundary || endSide == GridCell.Boundary;

                    // When the end vertex is already on the boundary, only this half-edge is
                    // labelled. Its twin, its vertices and its cells are left as they are. Past
                    // this check, touchesBoundary means the start vertex is on the boundary.
                    if (touchesBoundary && endSide == GridCell.Boundary)
                    {
                        grid.SetEdge(edge, EdgeBucket.Boundary);
                        continue;
                    }

                    // The side of the segment the end vertex lies on decides inside or outside
                    Segment segment = segmentCell.Segment;
                    segmentDx = (double)segment.To.X - (double)segment.From.X;
                    segmentDy = (double)segment.To.Y - (double)segment.From.Y;
                    double px = edge.Edge1.X() - segment.From.X;
                    double py = edge.Edge1.Y() - segment.From.Y;
                    // For example, with segment (0,0)->(10,0) and end vertex (5,3), the cross term
                    // is 5*0 - 3*10 = -30, which gives Inside; (5,-3) gives +30, which gives
                    // Outside. A point on the segment's line counts as Inside.
                    GridCell side = px * segmentDy - py * segmentDx > 0 ? GridCell.Outside : GridCell.Inside;

                    EdgeBucket edgeSide = side == GridCell.Outside ? EdgeBucket.Outside : EdgeBucket.Inside;
                    grid.SetVertex(edge.Edge1, side);
                    grid.SetEdge(edge, edgeSide);
                    // A boundary start vertex keeps its label and makes the twin edge Boundary
                    // instead of taking the end vertex's side.
                    grid.SetVertex(edge.Edge0, touchesBoundary ? GridCell.Boundary : side);
                    grid.SetEdge(edge.Twin, touchesBoundary ? EdgeBucket.Boundary : edgeSide);

                    Cell otherCell = segmentCell == edge.Cell ? edge.Twin.Cell : edge.Cell;
                    CellSide cellSide = side == GridCell.Outside ? CellSide.Outside : CellSide.Inside;
                    grid.SetCell(segmentCell, touchesBoundary ? CellSide.Boundary : cellSide);
                    // The neighbouring cell becomes Boundary only if it also holds a segment;
                    // otherwise it takes the side.
                    grid.SetCell(otherCell, touchesBoundary && otherCell.ContainsSegment ? CellSide.Boundary : cellSide);
                }
            }

            // Seed the flood fill with the edges that are still unknown
            Stack<Cell> stack = new Stack<Cell>();
            foreach (Edge? edge in edges)
            {
                if (edge == null)
                    continue;
                if (grid.GetEdge(edge) != EdgeBucket.Unknown)
                    continue;
                if (edge.Cell == null)
                    continue;
                if (edge.Twin?.Cell == null)
                    continue;

                // The side comes from the edge's cell, then from the twin's cell, then from the
                // start vertex's label. A Boundary start vertex gives no side.
                CellSide side = grid.GetCell(edge.Cell);
                CellSide twinSide = grid.GetCell(edge.Twin.Cell);
                if (side == CellSide.Unknown)
                    side = twinSide;
                if (side == CellSide.Unknown)
                {
                    GridCell vertexSide = grid.GetVertex(edge.Edge0);
                    if (vertexSide != GridCell.Unknown && vertexSide != GridCell.Boundary)
                        side = vertexSide == GridCell.Outside ? CellSide.Outside : CellSide.Inside;
                }
                if (side == CellSide.Unknown)
                    continue;

                // A Boundary cell side falls through to Inside, so boundary cells spread inside
                // labels.
                GridCell pointSide = side == CellSide.Outside ? GridCell.Outside : GridCell.Inside;
                EdgeBucket edgeSide = side == CellSide.Outside ? EdgeBucket.Outside : EdgeBucket.Inside;
                grid.SetVertex(edge.Edge0, pointSide);
                grid.SetVertex(edge.Edge1, pointSide);
                grid.SetEdge(edge, edgeSide);
                grid.SetEdge(edge.Twin, edgeSide);
                // A cell is pushed only when SetCell returns true, and that return value decides
                // when the fill stops revisiting cells.
                if (grid.SetCell(edge.Cell, side))
                    stack.Push(edge.Cell);
                if (grid.SetCell(edge.Twin.Cell, side))
                    stack.Push(edge.Twin.Cell);
            }

            // Labelled edges are skipped, so the fill moves only across edges that are still
            // unknown and carries the popped cell's side to each neighbour.
            while (stack.Count > 0)
            {
                Cell cell = stack.Pop();
                CellSide side = grid.GetCell(cell);
                EdgeBucket edgeSide = side == CellSide.Outside ? EdgeBucket.Outside : EdgeBucket.Inside;
                foreach (Edge edge in cell.SurroundingEdges())
                {
                    if (grid.GetEdge(edge) != EdgeBucket.Unknown)
                        continue;
                    grid.SetEdge(edge, edgeSide);
                    grid.SetEdge(edge.Twin, edgeSide);
                    Cell neighbour = edge.Twin.Cell;
                    if (grid.SetCell(neighbour, side))
                        stack.Push(neighbour);
                }
            }
            return grid;
        }

        private static bool SourceEquals(Vertex? vertex, Cell? cell)
        {
            if (vertex == null || cell == null)
                return false;
            if (cell.ContainsPoint && cell.Point.HasValue)
                return PointsEqual(vertex, cell.Point.Value);
            if (cell.ContainsSegment && cell.Segment != null)
                return PointsEqual(vertex, cell.Segment.From) || PointsEqual(vertex, cell.Segment.To);
            return false;
        }

        private static bool PointsEqual(Vertex? vertex, ScaledPoint P)
        {
            // A null vertex never matches.
            return vertex != null && vertex.X() == P.X && vertex.Y() == P.Y;
        }

        /// <summary>
        /// Returns only the sign of the shoelace sum: 1, -1 or 0. Null input or fewer than three
        /// points gives 0. For example, the square (0,0),(1,0),(1,1),(0,1) sums to 2, which gives
        /// 1.
        /// </summary>
        static int GetPolygonArea(List<ScaledPoint> polygon)
        {
            double area = 0;
            if (polygon == null || polygon.Count < 3)
            {
                return 0;
            }

            for (int i = 0; i < polygon.Count; i++)
            {
                ScaledPoint p0 = polygon[i];
                ScaledPoint p1 = polygon[(i + 1) % polygon.Count];
                // Casting to double makes the cross products floating-point rather than products
                // in the coordinates' own type.
                area += ((double)p0.X * p1.Y - (double)p1.X * p0.Y);
            }

            return Math.Sign(area);
        }

        /// <summary>
        /// Twice the distance from the point to the cell's segment (via the helper's second result)
        /// or to its point site, which is a diameter rather than a radius. A null cell, or a cell
        /// with neither site, gives 0.
        /// </summary>
        private static double GetPointDistanceToSegment(Cell? cell, ScaledPoint point)
        {
            if (cell == null)
                return 0;
            if (cell.ContainsSegment && cell.Segment != null)
            {
                Segment segment = cell.Segment;
                var (_, distToLine) = PixelHelpersDistanceToEdge.VectorComparisonDistanceToEdgeHelper(point, segment.From, segment.To);
                return 2 * distToLine;
            }
            ScaledPoint? site = cell.Point;
            if (site.HasValue)
            {
                return 2 * PixelHelpersDistanceToEdge.VectorDistance(site.Value, point);
            }
            return 0;
        }

        public static double SegmentOrientation(Segment segment)
        {
            double angle = Math.Atan2(segment.To.Y - segment.From.Y, segment.To.X - segment.From.X);
            // Atan2 returns values in (-π, π]. Shifting negative angles by 2π maps them to [0,
            // 2π), so (0,0)->(0,-1) gives 3π/2 rather than -π/2.
            if (angle < 0.0)
            {
                angle = 2.0 * Math.PI + angle;
            }
            return angle;
        }

        /// <summary>
        /// Null or empty input gives an empty list. Every entry is dereferenced, so entries must be
        /// non-null, with each twin pair stored next to each other.
        /// </summary>
        private static List<PolylineWithWidth> GetVDPolygons(List<Edge?> edges, long foldLength, double zScale = 1)
        {
            var toolpaths = new List<PolylineWithWidth>();
            if (edges == null || edges.Count == 0)
                return toolpaths;

            if ((edges.Count & 1) != 0) { throw new InvalidOperationException("edges #may not be uneven"); } //Edges comes in pairs.

            // UniqueIndex/2 identifies a twin pair, and the last edge's index sets the array size.
            // For example, edges 6 and 7 share slot 3.
            bool[] edgeIsUnprocessed = new bool[edges[edges.Count - 1]!.UniqueIndex() / 2 + 1];
            for (int i = 0; i < edges.Count; i += 2)
            {
                edgeIsUnprocessed[edges[i]!.UniqueIndex() / 2] = true;
            }

            for (int i = 0; i < edges.Count; i += 2)
            {
                Edge edge0 = edges[i]!;
                // Pairs already taken by an earlier chain are skipped, so each polyline starts
                // from a pair no chain has reached yet.
                int pairedIdx = edge0.UniqueIndex() / 2;
                if (!edgeIsUnprocessed[pairedIdx])
                    continue;
                edgeIsUnprocessed[pairedIdx] = false;

                var points = new PolylineWithWidth(foldLength);

                // Add segment to toolpath
                points.AddSegment(edge0.Edge0.ToScaledPoint(),
                    edge0.Edge1.ToScaledPoint(),
                    edge0.Width(), edge0.Height());

                // The polyline is extended from the edge itself (true) and then from its twin
                // (false). Both calls use the shared flags, so pairs they consume are not started
                // again.
                FollowChain(edge0, points, edgeIsUnprocessed, true);
                FollowChain(edge0.Twin, points, edgeIsUnprocessed, false);

                toolpaths.Add(points);
            }
            return toolpaths;
        }
    }
}

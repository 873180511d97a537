/*
 * Builds a Voronoi diagram of integer line segments through a native wrapper and mirrors the
 * result as managed Vertex, Edge and Cell objects that are linked to one another and to the input
 * segments. Added segments are rounded to integers and sent both to the native side and to a
 * managed list, and a segment's position in that list is its index. Building reloads the native
 * input from a given list, constructs the diagram, then copies and links its output. Helpers check
 * a built diagram for non-finite or missing vertices and for edges that cross an input segment,
 * and rotate segments and output vertices about the origin.
 */
using System;
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs;
using Aura2.Geometry;
using SharpBoostVoronoi;

namespace Aura2.Aura.Engine.Util.GeometryBasics.BoostVoronoiLib;

public class BoostVoronoi : IDisposable
{
    /// <summary>
    /// Unknown is the first member, so it is the value an uninitialised field holds and the value
    /// Clear resets to.
    /// </summary>
    public enum DiagramIssue
    {
        Unknown,
        None,
        NonFiniteVertex,
        MissingVertex,
        EdgeIntersectsInput
    }

    public enum DiagramState
    {
        Unknown,
        RepairNotNeeded,
        RepairSuccessful,
        RepairUnsuccessful
    }

    public bool Disposed { get; set; }

    private readonly List<Edge> _output_edges;

    private readonly List<Cell> _output_cells;

    private readonly List<Vertex> _output_vertices;

    private readonly VoronoiWrapper _native_voronoi;

    private readonly List<ScaledPoint> _input_points;

    private readonly List<Segment> _input_segments;

    /// <summary>
    /// These stay at -1 until a diagram is built. Until then the count properties return -1, and
    /// every GetVertex, GetEdge or GetCell call throws, because no id lies between 0 and -2.
    /// </summary>
    private long _vertex_count;

    private long _edge_count;

    private long _cell_count;

    private DiagramState _state;

    private DiagramIssue _issue;

    public BoostVoronoi()
    {
        _input_points = new List<ScaledPoint>();
        _input_segments = new List<Segment>();
        _output_vertices = new List<Vertex>();
        _output_edges = new List<Edge>();
        _output_cells = new List<Cell>();

        _native_voronoi = new VoronoiWrapper();
        _vertex_count = _edge_count = _cell_count = -1;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only the native wrapper is released, whatever the value of disposing. The Disposed flag
    /// makes any later call return early.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (Disposed)
        {
            return;
        }
        _native_voronoi.Dispose();
        Disposed = true;
    }

    /// <summary>
    /// Every managed object is created before any link is set, because links are resolved by index
    /// into the three output lists.
    /// </summary>
    private void BuildOutputDiagram(IReadOnlyList<Segment> input_segments)
    {
        // The native input is replaced by the given list. Cell-to-segment lookups still read
        // _input_segments, so the two lists must agree in order and count.
        _native_voronoi.Clear();

        foreach (Segment seg in input_segments)
        {
            _native_voronoi.AddSegment((int)seg.SourcePoint().X, (int)seg.SourcePoint().Y, (int)seg.TargetPoint().X, (int)seg.TargetPoint().Y);
        }

        _output_edges.Clear();
        _output_cells.Clear();
        _output_vertices.Clear();
        // Construct must run before the counts are read and before the index maps are created.
        _native_voronoi.Construct();
        _vertex_count = _native_voronoi.VertexCount;
        _edge_count = _native_voronoi.EdgeCount;
        _cell_count = _native_voronoi.CellCount;
        _native_voronoi.CreateVertexMap();
        _native_voronoi.CreateEdgeMap();
        _native_voronoi.CreateCellMap();

        _output_cells.Capacity = (int)_cell_count;
        _output_edges.Capacity = (int)_edge_count;
        _output_vertices.Capacity = (int)_vertex_count;
        for (long i = 0; i < _edge_count; i++)
        {
            var edge = GetEdge(i);
            _output_edges.Add(edge);
        }
        for (long i = 0; i < _cell_count; i++)
        {
            var cell = GetCell(i);
            _output_cells.Add(cell);
        }
        for (long i = 0; i < _vertex_count; i++)
        {
            var v = GetVertex(i);
            _output_vertices.Add(v);
        }
        // A vertex index of -1 marks an edge end with no vertex, and that end is stored as null.
        foreach (Edge edge in _output_edges)
        {
            edge.SetTwin(_output_edges[edge.GetTwinIndex()]);
            edge.SetVertex0(edge.GetVertex0Idx() > -1 ? _output_vertices[edge.GetVertex0Idx()] : null);
            edge.SetVertex1(edge.GetVertex1Idx() > -1 ? _output_vertices[edge.GetVertex1Idx()] : null);
        }
        foreach (Cell cell in _output_cells)
        {
            var edges = new List<Edge>(cell.GetEdgeIndexes().Count);
            Edge cell_edge;
            foreach (var edge_index in cell.GetEdgeIndexes())
            {
                cell_edge = _output_edges[(int)edge_index];
                edges.Add(cell_edge);
                // Each edge records the cell it belongs to, so these links exist only after this
                // loop.
                cell_edge.SetCell(cell);
            }
            cell.SetEdges(edges);

            var vertices = new List<Vertex>(cell.GetVertexIndexes().Count);
            foreach (var vertex_index in cell.GetVertexIndexes())
            {
                // Vertex index -1 is skipped, so a cell's vertex list can be shorter than its
                // index list.
                if (vertex_index != -1)
                {
                    vertices.Add(_output_vertices[(int)vertex_index]);
                }
            }
            cell.SetVertices(vertices);

            if (cell.IsSegment())
            {
                cell.SetType(RetrieveInputSegment(cell));
            }
            else if (cell.IsPoint())
            {
                cell.SetPointType(RetrieveInputPoint(cell));
            }
        }
    }

    public void Clear()
    {
        _native_voronoi.Clear();
        _output_cells.Clear();
        _output_edges.Clear();
        _output_vertices.Clear();
        _input_segments.Clear();
        _input_points.Clear();
        State = DiagramState.Unknown;
        Issue = DiagramIssue.Unknown;
        _vertex_count = _edge_count = _cell_count = -1;
    }

    /// <summary>
    /// Valid ids run from 0 to count - 1. For example, with 4 vertices, id 4 throws
    /// IndexOutOfRangeException.
    /// </summary>
    private Vertex GetVertex(long vertex_id)
    {
        if (vertex_id < 0 || vertex_id > _vertex_count - 1)
        {
            throw new IndexOutOfRangeException();
        }
        return new Vertex(_native_voronoi.GetVertex(vertex_id));
    }

    private Edge GetEdge(long edge_id)
    {
        if (edge_id < 0 || edge_id > _edge_count - 1)
        {
            throw new IndexOutOfRangeException();
        }
        return new Edge(_native_voronoi.GetEdge(edge_id));
    }

    public IReadOnlyList<Edge> GetEdges()
    {
        return _output_edges;
    }

    public int VertexCount
    {
        get
        {
            return (int)_vertex_count;
        }
    }

    public int EdgeCount
    {
        get
        {
            return (int)_edge_count;
        }
    }

    public int CellCount
    {
        get
        {
            return (int)_cell_count;
        }
    }

    private Cell GetCell(long cellId)
    {
        if (cellId < 0 || cellId > _cell_count - 1)
        {
            throw new IndexOutOfRangeException();
        }
        return new Cell(_native_voronoi.GetCell(cellId));
    }

    public IReadOnlyList<Cell> GetCells()
    {
        return _output_cells;
    }

    /// <summary>
    /// Convert.ToInt32 rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4. It throws
    /// OverflowException outside the Int32 range. The order of calls fixes each segment's index.
    /// </summary>
    public void AddSegment(double x1, double y1, double x2, double y2)
    {
        Segment input_segment = new Segment(new ScaledPoint(Convert.ToInt32(x1), Convert.ToInt32(y1), 0), new ScaledPoint(Convert.ToInt32(x2), Convert.ToInt32(y2), 0));
        _native_voronoi.AddSegment((int)input_segment.SourcePoint().X, (int)input_segment.SourcePoint().Y, (int)input_segment.TargetPoint().X, (int)input_segment.TargetPoint().Y);
        _input_segments.Add(input_segment);
    }

    /// <summary>
    /// Category 0 means the cell comes from an input point. Category 1 means the start of a
    /// segment, and category 2 means its end. For example, with no input points, incident id 3 and
    /// category 2 give _input_segments[3].TargetPoint().
    /// </summary>
    public ScaledPoint RetrieveInputPoint(Cell cell)
    {
        ScaledPoint? p = null;
        if ((short)cell.GetSourceCategory() == 0)
        {
            p = _input_points[(int)cell.GetIncidentId()];
        }
        else if ((short)cell.GetSourceCategory() == 1)
        {
            p = _input_segments[(int)GetSegmentIndex(cell)].SourcePoint();
        }
        else if ((short)cell.GetSourceCategory() == 2)
        {
            p = _input_segments[(int)GetSegmentIndex(cell)].TargetPoint();
        }
        else
        {
            throw new Exception("getSourceCategory() is not correct value.");
        }
        return new ScaledPoint(p.Value.X, p.Value.Y, 0);
    }

    public Segment RetrieveInputSegment(Cell cell)
    {
        return _input_segments[(int)GetSegmentIndex(cell)];
    }

    /// <summary>
    /// Incident ids number the input points first and the segments after them. With 2 points,
    /// incident id 5 therefore maps to segment 3.
    /// </summary>
    private long GetSegmentIndex(Cell cell)
    {
        if ((short)cell.GetSourceCategory() == 0)
        {
            throw new Exception("Cell does not represents a segment");
        }
        return cell.GetIncidentId() - _input_points.Count;
    }

    public DiagramState State
    {
        get
        {
            return _state;
        }
        private set
        {
            _state = value;
        }
    }

    public DiagramIssue Issue
    {
        get
        {
            return _issue;
        }
        private set
        {
            _issue = value;
        }
    }

    /// <summary>
    /// Unknown, RepairNotNeeded and RepairSuccessful all count as valid. Only RepairUnsuccessful
    /// does not.
    /// </summary>
    public bool IsValid
    {
        get
        {
            return State != DiagramState.RepairUnsuccessful;
        }
    }

    /// <summary>
    /// Returns the first issue found, checking linear edges before segment cells. It returns None
    /// only if both passes finish.
    /// </summary>
    private DiagramIssue IsInvalid(IReadOnlyList<Segment> input_segments)
    {
        foreach (var edge in _output_edges)
        {
            if (edge.IsLinear)
            {
                // A null vertex counts as non-finite, so a linear edge with a missing end is
                // reported here.
                if (!IsFinite(edge.Vertex0) || !IsFinite(edge.Vertex1))
                {
                    return DiagramIssue.NonFiniteVertex;
                }
            }
        }
        foreach (Cell cell in _output_cells)
        {
            if (cell.IsSegment())
            {
                // Only segment cells with a nonzero colour are checked. Their edges must run from
                // the segment's target back to its source.
                if (cell.GetColor() != 0)
                {
                    Segment segment = input_segments[(int)GetSegmentIndex(cell)];
                    (Edge startEdge, Edge endEdge) = FindSegmentEdges(cell, segment);
                    if (startEdge == null || endEdge == null)
                    {
                        return DiagramIssue.MissingVertex;
                    }
                    double ax = (double)segment.TargetPoint().X - segment.SourcePoint().X;
                    double ay = (double)segment.TargetPoint().Y - segment.SourcePoint().Y;
                    // The walk follows GetNext from the start edge and stops on reaching the end
                    // edge by reference. Any curved edge on the way is reported as MissingVertex.
                    for (Edge edge = startEdge; !ReferenceEquals(edge, endEdge); edge = edge.GetNext())
                    {
                        if (!edge.IsLinear)
                        {
                            return DiagramIssue.MissingVertex;
                        }
                        double bx = edge.Vertex1.X - segment.SourcePoint().X;
                        double by = edge.Vertex1.Y - segment.SourcePoint().Y;
                        // This is the cross product of the segment direction with the vector from
                        // the segment source to the edge's end vertex, with a tolerance of 1. For
                        // segment (0,0)-(10,0), a vertex at (5,-1) gives 10*(-1) - 0*5 = -10 and
                        // is reported. A vertex at (5,2) gives 20 and passes.
                        if ((ax * by - ay * bx) < -1.0f)
                        {
                            return DiagramIssue.EdgeIntersectsInput;
                        }
                    }
                }
            }
        }
        return DiagramIssue.None;
    }

    private static bool IsFinite(Vertex vertex)
    {
        return vertex != null && double.IsFinite(vertex.X) && double.IsFinite(vertex.Y);
    }

    /// <summary>
    /// Only linear edges are considered. The first edge is the last one in the first run of
    /// consecutive linear edges whose vertex0 matches the segment target. The second edge is a
    /// linear edge whose vertex1 matches the source. A later match replaces it only while the first
    /// run had not ended when it was taken. Either result is null if nothing matches.
    /// </summary>
    private static (Edge firstEdge, Edge secondEdge) FindSegmentEdges(Cell cell, Segment segment)
    {
        Edge? first_edge = null;
        Edge? second_edge = null;
        bool found_first_edge = false;
        bool first_edge_done = false;
        bool second_edge_open = false;

        foreach (Edge edge in cell.Edges())
        {
            if (edge.IsLinear)
            {
                if (Eq(edge.Vertex0, segment.TargetPoint()) && !first_edge_done)
                {
                    first_edge = edge;
                    found_first_edge = true;
                }
                else if (found_first_edge)
                {
                    first_edge_done = true;
                }

                if (Eq(edge.Vertex1, segment.SourcePoint()) && (second_edge == null || second_edge_open))
                {
                    second_edge_open = !first_edge_done;
                    second_edge = edge;
                }
            }
        }
        return (first_edge, second_edge);
    }

    /// <summary>
    /// Vertex coordinates are rounded half away from zero before comparing, so (2.5, -3.5) matches
    /// the point (3, -4). A null vertex never matches.
    /// </summary>
    private static bool Eq(Vertex vertex, ScaledPoint point)
    {
        return vertex != null && Math.Round(vertex.X, MidpointRounding.AwayFromZero) == point.X && Math.Round(vertex.Y, MidpointRounding.AwayFromZero) == point.Y;
    }


    /// <summary>
    /// Each endpoint is rotated about the origin by angle radians and rounded half away from zero.
    /// With angle π/2, the point (10,0) becomes (0,10).
    /// </summary>
    private static List<Segment> RotateSegments(IReadOnlyList<Segment> segments, double angle)
    {
        List<Segment> rotated = new List<Segment>(segments.Count);
        double cos_angle = Math.Cos(angle);
        double sin_angle = Math.Sin(angle);
        foreach (Segment segment in segments)
        {
            rotated.Add(new Segment(RotatePoint(segment.SourcePoint()), RotatePoint(segment.TargetPoint())));
        }
        return rotated;

        ScaledPoint RotatePoint(ScaledPoint p)
        {
            return new ScaledPoint((long)Math.Round(cos_angle * p.X - sin_angle * p.Y, MidpointRounding.AwayFromZero), (long)Math.Round(cos_angle * p.Y + sin_angle * p.X, MidpointRounding.AwayFromZero), 0);
        }
    }

    /// <summary>
    /// Undoes a rotation of the built diagram. The segments passed in are matched against the
    /// current vertices. Matched endpoint vertices are then snapped to the stored input endpoints,
    /// and every other vertex is rotated back by -angle.
    /// </summary>
    private void RotateVertices(IReadOnlyList<Segment> segments, double angle)
    {
        Dictionary<int, ScaledPoint> rounded_vertices = new Dictionary<int, ScaledPoint>();
        foreach (Cell cell in _output_cells)
        {
            if (cell.IsSegment() && cell.GetColor() != 0)
            {
                int segment_index = (int)GetSegmentIndex(cell);
                (Edge firstEdge, Edge secondEdge) = FindSegmentEdges(cell, segments[segment_index]);
                if (firstEdge != null && secondEdge != null)
                {
                    // TryAdd keeps the first point recorded for a vertex id, so a vertex shared by
                    // two segments takes the value of the first cell visited.
                    rounded_vertices.TryAdd(secondEdge.Vertex1.Id, _input_segments[segment_index].SourcePoint());
                    rounded_vertices.TryAdd(firstEdge.Vertex0.Id, _input_segments[segment_index].TargetPoint());
                }
            }
        }
        // Unmatched vertices keep their fractional coordinates after rotating back. Only snapped
        // vertices get integer positions.
        double cos_angle = Math.Cos(-angle);
        double sin_angle = Math.Sin(-angle);
        foreach (Vertex vertex in _output_vertices)
        {
            if (rounded_vertices.TryGetValue(vertex.Id, out ScaledPoint rounded) == false)
            {
                vertex.SetXy(cos_angle * vertex.X - sin_angle * vertex.Y, cos_angle * vertex.Y + sin_angle * vertex.X);
            }
            else
            {
                vertex.SetXy(rounded.X, rounded.Y);
            }
        }
    }
}

/*
 * Cells, edges and vertices of a Voronoi diagram are first built from tuples that carry only
 * indices, flags and coordinates. The object links (an edge's cell, vertices and twin, and a
 * cell's edge and vertex lists) are filled in afterwards through the setters. SetEdges also chains
 * a cell's edges into a ring through next and previous links. Edge and cell navigation uses those
 * links and falls back to a lookup in the cell's edge list.
 */
namespace Aura2.Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs;

public class Cell
{
    private int index;
    public int Index
    {
        get
        {
            return index;
        }
        private set
        {
            index = value;
        }
    }

    /// <summary>
    /// The raw site value from the tuple, also returned by GetIncidentId.
    /// </summary>
    private long site;
    public long Site
    {
        get
        {
            return site;
        }
        private set
        {
            site = value;
        }
    }

    private bool containsPoint;
    public bool ContainsPoint
    {
        get
        {
            return containsPoint;
        }
        private set
        {
            containsPoint = value;
        }
    }

    /// <summary>
    /// Stays null until a caller assigns it or calls SetPointType; the constructor never sets it.
    /// </summary>
    private Aura2.Geometry.ScaledPoint? inputPoint;
    public Aura2.Geometry.ScaledPoint? InputPoint
    {
        get
        {
            return inputPoint;
        }
        set
        {
            inputPoint = value;
        }
    }

    private bool containsSegment;
    public bool ContainsSegment
    {
        get
        {
            return containsSegment;
        }
        private set
        {
            containsSegment = value;
        }
    }

    private Segment inputSegment;
    public Segment InputSegment
    {
        get
        {
            return inputSegment;
        }
        set
        {
            inputSegment = value;
        }
    }

    /// <summary>
    /// Raw edge indices from the tuple, kept separate from the resolved Edge objects that SetEdges
    /// installs.
    /// </summary>
    private System.Collections.Generic.List<long> edgesIndex;
    public System.Collections.Generic.List<long> EdgesIndex
    {
        get
        {
            return edgesIndex;
        }
        private set
        {
            edgesIndex = value;
        }
    }

    /// <summary>
    /// Starts empty, so Edges() returns an empty list before SetEdges is called.
    /// </summary>
    private System.Collections.Generic.List<Edge> cellEdges = new System.Collections.Generic.List<Edge>();
    private System.Collections.Generic.List<Edge> CellEdges
    {
        get
        {
            return cellEdges;
        }
        set
        {
            cellEdges = value;
        }
    }

    public System.Collections.Generic.IReadOnlyList<Edge> Edges()
    {
        return CellEdges;
    }

    /// <summary>
    /// A null list becomes an empty one, and the count is cached before linking. Each edge gets
    /// next and previous links that wrap around the list. With three edges, edge 0's previous is
    /// edge 2 and edge 2's next is edge 0. With one edge, both links point to itself, and with none
    /// the loop does nothing. The edges' Cell property is not set here.
    /// </summary>
    public void SetEdges(System.Collections.Generic.List<Edge> edges)
    {
        CellEdges = edges ?? new System.Collections.Generic.List<Edge>();
        // Both navigation fallbacks wrap using this cached count rather than the list length, so
        // it has to be set together with the list.
        EdgesCount = CellEdges.Count;
        for (int index = 0; index < EdgesCount; index++)
        {
            CellEdges[index].NextCellEdge = CellEdges[(index + 1) % EdgesCount];
            CellEdges[index].PreviousCellEdge = index == 0 ? CellEdges[EdgesCount - 1] : CellEdges[index - 1];
        }
    }

    private int edgesCount;
    /// <summary>
    /// Publicly settable, and GetNextEdge and GetPreviousEdge wrap at this value.
    /// </summary>
    public int EdgesCount
    {
        get
        {
            return edgesCount;
        }
        set
        {
            edgesCount = value;
        }
    }

    private System.Collections.Generic.List<long> verticesIndex;
    public System.Collections.Generic.List<long> VerticesIndex
    {
        get
        {
            return verticesIndex;
        }
        private set
        {
            verticesIndex = value;
        }
    }

    private System.Collections.Generic.List<Vertex> cellVertices = new System.Collections.Generic.List<Vertex>();
    private System.Collections.Generic.List<Vertex> CellVertices
    {
        get
        {
            return cellVertices;
        }
        set
        {
            cellVertices = value;
        }
    }

    public System.Collections.Generic.IReadOnlyList<Vertex> Vertices()
    {
        return CellVertices;
    }

    /// <summary>
    /// Stores the list as given; unlike SetEdges there is no null replacement, so Vertices()
    /// returns null after a null argument.
    /// </summary>
    public void SetVertices(System.Collections.Generic.List<Vertex> vertices)
    {
        CellVertices = vertices;
    }

    private bool isOpen;
    public bool IsOpen
    {
        get
        {
            return isOpen;
        }
        private set
        {
            isOpen = value;
        }
    }

    private CellSourceCategory sourceCategory;
    public CellSourceCategory SourceCategory
    {
        get
        {
            return sourceCategory;
        }
        private set
        {
            sourceCategory = value;
        }
    }

    /// <summary>
    /// The cell index uses a checked cast and throws OverflowException above the int range. The
    /// short category is cast directly to the enum. Of the four flags, only the first three are
    /// read: point, segment and open.
    /// </summary>
    public Cell(System.Tuple<long, long, short, System.Tuple<bool, bool, bool, bool>, System.Collections.Generic.List<long>, System.Collections.Generic.List<long>> t)
    {
        Index = checked((int) t.Item1);
        Site = t.Item2;
        SourceCategory = (CellSourceCategory) t.Item3;
        ContainsPoint = t.Item4.Item1;
        ContainsSegment = t.Item4.Item2;
        IsOpen = t.Item4.Item3;
        EdgesIndex = t.Item5;
        VerticesIndex = t.Item6;
    }
    
    /// <summary>
    /// The fast path uses the link from SetEdges only when the edge's Cell is this cell. Otherwise
    /// the position is looked up: at position 2 of 3, index 3 wraps to 0. An edge not in the list
    /// gives IndexOf −1, so index 0 and the first edge come back. On an empty list that access
    /// throws.
    /// </summary>
    public Edge GetNextEdge(Edge edge)
    {
        if (edge?.Cell == this && edge.NextCellEdge != null)
        {
            return edge.NextCellEdge;
        }

        int index = CellEdges.IndexOf(edge) + 1;
        if (index >= EdgesCount)
        {
            index = 0;
        }
        return CellEdges[index];
    }

    /// <summary>
    /// Mirrors GetNextEdge. Position 0 and an edge not found (−1 and −2 after the decrement) both
    /// fall below zero and return the last edge, at EdgesCount − 1.
    /// </summary>
    public Edge GetPreviousEdge(Edge edge)
    {
        if (edge?.Cell == this && edge.PreviousCellEdge != null)
        {
            return edge.PreviousCellEdge;
        }

        int index = CellEdges.IndexOf(edge) - 1;
        if (index < 0)
        {
            index = EdgesCount - 1;
        }
        return CellEdges[index];
    }


    private long color;

    public long GetColor()
    {
        return color;
    }

    public System.Collections.Generic.List<long> GetEdgeIndexes()
    {
        return EdgesIndex;
    }

    public System.Collections.Generic.List<long> GetVertexIndexes()
    {
        return VerticesIndex;
    }

    public bool IsSegment()
    {
        return ContainsSegment;
    }

    public bool IsPoint()
    {
        return ContainsPoint;
    }

    /// <summary>
    /// Only stores the segment; ContainsSegment keeps whatever the constructor read from the tuple.
    /// </summary>
    public void SetType(Segment segment)
    {
        InputSegment = segment;
    }

    public void SetPointType(Aura2.Geometry.ScaledPoint point)
    {
        InputPoint = point;
    }

    public CellSourceCategory GetSourceCategory()
    {
        return SourceCategory;
    }

    public long GetIncidentId()
    {
        return Site;
    }
}

public class Edge
{
    private int index;
    public int Index
    {
        get
        {
            return index;
        }
        private set
        {
            index = value;
        }
    }

    private int startVertexIndex;
    public int StartVertexIndex
    {
        get
        {
            return startVertexIndex;
        }
        private set
        {
            startVertexIndex = value;
        }
    }

    private Vertex startVertex;
    public Vertex StartVertex
    {
        get
        {
            return startVertex;
        }
        set
        {
            startVertex = value;
        }
    }

    private int endVertexIndex;
    public int EndVertexIndex
    {
        get
        {
            return endVertexIndex;
        }
        private set
        {
            endVertexIndex = value;
        }
    }

    private Vertex endVertex;
    public Vertex EndVertex
    {
        get
        {
            return endVertex;
        }
        set
        {
            endVertex = value;
        }
    }

    private bool isPrimary;
    public bool IsPrimary
    {
        get
        {
            return isPrimary;
        }
        private set
        {
            isPrimary = value;
        }
    }

    private bool isLinear;
    public bool IsLinear
    {
        get
        {
            return isLinear;
        }
        private set
        {
            isLinear = value;
        }
    }

    private bool isFinite;
    public bool IsFinite
    {
        get
        {
            return isFinite;
        }
        private set
        {
            isFinite = value;
        }
    }

    private int cellIndex;
    public int CellIndex
    {
        get
        {
            return cellIndex;
        }
        private set
        {
            cellIndex = value;
        }
    }

    private Cell cell;
    public Cell Cell
    {
        get
        {
            return cell;
        }
        set
        {
            cell = value;
        }
    }

    private int twinIndex;
    public int TwinIndex
    {
        get
        {
            return twinIndex;
        }
        private set
        {
            twinIndex = value;
        }
    }

    private Edge twinEdge;
    public Edge TwinEdge
    {
        get
        {
            return twinEdge;
        }
        set
        {
            twinEdge = value;
        }
    }

    private Edge nextCellEdge;
    public Edge NextCellEdge
    {
        get
        {
            return nextCellEdge;
        }
        internal set
        {
            nextCellEdge = value;
        }
    }

    private Edge previousCellEdge;
    public Edge PreviousCellEdge
    {
        get
        {
            return previousCellEdge;
        }
        internal set
        {
            previousCellEdge = value;
        }
    }

    private double startWidth;
    public double StartWidth
    {
        get
        {
            return startWidth;
        }
        set
        {
            startWidth = value;
        }
    }

    private double endWidth;
    public double EndWidth
    {
        get
        {
            return endWidth;
        }
        set
        {
            endWidth = value;
        }
    }

    /// <summary>
    /// Width-only constructor: indices and flags stay at their defaults and all references stay
    /// null until set.
    /// </summary>
    public Edge(double startWidth, double endWidth)
    {
        StartWidth = startWidth;
        EndWidth = endWidth;
    }

    /// <summary>
    /// Only the edge index uses a checked cast; the vertex, cell and twin casts follow the build's
    /// overflow setting. Item7 packs the cell index first and the twin index second.
    /// </summary>
    public Edge(System.Tuple<long, long, long, bool, bool, bool, System.Tuple<long, long>> t)
    {
        Index = checked((int) t.Item1);
        StartVertexIndex = (int) t.Item2;
        EndVertexIndex = (int) t.Item3;
        IsPrimary = t.Item4;
        IsLinear = t.Item5;
        IsFinite = t.Item6;
        CellIndex = (int) t.Item7.Item1;
        TwinIndex = (int) t.Item7.Item2;
    }

    public Vertex Vertex0
    {
        get
        {
            return StartVertex;
        }
    }

    public Vertex Vertex1
    {
        get
        {
            return EndVertex;
        }
    }

    public Edge Twin
    {
        get
        {
            return TwinEdge;
        }
    }

    public int GetTwinIndex()
    {
        return TwinIndex;
    }

    public void SetTwin(Edge twin)
    {
        TwinEdge = twin;
    }

    public int GetVertex0Idx()
    {
        return StartVertexIndex;
    }

    public int GetVertex1Idx()
    {
        return EndVertexIndex;
    }

    public void SetVertex0(Vertex vertex)
    {
        StartVertex = vertex;
    }

    public void SetVertex1(Vertex vertex)
    {
        EndVertex = vertex;
    }

    public void SetCell(Cell owner)
    {
        Cell = owner;
    }

    /// <summary>
    /// Delegates to the owning cell, so SetCell must have been called; with a null Cell this throws
    /// NullReferenceException.
    /// </summary>
    public Edge GetNext()
    {
        return Cell.GetNextEdge(this);
    }
}

public class Vertex
{
    /// <summary>
    /// Readonly, fixed by the tuple constructor.
    /// </summary>
    private readonly int index;
    public int Index
    {
        get
        {
            return index;
        }
    }

    private double x;
    public double X
    {
        get
        {
            return x;
        }
        private set
        {
            x = value;
        }
    }

    private double y;
    public double Y
    {
        get
        {
            return y;
        }
        private set
        {
            y = value;
        }
    }

    /// <summary>
    /// Each read builds a new ScaledPoint with the third coordinate fixed at 0. Setting copies only
    /// X and Y.
    /// </summary>
    public Aura2.Geometry.ScaledPoint Point
    {
        get
        {
            return new Aura2.Geometry.ScaledPoint(X, Y, 0);
        }
        set
        {
            X = value.X;
            Y = value.Y;
        }
    }

    internal void SetCoordinates(double x, double y)
    {
        X = x;
        Y = y;
    }

    /// <summary>
    /// The checked cast throws OverflowException for an index outside the int range.
    /// </summary>
    public Vertex(System.Tuple<long, double, double> t)
    {
        index = checked((int) t.Item1);
        X = t.Item2;
        Y = t.Item3;
    }

    public int Id
    {
        get
        {
            return Index;
        }
    }

    public void SetXy(double x, double y)
    {
        SetCoordinates(x, y);
    }
}

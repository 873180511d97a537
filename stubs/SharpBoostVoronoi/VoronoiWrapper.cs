// Stand-in for SharpBoostVoronoi's VoronoiWrapper, the .NET wrapper of the native Boost.Polygon Voronoi
// diagram of points and segments. Only the members the engine calls. The input segments are kept; building
// the diagram itself (Construct) is the native library's work and is not done here: it throws
// NotSupportedException, and the diagram's counts and elements are read only after a build.
using System;
using System.Collections.Generic;

namespace SharpBoostVoronoi;

public class VoronoiWrapper : IDisposable
{
    private readonly List<(int X1, int Y1, int X2, int Y2)> _segments = new List<(int X1, int Y1, int X2, int Y2)>();

    public long VertexCount { get; private set; }

    public long EdgeCount { get; private set; }

    public long CellCount { get; private set; }

    public void AddSegment(int x1, int y1, int x2, int y2)
    {
        _segments.Add((x1, y1, x2, y2));
    }

    public void Clear()
    {
        _segments.Clear();
        VertexCount = EdgeCount = CellCount = 0;
    }

    public void Construct()
    {
        throw new NotSupportedException("SharpBoostVoronoi stand-in: the native segment Voronoi diagram (Boost.Polygon) is not available, so a diagram of " + _segments.Count + " segments cannot be built.");
    }

    public void CreateVertexMap()
    {
        throw NotBuilt();
    }

    public void CreateEdgeMap()
    {
        throw NotBuilt();
    }

    public void CreateCellMap()
    {
        throw NotBuilt();
    }

    public Tuple<long, double, double> GetVertex(long index)
    {
        throw NotBuilt();
    }

    public Tuple<long, long, long, bool, bool, bool, Tuple<long, long>> GetEdge(long index)
    {
        throw NotBuilt();
    }

    public Tuple<long, long, short, Tuple<bool, bool, bool, bool>, List<long>, List<long>> GetCell(long index)
    {
        throw NotBuilt();
    }

    public void Dispose()
    {
        _segments.Clear();
    }

    private static NotSupportedException NotBuilt()
    {
        return new NotSupportedException("SharpBoostVoronoi stand-in: no Voronoi diagram is built (the native library is not available).");
    }
}

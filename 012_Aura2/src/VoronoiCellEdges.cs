using Aura2.Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs;
using System;
using System.Collections.Generic;
using ScaledPoint = Aura2.Geometry.ScaledPoint;

/// <summary>
/// Holds a Voronoi cell together with its edges and two end points.
/// </summary>
internal sealed class VoronoiCellEdges
{
    /// <summary>
    /// All four fields are readonly and fixed at construction; the list reference cannot be
    /// swapped, though its contents can still change.
    /// </summary>
    private readonly Cell cell;
    private readonly List<Edge> edges;
    private readonly ScaledPoint startPoint;
    private readonly ScaledPoint endPoint;

    /// <summary>
    /// Cell and edges must be non-null or construction throws; the end points need no check here.
    /// </summary>
    public VoronoiCellEdges(Cell cell, List<Edge> edges, ScaledPoint startPoint, ScaledPoint endPoint)
    {
        if (cell == null)
        {
            // The parameter name reported in the exception is "owner", not "cell", so callers
            // matching on ParamName must use that string.
            throw new ArgumentNullException("owner");
        }
        this.cell = cell;
        if (edges == null)
        {
            // Reported as "halfEdges" rather than "edges" for the same reason.
            throw new ArgumentNullException("halfEdges");
        }
        this.edges = edges;
        this.startPoint = startPoint;
        this.endPoint = endPoint;
    }

    /// <summary>
    /// Gets the Voronoi cell.
    /// </summary>
    public Cell Cell
    {
        get
        {
            return cell;
        }
    }

    /// <summary>
    /// Gets the Voronoi edges.
    /// </summary>
    public List<Edge> Edges
    {
        get
        {
            // Returns the stored list itself, so edits by the caller change this object.
            return edges;
        }
    }

    /// <summary>
    /// Gets the start point.
    /// </summary>
    public ScaledPoint StartPoint
    {
        get
        {
            return startPoint;
        }
    }

    /// <summary>
    /// Gets the end point.
    /// </summary>
    public ScaledPoint EndPoint
    {
        get
        {
            return endPoint;
        }
    }
}

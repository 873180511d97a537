using System.Diagnostics.CodeAnalysis;
using Aura2.Aura.Models.Entities;

namespace Aura2.Slicer;

public class Triangle
{
    [ExcludeFromCodeCoverage]
    public List<Point3D> Vertices { get; private set; }

    /// <summary>
    /// Indices of the source mesh vertices used for tracing shared edge keys during slicing.
    /// The order corresponds to the order of vertices in <see cref="Vertices"/>.
    /// </summary>
    public int[]? SourceVertexIds { get; private set; }

    [ExcludeFromCodeCoverage]
    public Point3D? Normal { get; set; }

    // TriangleEntity reads the same vertices and source ids under these names.
    public int[]? VertexIndex => SourceVertexIds;

    public List<Point3D> Ver => Vertices;

    public Triangle()
    {
        // The capacity is 3, but nothing enforces exactly three vertices.
        Vertices = new List<Point3D>(3);
    }

    [ExcludeFromCodeCoverage]
    private Triangle(Triangle triangle) : this()
    {
        // Vertices, normal and ids are copied, so a clone shares no mutable state with its source.
        Normal = triangle.Normal?.Copy();
        SourceVertexIds = (int[]?)triangle.SourceVertexIds?.Clone();
        foreach (var vector in triangle.Vertices)
        {
            Vertices.Add(vector.Copy());
        }
    }

    [ExcludeFromCodeCoverage]
    public bool Equals(Triangle? other)
    {
        if (other == null)
        {
            return false;
        }
        // This throws if this triangle's Normal is null.
        if (Normal!.Equals(other.Normal) == false)
        {
            return false;
        }
        // Only checks that each vertex here occurs in other, in any order, and does not check the
        // reverse direction.
        foreach (var vertex in Vertices)
        {
            if (other.Vertices.Contains(vertex) == false)
            {
                return false;
            }
        }
        return true;
    }

    public void SetVertices(List<Point3D> vertices) => SetVertices(vertices, sourceVertexIds: null);

    public void SetVertices(List<Point3D> vertices, int[]? sourceVertexIds)
    {
        // The list is refilled in place, but the point objects are shared with the caller, not
        // copied.
        Vertices.Clear();
        foreach (var vertex in vertices)
        {
            Vertices.Add(vertex);
        }
        // The ids are cloned, so later changes to the caller's array do not affect this triangle.
        SourceVertexIds = sourceVertexIds is null ? null : (int[])sourceVertexIds.Clone();
    }

    [ExcludeFromCodeCoverage]
    public object Clone()
    {
        return new Triangle(this);
    }

    /// <summary>
    /// Lexicographic comparison between two triangles by their vertices in order.
    /// </summary>
    public static int LexicographicCompare(Triangle a, Triangle b)
    {
        // This requires at least three vertices on both triangles, or indexing throws.
        var byFirst = a.Vertices[0].CompareTo(b.Vertices[0]);
        if (byFirst != 0)
        {
            return byFirst;
        }

        var bySecond = a.Vertices[1].CompareTo(b.Vertices[1]);
        if (bySecond != 0)
        {
            return bySecond;
        }

        return a.Vertices[2].CompareTo(b.Vertices[2]);
    }
}

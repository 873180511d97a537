using Aura.Model.Compat;
using Aura2.Slicer;

namespace Aura.Tests.Slicing;

/// <summary>
/// A decoded part becomes the engine's triangle model: shared vertices, and every facet wound
/// outwards whatever the file's winding.
/// </summary>
public class TriangleMeshTests
{
    [Fact]
    public void Cube_part_becomes_a_closed_outward_wound_triangle_model()
    {
        var part = new PartMapper(null!, MeshDecodeTests.Part(MeshDecodeTests.CubeModel(flipFirstFacet: true)));

        var model = new TriangleMesh(part, -1);

        Assert.Equal(0, model.TriangleType);
        Assert.Equal(8, model.Vertices.Count);
        Assert.Equal(12, model.Faces.Count);
        // Closed and consistently wound: every directed edge is used exactly once.
        var edges = model.Faces.SelectMany(f => Enumerable.Range(0, 3).Select(i => (f.vertexIndex[i], f.vertexIndex[(i + 1) % 3]))).ToList();
        Assert.Equal(edges.Count, edges.Distinct().Count());
        Assert.All(edges, e => Assert.Contains((e.Item2, e.Item1), edges));
        // Outwards: the signed volume is positive.
        double volume = model.Faces.Sum(f =>
        {
            var a = model.Vertices[f.vertexIndex[0]].Position;
            var b = model.Vertices[f.vertexIndex[1]].Position;
            var c = model.Vertices[f.vertexIndex[2]].Position;
            return (double)a.X * ((double)b.Y * c.Z - (double)b.Z * c.Y) - (double)a.Y * ((double)b.X * c.Z - (double)b.Z * c.X) + (double)a.Z * ((double)b.X * c.Y - (double)b.Y * c.X);
        });
        Assert.True(volume > 0);
    }
}

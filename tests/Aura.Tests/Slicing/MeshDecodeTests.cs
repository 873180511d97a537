using System.IO.Compression;
using System.Text;
using Aura.Model.Compat;
using Aura.Models.DTO.Project;

namespace Aura.Tests.Slicing;

/// <summary>
/// The part models of a slice request are base64 of gzipped STL: decoded into the slicer's mesh
/// (PartMapper), anything that is not gzip refused.
/// </summary>
public class MeshDecodeTests
{
    internal static string CubeModel(double size = 10, bool flipFirstFacet = false, bool binary = false)
    {
        // Twelve facets of an axis-aligned cube, ASCII STL.
        var corners = new (double x, double y, double z)[8];
        for (int i = 0; i < 8; i++) corners[i] = ((i & 1) * size, ((i >> 1) & 1) * size, ((i >> 2) & 1) * size);
        int[][] faces = [[0, 2, 1], [1, 2, 3], [4, 5, 6], [5, 7, 6], [0, 1, 4], [1, 5, 4], [2, 6, 3], [3, 6, 7], [0, 4, 2], [2, 4, 6], [1, 3, 5], [3, 7, 5]];
        var stl = new StringBuilder("solid cube\n");
        if (flipFirstFacet) faces[0] = [faces[0][0], faces[0][2], faces[0][1]];
        foreach (var f in faces)
        {
            stl.Append("facet normal 0 0 0\nouter loop\n");
            foreach (var v in f) stl.Append(FormattableString.Invariant($"vertex {corners[v].x} {corners[v].y} {corners[v].z}\n"));
            stl.Append("endloop\nendfacet\n");
        }
        stl.Append("endsolid cube\n");
        var bytes = Encoding.ASCII.GetBytes(stl.ToString());
        if (binary)
        {
            // 80-byte header, facet count, then per facet: normal, three vertices, attribute.
            using var raw = new MemoryStream();
            using var writer = new BinaryWriter(raw);
            writer.Write(new byte[80]);
            writer.Write((uint)faces.Length);
            foreach (var f in faces)
            {
                for (int i = 0; i < 3; i++) writer.Write(0f);
                foreach (var v in f) { writer.Write((float)corners[v].x); writer.Write((float)corners[v].y); writer.Write((float)corners[v].z); }
                writer.Write((ushort)0);
            }
            writer.Flush();
            bytes = raw.ToArray();
        }
        using var output = new MemoryStream();
        using (var gzip = new GZipStream(output, CompressionLevel.Fastest))
            gzip.Write(bytes);
        return Convert.ToBase64String(output.ToArray());
    }

    internal static PartDTO Part(string model) => new(Guid.NewGuid(), "cube", null, model, [], [], [], true, false, false);

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Gzipped_stl_cube_becomes_a_mesh_with_shared_vertices_and_bounds(bool binary)
    {
        var part = new PartMapper(null!, Part(CubeModel(binary: binary)));

        Assert.Equal("cube", part.PartName);
        Assert.Equal(12, part.Mesh.Triangles!.Count);
        Assert.Equal(8, part.Mesh.Triangles.SelectMany(t => t.VertexIndex!).Distinct().Count());
        Assert.Equal((0, 0, 0), (part.Mesh.BoxMin!.X, part.Mesh.BoxMin.Y, part.Mesh.BoxMin.Z));
        Assert.Equal((10, 10, 10), (part.Mesh.BoxMax!.X, part.Mesh.BoxMax.Y, part.Mesh.BoxMax.Z));
    }

    [Fact]
    public void A_model_that_is_not_gzip_is_refused()
    {
        var plain = Convert.ToBase64String(Encoding.ASCII.GetBytes("solid cube\nendsolid cube\n"));

        Assert.Throws<InvalidDataException>(() => new PartMapper(null!, Part(plain)));
    }
}

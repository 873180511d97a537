using System.IO.Compression;
using Aura.Engine.ThreeMF;
using Aura.Engine.ThreeMF.Models;
using Xunit;

namespace Aura.Tests.Projects;

public class ThreeMFTests
{
    // A 10 mm cube: 8 vertices, 12 triangles.
    private static ThreeMFModel Cube()
    {
        var model = new ThreeMFModel();
        var cube = new ThreeMFObject(1, "cube", "part-1");
        foreach (var (x, y, z) in new[] { (0, 0, 0), (10, 0, 0), (10, 10, 0), (0, 10, 0), (0, 0, 10), (10, 0, 10), (10, 10, 10), (0, 10, 10) })
            cube.Mesh.Vertices.Add(new ThreeMFVertex(x, y, z));
        int[][] faces = { [0, 2, 1], [0, 3, 2], [4, 5, 6], [4, 6, 7], [0, 1, 5], [0, 5, 4], [1, 2, 6], [1, 6, 5], [2, 3, 7], [2, 7, 6], [3, 0, 4], [3, 4, 7] };
        foreach (var f in faces)
            cube.Mesh.Triangles.Add(new ThreeMFTriangle(f[0], f[1], f[2]));
        model.Objects.Add(cube);
        model.BuildItems.Add(new ThreeMFBuildItem(1) { Transform = [1, 0, 0, 0, 1, 0, 0, 0, 1, 5, 5, 0] });
        return model;
    }

    [Fact]
    public void Cube_round_trips_with_mesh_transform_and_project_sidecars()
    {
        var config = new AuraProjectConfig
        {
            ProjectId = Guid.NewGuid(), ProjectName = "cube", HasProjectSettings = true, HasProjectData = true,
            ProjectSettings = new { layerHeight = 0.2 }, ProjectData = new { parts = new[] { "part-1" } }
        };
        var bytes = new ThreeMFExporter().ExportToBytes(Cube(), new ThreeMFExportOptions { AuraProjectConfig = config });

        using (var zip = new ZipArchive(new MemoryStream(bytes)))
            Assert.NotNull(zip.GetEntry("[Content_Types].xml"));

        var result = new ThreeMFImporter().Import(bytes);

        Assert.True(result.Success, result.ErrorMessage);
        var cube = Assert.Single(result.Model!.Objects);
        Assert.Equal("cube", cube.Name);
        Assert.Equal(8, cube.Mesh.Vertices.Count);
        Assert.Equal(12, result.TriangleCount);
        Assert.Equal(10, cube.Mesh.Vertices.Max(v => v.Z));
        Assert.Equal(5, Assert.Single(result.Model.BuildItems).Transform[9]);
        Assert.Equal(config.ProjectId, result.AuraProjectConfig!.ProjectId);
        Assert.Contains("0.2", result.ProjectSettingsJson);
        Assert.Contains("part-1", result.ProjectDataJson);
    }

    [Fact]
    public void Export_refuses_a_triangle_that_points_past_the_vertices()
    {
        var model = Cube();
        model.Objects[0].Mesh.Triangles.Add(new ThreeMFTriangle(0, 1, 8));
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".3mf");

        var result = new ThreeMFExporter().Export(model, path);

        Assert.False(result.Success);
        Assert.Contains("invalid triangle indices", result.ErrorMessage);
        Assert.False(File.Exists(path));
    }

    [Fact]
    public void Malformed_archives_are_reported_not_thrown()
    {
        var notZip = new ThreeMFImporter().Import(new byte[] { 1, 2, 3, 4, 5 });
        Assert.False(notZip.Success);
        Assert.StartsWith("Invalid 3MF archive", notZip.ErrorMessage);

        var empty = new MemoryStream();
        using (var zip = new ZipArchive(empty, ZipArchiveMode.Create, true))
            zip.CreateEntry("readme.txt");
        var noModel = new ThreeMFImporter().Import(empty.ToArray());
        Assert.False(noModel.Success);
        Assert.Contains("3D/3dmodel.model not found", noModel.ErrorMessage);
    }
}

using System.IO.Compression;
using Aura.Engine.ThreeMF;
using Aura.Engine.ThreeMF.Models;

namespace Aura.Tests.Projects;

/// <summary>The 3MF writer and reader of 004 on a small cube, and the malformed archives they refuse.</summary>
public class ThreeMFTests
{
    private static ThreeMFModel Cube()
    {
        var model = new ThreeMFModel();
        var cube = new ThreeMFObject(1, "cube", "part-1") { MaterialId = model.AddMaterial("PLA", ThreeMFColor.FromRgb(200, 30, 30)) };
        foreach (var (x, y, z) in new[] { (0, 0, 0), (10, 0, 0), (10, 10, 0), (0, 10, 0), (0, 0, 10), (10, 0, 10), (10, 10, 10), (0, 10, 10) })
            cube.Mesh.Vertices.Add(new ThreeMFVertex(x, y, z + 0.123456));
        foreach (var (a, b, c) in new[] { (0, 2, 1), (0, 3, 2), (4, 5, 6), (4, 6, 7), (0, 1, 5), (0, 5, 4), (1, 2, 6), (1, 6, 5), (2, 3, 7), (2, 7, 6), (3, 0, 4), (3, 4, 7) })
            cube.Mesh.Triangles.Add(new ThreeMFTriangle(a, b, c));
        model.Objects.Add(cube);
        var item = new ThreeMFBuildItem(1);
        item.SetTranslation(5, 6, 0);
        model.BuildItems.Add(item);
        model.Metadata["Title"] = "Cube";
        model.ThumbnailData = new ThumbnailGenerator(new ThumbnailOptions { Width = 64, Height = 64 }).GenerateThumbnail(model);
        return model;
    }

    [Fact]
    public void A_cube_is_written_and_read_back_with_its_part_placement_and_thumbnail()
    {
        var bytes = new ThreeMFExporter().ExportToBytes(Cube(), new ThreeMFExportOptions { VertexPrecision = 2 });

        using (var archive = new ZipArchive(new MemoryStream(bytes)))
            Assert.Equal(new[] { "3D/3dmodel.model", "Thumbnails/thumbnail.png", "[Content_Types].xml", "_rels/.rels" },
                archive.Entries.Select(e => e.FullName).Order(StringComparer.Ordinal));

        var result = new ThreeMFImporter().Import(bytes);
        Assert.True(result.Success, result.ErrorMessage);
        var cube = Assert.Single(result.Model!.Objects);
        Assert.Equal(("cube", "part-1", 8, 12), (cube.Name, cube.PartId, cube.Mesh.Vertices.Count, cube.Mesh.Triangles.Count));
        Assert.Equal(10.12, cube.Mesh.Vertices[7].Z);
        Assert.Equal(new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1, 5, 6, 0 }, Assert.Single(result.Model.BuildItems).Transform);
        Assert.Equal("Cube", result.Model.Metadata["Title"]);
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, result.Model.ThumbnailData![..4]);
    }

    [Fact]
    public void The_project_sidecars_travel_with_the_cube()
    {
        var config = new AuraProjectConfig
        {
            ProjectId = Guid.NewGuid(), HasProjectSettings = true, HasProjectData = true,
            ProjectSettings = new { layerHeight = 0.2 }, ProjectData = new { parts = new[] { "part-1" } }
        };
        var result = new ThreeMFImporter().Import(new ThreeMFExporter().ExportToBytes(Cube(), new ThreeMFExportOptions { AuraProjectConfig = config }));

        Assert.True(result.Success, result.ErrorMessage);
        Assert.Equal(config.ProjectId, result.AuraProjectConfig!.ProjectId);
        Assert.Contains("0.2", result.ProjectSettingsJson);
        Assert.Contains("part-1", result.ProjectDataJson);
    }

    [Fact]
    public void Malformed_archives_and_models_are_refused()
    {
        var importer = new ThreeMFImporter();
        Assert.False(importer.Import(new byte[] { 1, 2, 3, 4, 5 }).Success);

        var empty = new MemoryStream();
        using (var archive = new ZipArchive(empty, ZipArchiveMode.Create, true)) archive.CreateEntry("other.txt");
        Assert.Contains("3D/3dmodel.model not found", importer.Import(empty.ToArray()).ErrorMessage);

        var model = Cube();
        model.Objects[0].Mesh.Triangles.Add(new ThreeMFTriangle(0, 1, 99));
        var file = Path.GetTempFileName();
        var export = new ThreeMFExporter().Export(model, file);
        File.Delete(file);
        Assert.False(export.Success);
        Assert.Contains("invalid triangle indices", export.ErrorMessage);
    }
}

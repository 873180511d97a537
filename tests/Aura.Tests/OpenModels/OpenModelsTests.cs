using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.SignalR.Client;

namespace Aura.Tests.OpenModels;

[Collection("host")]
public class OpenModelsTests(HostFixture host)
{
    private async Task<JsonElement> OpenModels(params string[] filePaths) => await OpenModels(Guid.NewGuid(), filePaths);

    private async Task<JsonElement> OpenModels(Guid companyId, params string[] filePaths)
    {
        var response = await host.CreateClient().PostAsJsonAsync("api/eyeshot/open-models",
            new { projectId = Guid.NewGuid(), companyId, filePaths, currentAccuracy = 1 });
        Assert.True(response.IsSuccessStatusCode, $"{(int)response.StatusCode}");
        return await response.Content.ReadFromJsonAsync<JsonElement>();
    }

    private string WriteFile(string name, byte[] bytes)
    {
        var path = Path.Combine(host.DataFolder, name);
        File.WriteAllBytes(path, bytes);
        return path;
    }

    private static int TriangleCount(JsonElement geometry) => geometry.GetProperty("Indices").GetArrayLength() / 3;

    [Fact]
    public async Task Stl_ascii_and_binary_and_obj_come_back_as_geometry_with_their_triangles()
    {
        // A tetrahedron (4 facets) in ASCII, two facets in binary, three objects in OBJ: a quad, a triangle, a triangle.
        var ascii = new StringBuilder("solid tetra\n");
        foreach (var facet in new[] { "0 0 0|1 0 0|0 1 0", "0 0 0|0 0 1|1 0 0", "0 0 0|0 1 0|0 0 1", "1 0 0|0 0 1|0 1 0" })
        {
            ascii.Append(" facet normal 0 0 0\n  outer loop\n");
            foreach (var vertex in facet.Split('|')) ascii.Append($"   vertex {vertex}\n");
            ascii.Append("  endloop\n endfacet\n");
        }
        ascii.Append("endsolid tetra\n");

        var binary = new MemoryStream();
        using (var writer = new BinaryWriter(binary))
        {
            writer.Write(new byte[80]);
            writer.Write(2u);
            foreach (var z in new[] { 0f, 5f })
            {
                foreach (var value in new[] { 0f, 0, 1, 0, 0, z, 10, 0, z, 0, 10, z }) writer.Write(value);
                writer.Write((ushort)0);
            }
        }

        var result = await OpenModels(WriteFile("tetra.stl", Encoding.ASCII.GetBytes(ascii.ToString())),
            WriteFile("two.stl", binary.ToArray()),
            WriteFile("three.obj", Encoding.ASCII.GetBytes("v 0 0 0\nv 1 0 0\nv 1 1 0\nv 0 1 0\no quad\nf 1/1 2/1 3/1 4/1\no tri\ng side\nf -4 -2 -1\ng other\nf 1 2 4\n")));

        Assert.True(result.GetProperty("success").GetBoolean());
        var data = result.GetProperty("data");
        Assert.Equal([4, 2, 2, 1, 1], data.EnumerateArray().Select(TriangleCount));
    }

    [Fact]
    public async Task Missing_file_comes_back_as_a_failure_with_its_message()
    {
        var path = Path.Combine(host.DataFolder, "absent.stl");

        var result = await OpenModels(path);

        Assert.False(result.GetProperty("success").GetBoolean());
        Assert.Contains("absent.stl", result.GetProperty("error").GetString());
    }

    [Fact]
    public async Task Step_file_that_cannot_be_read_comes_back_without_geometry()
    {
        var result = await OpenModels(WriteFile("part.step", Encoding.ASCII.GetBytes("ISO-10303-21;\nEND-ISO-10303-21;\n")));

        Assert.True(result.GetProperty("success").GetBoolean());
        Assert.Equal(0, result.GetProperty("data").GetArrayLength());
    }

    [Fact]
    public async Task Loading_progress_reaches_the_company_group_on_the_gui_hub()
    {
        var companyId = Guid.NewGuid();
        var finished = new TaskCompletionSource();
        await using var hub = new HubConnectionBuilder()
            .WithUrl(new Uri(host.Server.BaseAddress, "hubs/gui"), options =>
            {
                options.HttpMessageHandlerFactory = _ => host.Server.CreateHandler();
                options.Transports = HttpTransportType.LongPolling;
            })
            .Build();
        hub.On<JsonElement>("LoadPartsProgress", progress =>
        {
            if (progress.GetProperty("percentProgress").GetDouble() == 100) finished.TrySetResult();
        });
        await hub.StartAsync();
        await hub.InvokeAsync("AddToLoadGeometryProgressGroupAsync", companyId);

        var binary = new byte[84 + 50];
        BitConverter.GetBytes(1u).CopyTo(binary, 80);
        await OpenModels(companyId, WriteFile("one.stl", binary));

        await finished.Task.WaitAsync(TimeSpan.FromSeconds(10));
    }
}

using System.Net.Http.Json;

namespace Aura.Tests.Slicing;

/// <summary>
/// Slicing through the host: a small cube sent to api/slice/generate-stream comes back as a
/// server-sent event stream that opens with "start" and ends in the code's own failure event.
/// </summary>
[Collection("host")]
public class SlicingStreamTests(HostFixture host)
{
    internal static object CubeRequest(string projectPath) => new
    {
        companyId = Guid.NewGuid(),
        userId = Guid.NewGuid(),
        projectId = Guid.NewGuid(),
        projectPath,
        printMode = "Speedy",
        parts = new[] { MeshDecodeTests.Part(MeshDecodeTests.CubeModel()) },
        slotExtruderMaterials = Array.Empty<object>(),
        settingsSet = new { },
        plastics = Array.Empty<object>(),
        composites = Array.Empty<object>(),
        extruderPs = Array.Empty<object>(),
        extruderCs = Array.Empty<object>(),
        slots = Array.Empty<object>(),
        printer = new { },
    };

    [Fact]
    public async Task Generate_stream_opens_with_start_and_ends_in_slice_failed()
    {
        using var client = host.CreateClient();

        using var response = await client.PostAsJsonAsync("api/slice/generate-stream", CubeRequest(host.DataFolder));
        var body = await response.Content.ReadAsStringAsync();

        Assert.Equal("text/event-stream", response.Content.Headers.ContentType?.MediaType);
        var events = body.Split('\n').Where(l => l.StartsWith("event: ")).Select(l => l["event: ".Length..]).ToList();
        Assert.Equal("start", events.First());
        Assert.Equal("error", events.Last());
        Assert.Contains("\"code\":\"SLICE_FAILED\"", body);
    }
}

using System.Net.Http.Json;
using System.Text;
using System.Text.Json.Nodes;

namespace Aura.Tests.Slicing;

/// <summary>
/// Out of the build until 018's GenerateHandler and SlicingService (and 017's AddAuraWebServices)
/// are in: they wait on the engine's SlicingEngine.cs. Slicing through the host: a slice request
/// goes through validation, settings mapping and mesh decoding into the engine, and ends in the
/// code's own answer when the engine fails (its settings read a hidden constant): SLICE_FAILED over
/// SSE, a failed SlicingResponse from generate.
/// </summary>
[Collection("host")]
public class SlicingHandlerTests(HostFixture host)
{
    internal static JsonObject CubeRequest(string projectPath, bool withProfile = true)
    {
        var request = new JsonObject
        {
            ["companyId"] = Guid.NewGuid(),
            ["userId"] = Guid.NewGuid(),
            ["projectId"] = Guid.NewGuid(),
            ["projectPath"] = projectPath,
            ["printMode"] = "Speedy",
            ["parts"] = JsonNode.Parse(System.Text.Json.JsonSerializer.Serialize(new[] { MeshDecodeTests.Part(MeshDecodeTests.CubeModel()) },
                new System.Text.Json.JsonSerializerOptions(System.Text.Json.JsonSerializerDefaults.Web))),
            ["slotExtruderMaterials"] = new JsonArray(),
            ["settingsSet"] = new JsonObject(),
            ["plastics"] = new JsonArray(),
            ["composites"] = new JsonArray(),
            ["extruderPs"] = new JsonArray(),
            ["extruderCs"] = new JsonArray(),
            ["slots"] = new JsonArray(),
            ["printer"] = new JsonObject(),
        };
        if (withProfile) request["speedyProfile"] = new JsonObject();
        return request;
    }

    private static async Task<(List<string> Events, string Body, DateTime Opened, DateTime Closed)> StreamAsync(HttpClient client, JsonObject request)
    {
        using var message = new HttpRequestMessage(HttpMethod.Post, "api/slice/generate-stream")
        {
            Content = new StringContent(request.ToJsonString(), Encoding.UTF8, "application/json")
        };
        using var response = await client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead);
        var opened = DateTime.UtcNow;
        var body = await response.Content.ReadAsStringAsync();
        var closed = DateTime.UtcNow;
        Assert.Equal("text/event-stream", response.Content.Headers.ContentType?.MediaType);
        return (body.Split('\n').Where(l => l.StartsWith("event: ")).Select(l => l["event: ".Length..]).ToList(), body, opened, closed);
    }

    [Fact]
    public async Task A_cube_reaches_the_engine_and_the_stream_ends_in_its_failure()
    {
        using var client = host.CreateClient();

        var (events, body, _, _) = await StreamAsync(client, CubeRequest(host.DataFolder));

        Assert.Equal("start", events.First());
        Assert.Equal("error", events.Last());
        Assert.All(events.Skip(1).SkipLast(1), e => Assert.Equal("progress", e));
        Assert.Contains("\"code\":\"SLICE_FAILED\"", body);
        Assert.Contains("hidden constant", body);
    }

    [Fact]
    public async Task A_request_without_a_profile_is_refused_before_the_engine()
    {
        using var client = host.CreateClient();

        var (events, body, _, _) = await StreamAsync(client, CubeRequest(host.DataFolder, withProfile: false));

        Assert.Equal("start", events.First());
        Assert.Equal("error", events.Last());
        Assert.Contains("A SpeedyProfile, ReinForcedProfile, or FortifiedProfile is required for slicing.", body);
    }

    [Fact]
    public async Task Generate_answers_a_failed_slicing_response()
    {
        using var client = host.CreateClient();

        using var response = await client.PostAsync("api/slice/generate",
            new StringContent(CubeRequest("projects/" + Guid.NewGuid().ToString("N")).ToJsonString(), Encoding.UTF8, "application/json"));
        var result = JsonNode.Parse(await response.Content.ReadAsStringAsync())!;

        Assert.False((bool)result["success"]!);
        Assert.Null(result["slicingResultPath"]);
        Assert.Contains("Aura2.LM.License", (string)result["errorMessage"]!);
    }

    [Fact]
    public async Task A_second_slice_waits_for_the_first()
    {
        using var client = host.CreateClient();

        var slices = await Task.WhenAll(StreamAsync(client, CubeRequest(host.DataFolder)), StreamAsync(client, CubeRequest(host.DataFolder)));

        // The second stream opens (its start event is its first write) only once the first has ended.
        var (first, second) = slices[0].Opened <= slices[1].Opened ? (slices[0], slices[1]) : (slices[1], slices[0]);
        Assert.True(second.Opened >= first.Closed);
        Assert.All(slices, s => Assert.Equal("error", s.Events.Last()));
    }
}

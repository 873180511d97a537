using System.Net;
using System.Net.Http.Json;
using System.Text.Json;

namespace Aura.Tests.Identity;

/// <summary>
/// The service URL settings, api/user-settings (cloud account) and api/project-settings (cloud
/// projects).
/// </summary>
[Collection("cloud")]
public class ServiceUrlTests(CloudFixture host)
{
    private readonly HttpClient _client = host.CreateClient();

    [Theory]
    [InlineData("api/project-settings")]
    [InlineData("api/user-settings")]
    public async Task Service_url_is_updated_and_read_back(string path)
    {
        try
        {
            var update = await _client.PostAsJsonAsync(path + "/update-service-url", new { ServiceUrl = "http://127.0.0.1:7001" });
            Assert.Equal(HttpStatusCode.OK, update.StatusCode);
            var read = await _client.GetFromJsonAsync<JsonElement>(path + "/read-service-url");
            Assert.Equal("http://127.0.0.1:7001", read.GetProperty("response").GetProperty("serviceUrl").GetString());

            var empty = await _client.PostAsJsonAsync(path + "/update-service-url", new { ServiceUrl = " " });
            Assert.Equal(HttpStatusCode.BadRequest, empty.StatusCode);
        }
        finally
        {
            await _client.PostAsJsonAsync(path + "/update-service-url", new { ServiceUrl = host.CloudUrl });
        }
    }
}

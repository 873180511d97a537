using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Aura.Tests.Identity;

namespace Aura.Tests.Projects;

/// <summary>
/// Cloud projects through the host and the cloud stand-in, as the signed-in local user.
/// </summary>
[Collection("cloud")]
public class CloudProjectTests(CloudFixture host)
{
    private readonly HttpClient _client = host.CreateClient();

    private async Task<JsonElement> Post(string route, object body)
    {
        var response = await _client.PostAsJsonAsync("api/" + route, body);
        Assert.True(response.IsSuccessStatusCode, $"{route}: {(int)response.StatusCode}");
        var json = await response.Content.ReadFromJsonAsync<JsonElement>();
        Assert.True(json.GetProperty("success").GetBoolean(), $"{route}: {json}");
        return json;
    }

    [Fact]
    public async Task A_local_project_is_uploaded_to_the_cloud_downloaded_back_and_deleted()
    {
        // The project handlers take their service URL from api/project-settings.
        await Post("project-settings/update-service-url", new { ServiceUrl = host.CloudUrl });
        await Post("cloud-user/register-code", new { email = "projects@example.com" });
        await Post("cloud-user/sign-up", new { firstName = "P", secondName = "R", email = "projects@example.com", password = "p", code = host.Cloud.RegisterCodes["projects@example.com"] });
        await Post("cloud-user/login", new { email = "projects@example.com", password = "p" });
        var user = host.LocalUser();
        Guid company = user.CompanyId, userId = user.Id, part = Guid.NewGuid();
        var (id, path) = await ProjectApiTests.SaveWithCube(_client, company, userId, part);
        var cube = ProjectApiTests.CubeModel();

        await Post("Project/sync-all-projects", new { UserId = userId, CompanyId = company, Type = 1 });
        var account = host.Cloud.Accounts["projects@example.com"];
        Assert.True(host.Cloud.Projects.Of(account).ContainsKey(id));
        Assert.Equal(cube, Encoding.ASCII.GetString(host.Cloud.Projects.Files[(id, part, "parts")]));
        var listed = await Post("Project/read-cloud-projects", new { UserId = userId, CompanyId = company });
        Assert.Contains(id.ToString(), listed.ToString());

        // The local part model is emptied; the download writes it back from the cloud.
        await ProjectApiTests.UploadCube(_client, company, userId, id, part, "");
        var downloaded = (await Post("Project/download-project", new { Id = id, CompanyId = company, UserId = userId, IncludeThreeMF = false })).GetProperty("response");
        Assert.Equal("Cube", downloaded.GetProperty("projectName").GetString());
        Assert.Single(downloaded.GetProperty("projectData").GetProperty("parts").EnumerateArray());
        var read = await Post("Project/read-part-model", new { Path = path });
        Assert.Equal(cube, read.GetProperty("response").GetProperty("model").GetString());

        await Post("Project/delete-sync-project", new { Id = id });
        Assert.False(host.Cloud.Projects.Of(account).ContainsKey(id));
        var gone = await _client.PostAsJsonAsync("api/Project/download-project", new { Id = id, CompanyId = company, UserId = userId, IncludeThreeMF = false });
        Assert.False((await gone.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("success").GetBoolean());
    }
}

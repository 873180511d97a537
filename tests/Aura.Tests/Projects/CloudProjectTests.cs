using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Aura.Tests.Identity;

namespace Aura.Tests.Projects;

/// <summary>
/// Cloud projects (job 12) through the host and the cloud stand-in, as the signed-in local user.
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
    public async Task A_local_project_is_uploaded_to_the_cloud_and_downloaded_back()
    {
        await Post("cloud-user/register-code", new { email = "projects@example.com" });
        await Post("cloud-user/sign-up", new { firstName = "P", secondName = "R", email = "projects@example.com", password = "p", code = host.Cloud.RegisterCodes["projects@example.com"] });
        await Post("cloud-user/login", new { email = "projects@example.com", password = "p" });
        var user = host.LocalUser();
        Guid company = user.CompanyId, userId = user.Id, part = Guid.NewGuid();
        await Post("settings/Defaults/ensure-company-defaults", new { CompanyId = company });
        await Post("settings/Defaults/ensure-company-user-defaults", new { CompanyId = company, UserId = userId });
        var id = (await Post("Project/create-project", new
        {
            ProjectName = "Cloud cube", PrinterId = new { Id = Guid.Parse("00000000-0000-0000-0000-000000000001"), CompanyId = company, UserId = userId },
            UserId = userId, CompanyId = company
        })).GetProperty("response").GetProperty("projectId").GetGuid();
        var cube = ProjectJobTests.CubeModel();
        var path = (await Post("Project/upload-part-model", new { ProjectId = id, PartId = part, CompanyId = company, UserId = userId, Model = cube }))
            .GetProperty("response").GetProperty("path").GetString();
        await Post("Project/update-project-parts", new
        {
            ProjectId = id, Parts = new[] { new { Id = part, Name = "Cube", Type = "STL", Model = path, LayupRules = Array.Empty<object>(),
                MaskParts = Array.Empty<object>(), MarkerDatas = Array.Empty<object>(), IsEnabled = true, IsLayupsEnabled = false, IsMasksEnabled = false } }
        });
        await Post("Project/save-project", new { ProjectId = id, ProjectName = "Cloud cube", UserId = userId, CompanyId = company });

        await Post("Project/sync-all-projects", new { UserId = userId, CompanyId = company, Type = 1 });
        var account = host.Cloud.Accounts["projects@example.com"];
        Assert.True(host.Cloud.Projects.Of(account).ContainsKey(id));
        Assert.Equal(cube, Encoding.ASCII.GetString(host.Cloud.Projects.Files[(id, part, "parts")]));
        var listed = await Post("Project/read-cloud-projects", new { UserId = userId, CompanyId = company });
        Assert.Contains(id.ToString(), listed.ToString());

        // The local part file is gone; the download brings it back from the cloud.
        await Post("Project/upload-part-model", new { ProjectId = id, PartId = part, CompanyId = company, UserId = userId, Model = "" });
        var downloaded = (await Post("Project/download-project", new { Id = id, CompanyId = company, UserId = userId, IncludeThreeMF = false })).GetProperty("response");
        Assert.Equal("Cloud cube", downloaded.GetProperty("projectName").GetString());
        Assert.Single(downloaded.GetProperty("projectData").GetProperty("parts").EnumerateArray());
        var read = await Post("Project/read-part-model", new { Path = path });
        Assert.Equal(cube, read.GetProperty("response").GetProperty("model").GetString());
    }
}

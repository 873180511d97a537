using System.IO.Compression;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Aura.Tests.Projects;

/// <summary>
/// The project jobs through the host's API, in a company and user of their own whose defaults
/// (printer, materials, profile group) are copied from settings.db first; the part is a 10 mm cube.
/// </summary>
[Collection("host")]
public class ProjectJobTests(HostFixture host)
{
    private static readonly Guid Printer = Guid.Parse("00000000-0000-0000-0000-000000000001");
    private readonly Guid _company = Guid.NewGuid(), _user = Guid.NewGuid(), _part = Guid.NewGuid();
    private readonly HttpClient _client = host.CreateClient();

    /// <summary>An ASCII STL cube, gzipped and base64-encoded as the front end sends part models.</summary>
    internal static string CubeModel()
    {
        var v = new[] { (0, 0, 0), (10, 0, 0), (10, 10, 0), (0, 10, 0), (0, 0, 10), (10, 0, 10), (10, 10, 10), (0, 10, 10) };
        int[][] faces = [[0, 2, 1], [0, 3, 2], [4, 5, 6], [4, 6, 7], [0, 1, 5], [0, 5, 4], [1, 2, 6], [1, 6, 5], [2, 3, 7], [2, 7, 6], [3, 0, 4], [3, 4, 7]];
        var stl = new StringBuilder("solid cube\n");
        foreach (var f in faces)
        {
            stl.Append("facet normal 0 0 0\nouter loop\n");
            foreach (var i in f) stl.Append($"vertex {v[i].Item1} {v[i].Item2} {v[i].Item3}\n");
            stl.Append("endloop\nendfacet\n");
        }
        stl.Append("endsolid cube\n");
        using var packed = new MemoryStream();
        using (var gzip = new GZipStream(packed, CompressionLevel.Fastest))
            gzip.Write(Encoding.ASCII.GetBytes(stl.ToString()));
        return Convert.ToBase64String(packed.ToArray());
    }

    private async Task<JsonElement> Post(string route, object body)
    {
        var response = await _client.PostAsJsonAsync("api/Project/" + route, body);
        return await Check(route, response);
    }

    private static async Task<JsonElement> Check(string route, HttpResponseMessage response)
    {
        Assert.True(response.IsSuccessStatusCode, $"{route}: {(int)response.StatusCode} {await response.Content.ReadAsStringAsync()}");
        var json = await response.Content.ReadFromJsonAsync<JsonElement>();
        Assert.True(json.GetProperty("success").GetBoolean(), $"{route}: {json}");
        return json;
    }

    private async Task EnsureDefaults()
    {
        await Check("defaults", await _client.PostAsJsonAsync("api/settings/Defaults/ensure-company-defaults", new { CompanyId = _company }));
        await Check("defaults", await _client.PostAsJsonAsync("api/settings/Defaults/ensure-company-user-defaults", new { CompanyId = _company, UserId = _user }));
    }

    private async Task<JsonElement> CreateProject()
    {
        await EnsureDefaults();
        var json = await Post("create-project", new
        {
            ProjectName = "Cube", PrinterId = new { Id = Printer, CompanyId = _company, UserId = _user },
            UserId = _user, CompanyId = _company
        });
        return json.GetProperty("response");
    }

    private async Task<string> UploadCube(Guid projectId)
    {
        var json = await Post("upload-part-model", new { ProjectId = projectId, PartId = _part, CompanyId = _company, UserId = _user, Model = CubeModel() });
        return json.GetProperty("response").GetProperty("path").GetString()!;
    }

    /// <summary>Gives the created project the uploaded cube as its one part, then saves it.</summary>
    private async Task<Guid> SaveWithCube()
    {
        var id = (await CreateProject()).GetProperty("projectId").GetGuid();
        var path = await UploadCube(id);
        await Post("update-project-parts", new
        {
            ProjectId = id, Parts = new[] { new { Id = _part, Name = "Cube", Type = "STL", Model = path, LayupRules = Array.Empty<object>(),
                MaskParts = Array.Empty<object>(), MarkerDatas = Array.Empty<object>(), IsEnabled = true, IsLayupsEnabled = false, IsMasksEnabled = false } }
        });
        await Post("save-project", new { ProjectId = id, ProjectName = "Cube", UserId = _user, CompanyId = _company });
        return id;
    }

    [Fact]
    public async Task A_project_is_created_from_the_user_printer()
    {
        var project = await CreateProject();
        Assert.Equal("Cube", project.GetProperty("projectName").GetString());
        var printer = project.GetProperty("projectSettings").GetProperty("printers").EnumerateArray().Single();
        Assert.Equal(Printer, printer.GetProperty("id").GetGuid());
    }

    [Fact]
    public async Task A_part_model_is_uploaded_and_read_back()
    {
        var path = await UploadCube((await CreateProject()).GetProperty("projectId").GetGuid());
        var json = await Post("read-part-model", new { Path = path });
        Assert.Equal(CubeModel(), json.GetProperty("response").GetProperty("model").GetString());
    }

    [Fact]
    public async Task A_saved_project_opens_with_its_part()
    {
        var id = await SaveWithCube();
        var json = await Post("open-project", new { Id = id, UserId = _user, CompanyId = _company });
        var part = json.GetProperty("response").GetProperty("projectData").GetProperty("parts").EnumerateArray().Single();
        Assert.Equal(_part, part.GetProperty("id").GetGuid());
    }

    [Fact]
    public async Task A_project_exported_to_3mf_imports_with_its_part_and_settings()
    {
        var id = await SaveWithCube();
        var export = await _client.PostAsJsonAsync("api/Project/export-3mf", new { UserId = _user, CompanyId = _company, ProjectId = id, SaveFile = false });
        var exported = await export.Content.ReadFromJsonAsync<JsonElement>();
        Assert.True(exported.GetProperty("success").GetBoolean(), exported.ToString());
        Assert.Equal(12, exported.GetProperty("triangleCount").GetInt32());

        using var form = new MultipartFormDataContent
        {
            { new StringContent(_user.ToString()), "userId" }, { new StringContent(_company.ToString()), "companyId" },
            { new ByteArrayContent(exported.GetProperty("fileData").GetBytesFromBase64()), "file", "cube.3mf" }
        };
        var imported = (await Check("import-3mf", await _client.PostAsync("api/Project/import-3mf", form))).GetProperty("response");
        Assert.NotEqual(id, imported.GetProperty("projectId").GetGuid());
        Assert.Single(imported.GetProperty("projectData").GetProperty("parts").EnumerateArray());
        Assert.Equal(Printer, imported.GetProperty("projectSettings").GetProperty("printers").EnumerateArray().Single().GetProperty("id").GetGuid());
    }
}

using System.IO.Compression;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Aura.API.Contract;
using Aura.Monolith.Domain.Repositories;
using Microsoft.Extensions.DependencyInjection;

namespace Aura.Tests.Projects;

/// <summary>
/// The project requests through the host's API, in a company and user of their own whose defaults
/// (printer, extruders, slot and materials) are copied from settings.db first; the part is a 10 mm cube.
/// </summary>
[Collection("host")]
public class ProjectApiTests(HostFixture host)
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

    private Task<JsonElement> Post(string route, object body) => Post(_client, route, body);

    internal static async Task<JsonElement> Post(HttpClient client, string route, object body) =>
        await Check(route, await client.PostAsJsonAsync("api/Project/" + route, body));

    private static async Task<JsonElement> Check(string route, HttpResponseMessage response)
    {
        Assert.True(response.IsSuccessStatusCode, $"{route}: {(int)response.StatusCode} {await response.Content.ReadAsStringAsync()}");
        var json = await response.Content.ReadFromJsonAsync<JsonElement>();
        Assert.True(json.GetProperty("success").GetBoolean(), $"{route}: {json}");
        return json;
    }

    internal static async Task EnsureDefaults(HttpClient client, Guid company, Guid user)
    {
        await Check("defaults", await client.PostAsJsonAsync("api/settings/Defaults/ensure-company-defaults", new { CompanyId = company }));
        await Check("defaults", await client.PostAsJsonAsync("api/settings/Defaults/ensure-company-user-defaults", new { CompanyId = company, UserId = user }));
    }

    /// <summary>Creates a project on the user's printer (the default one, after copying the defaults in).</summary>
    internal static async Task<JsonElement> CreateProject(HttpClient client, Guid company, Guid user, Guid? printer = null)
    {
        if (printer == null) await EnsureDefaults(client, company, user);
        var json = await Post(client, "create-project", new
        {
            ProjectName = "Cube", PrinterId = new { Id = printer ?? Printer, CompanyId = company, UserId = user }, UserId = user, CompanyId = company
        });
        return json.GetProperty("response");
    }

    internal static async Task<string> UploadCube(HttpClient client, Guid company, Guid user, Guid projectId, Guid part, string model)
    {
        var json = await Post(client, "upload-part-model", new { ProjectId = projectId, PartId = part, CompanyId = company, UserId = user, Model = model });
        return json.GetProperty("response").GetProperty("path").GetString()!;
    }

    /// <summary>Gives a new project the uploaded cube as each of its parts, then saves it.</summary>
    internal static async Task<(Guid Id, string PartPath)> SaveWithCube(HttpClient client, Guid company, Guid user, params Guid[] parts)
    {
        var id = (await CreateProject(client, company, user)).GetProperty("projectId").GetGuid();
        var paths = new List<string>();
        foreach (var part in parts) paths.Add(await UploadCube(client, company, user, id, part, CubeModel()));
        await Post(client, "update-project-parts", new
        {
            ProjectId = id, Parts = parts.Select((part, i) => new { Id = part, Name = "Cube", Type = "STL", Model = paths[i], LayupRules = Array.Empty<object>(),
                MaskParts = Array.Empty<object>(), MarkerDatas = Array.Empty<object>(), IsEnabled = true, IsLayupsEnabled = false, IsMasksEnabled = false })
        });
        await Post(client, "save-project", new { ProjectId = id, ProjectName = "Cube", UserId = user, CompanyId = company });
        return (id, paths[0]);
    }

    private Task<JsonElement> CreateProject() => CreateProject(_client, _company, _user);

    private async Task<Guid> SaveWithCube() => (await SaveWithCube(_client, _company, _user, _part)).Id;

    [Fact]
    public async Task A_project_is_created_from_the_user_printer()
    {
        var project = await CreateProject();
        Assert.Equal("Cube", project.GetProperty("projectName").GetString());
        var printer = project.GetProperty("projectSettings").GetProperty("printers").EnumerateArray().Single();
        Assert.Equal(Printer, printer.GetProperty("id").GetGuid());
    }

    [Fact]
    public async Task A_project_on_a_printer_the_user_lacks_is_refused()
    {
        var response = await _client.PostAsJsonAsync("api/Project/create-project", new
        {
            ProjectName = "Cube", PrinterId = new { Id = Guid.NewGuid(), CompanyId = _company, UserId = _user }, UserId = _user, CompanyId = _company
        });
        Assert.False((await response.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("success").GetBoolean());
    }

    [Fact]
    public async Task A_part_model_is_uploaded_and_read_back()
    {
        var path = await UploadCube(_client, _company, _user, (await CreateProject()).GetProperty("projectId").GetGuid(), _part, CubeModel());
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

    /// <summary>Exports the saved cube project to 3MF and imports the file as a new project.</summary>
    private async Task<(Guid Exported, JsonElement Imported)> RoundTripThrough3MF()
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
        return (id, (await Check("import-3mf", await _client.PostAsync("api/Project/import-3mf", form))).GetProperty("response"));
    }

    [Fact]
    public async Task A_project_exported_to_3mf_imports_with_its_part_and_settings()
    {
        var (id, imported) = await RoundTripThrough3MF();
        Assert.NotEqual(id, imported.GetProperty("projectId").GetGuid());
        Assert.Single(imported.GetProperty("projectData").GetProperty("parts").EnumerateArray());
        Assert.Equal(Printer, imported.GetProperty("projectSettings").GetProperty("printers").EnumerateArray().Single().GetProperty("id").GetGuid());
    }

    [Fact]
    public async Task A_project_exported_to_auprojx_imports_as_a_new_project_with_its_parts_printer_and_materials()
    {
        // Two parts; beside the slot's material a second one on the C extruder, which the settings
        // set's fibre fields name.
        var second = Guid.NewGuid();
        var (id, _) = await SaveWithCube(_client, _company, _user, _part, second);
        var original = (await Post("open-project", new { Id = id, UserId = _user, CompanyId = _company })).GetProperty("response");
        var data = JsonNode.Parse(original.GetProperty("projectData").GetRawText())!;
        var fibre = data["slotExtruderMaterials"]![0]!.DeepClone();
        fibre["id"] = Guid.NewGuid();
        fibre["extruderCId"] = original.GetProperty("projectSettings").GetProperty("extruderCs")[0].GetProperty("id").GetGuid();
        fibre["extruderPId"] = fibre["plasticId"] = null;
        data["slotExtruderMaterials"]!.AsArray().Add(fibre);
        data["settingsSet"]!["insetXFSemId"] = fibre["id"]!.DeepClone();
        data["settingsSet"]!["infillFSemId"] = fibre["id"]!.DeepClone();
        await Post("update-project-sems", new { ProjectId = id, CompanyId = _company, UserId = _user, SlotExtruderMaterials = data["slotExtruderMaterials"] });
        await Post("update-project-settings-set", new { ProjectId = id, CompanyId = _company, UserId = _user, SettingsSet = data["settingsSet"] });
        var file = Path.Combine(host.DataFolder, id + ".auprojx");
        await Post("export-project", new { UserId = _user, CompanyId = _company, Id = id, ProjctUrl = file });

        // The import builds the project's profile group from an AP template group of the company:
        // one made in another company, exported as AP and imported here.
        Guid other = Guid.NewGuid(), group = Guid.NewGuid();
        async Task<JsonElement> Settings(string route, object body) =>
            (await Check(route, await _client.PostAsJsonAsync("api/settings/ProfileGroup/" + route, body))).GetProperty("response");
        var groupFile = (await Settings("export-profile-group", new { ExportPath = host.DataFolder, ProfileMaterials = Array.Empty<object>(),
            ProfileGroup = new { Id = group, CompanyId = other, UserId = _user, Name = "Template", PrinterType = 0 } })).GetProperty("filePath").GetString();
        await Settings("import-profile-group", new { CompanyId = other, UserId = _user, FilePath = groupFile, Overwrite = false });
        var apFile = (await Settings("overwrite-ap-profile-group-profiles", new { SourceProfileGroupId = new { Id = group, CompanyId = other, UserId = _user },
            ExportPath = Path.Combine(host.DataFolder, "ap") })).GetProperty("filePath").GetString();
        await Settings("import-profile-group-ap", new { CompanyId = _company, UserId = _user, FilePath = apFile });

        using var form = new MultipartFormDataContent
        {
            { new StringContent(_user.ToString()), "userId" }, { new StringContent(_company.ToString()), "companyId" },
            { new ByteArrayContent(await File.ReadAllBytesAsync(file)), "project", "cube.auprojx" }
        };
        var imported = (await Check("import-project", await _client.PostAsync("api/Project/import-project", form))).GetProperty("response");
        Assert.NotEqual(id, imported.GetProperty("projectId").GetGuid());
        Assert.Equal("Cube", imported.GetProperty("projectName").GetString());
        Assert.Equal(new[] { _part, second }.Order(), imported.GetProperty("projectData").GetProperty("parts").EnumerateArray().Select(a => a.GetProperty("id").GetGuid()).Order());
        var settings = imported.GetProperty("projectSettings");
        var template = Assert.Single(settings.GetProperty("profileGroups").EnumerateArray());
        Assert.Equal("Template", template.GetProperty("name").GetString());

        // The printer's extruders and slot come back with their values, on the imported printer.
        JsonElement One(string list) => Assert.Single(settings.GetProperty(list).EnumerateArray());
        Guid Id(JsonElement row, string key = "id") => row.GetProperty(key).GetGuid();
        static string Values(JsonElement row) => string.Join(",", row.EnumerateObject().Where(a => !a.Name.EndsWith("id", StringComparison.OrdinalIgnoreCase)
            && !a.Name.EndsWith("key", StringComparison.OrdinalIgnoreCase)).Select(a => a.ToString()));
        var printer = Id(One("printers"));
        foreach (var list in new[] { "extruderPs", "extruderCs", "slots" })
        {
            Assert.Equal(Values(original.GetProperty("projectSettings").GetProperty(list)[0]), Values(One(list)));
            Assert.Equal(printer, Id(One(list), "printerId"));
        }

        // Both slot materials, in the slot, on the project's extruders and plastic; the settings set
        // (the project's and the printer's) names them in the places the exported one did.
        var sems = settings.GetProperty("slotExtruderMaterials").EnumerateArray().ToArray();
        Assert.Equal(2, sems.Length);
        Assert.All(sems, a => Assert.Equal(Id(One("slots")), Id(a, "slotId")));
        var plastic = sems.Single(a => a.GetProperty("extruderPId").ValueKind != JsonValueKind.Null);
        var composite = sems.Single(a => a.GetProperty("extruderCId").ValueKind != JsonValueKind.Null);
        Assert.Equal((Id(One("extruderPs")), Id(One("plastics")), Id(One("extruderCs"))), (Id(plastic, "extruderPId"), Id(plastic, "plasticId"), Id(composite, "extruderCId")));
        Assert.Equal(sems.Select(a => Id(a)).Order(), imported.GetProperty("projectData").GetProperty("slotExtruderMaterials").EnumerateArray().Select(a => Id(a)).Order());
        var set = imported.GetProperty("projectData").GetProperty("settingsSet");
        Assert.Equal((printer, Id(template)), (Id(set, "printerId"), Id(set, "profileGroupId")));
        foreach (var field in set.EnumerateObject().Where(a => a.Name.EndsWith("SemId")))
        {
            Assert.Equal(Id(field.Name is "insetXFSemId" or "infillFSemId" ? composite : plastic), field.Value.GetGuid());
            Assert.Equal(field.Value.GetGuid(), Id(One("settingSets"), field.Name));
        }
    }

    [Fact]
    public async Task A_saved_project_is_listed_renamed_and_deleted()
    {
        var id = await SaveWithCube();
        async Task<JsonElement[]> Listed() => (await Post("read-user-projects", new { UserId = _user, CompanyId = _company }))
            .GetProperty("response").GetProperty("projects").EnumerateArray().Where(a => a.GetProperty("projectId").GetGuid() == id).ToArray();
        await Post("update-project-name", new { ProjectId = id, ProjectName = "Cube 2" });
        Assert.Equal("Cube 2", Assert.Single(await Listed()).GetProperty("projectName").GetString());
        await Post("delete-project", new { Id = id });
        Assert.Empty(await Listed());
    }

    [Fact]
    public async Task Presets_of_a_project_on_an_approved_printer_are_refused()
    {
        var id = await SaveWithCube();
        var response = await _client.PostAsJsonAsync("api/Project/export-project-preset",
            new { UserId = _user, CompanyId = _company, ProjectId = id, ExportPath = Path.Combine(host.DataFolder, id + ".zip") });
        var json = await response.Content.ReadFromJsonAsync<JsonElement>();
        Assert.False(json.GetProperty("success").GetBoolean());
        Assert.Equal("COMMON_400_VALIDATION_FAILED", json.GetProperty("errorCode").GetString());
    }

    [Fact]
    public async Task Presets_of_a_project_on_own_printer_group_and_plastic_are_exported_as_new_AP()
    {
        // The printer is the user's copy; a profile group and a plastic are copied into the project
        // (same group id, the project's scope), the settings set names the group, the slot the plastic.
        await EnsureDefaults(_client, _company, _user);
        Guid copy = Guid.NewGuid(), group = Guid.NewGuid(), plastic = Guid.NewGuid();
        object Scoped(Guid id, Guid? project = null) => new { Id = id, CompanyId = _company, UserId = _user, ProjectId = project };
        async Task<JsonElement> Settings(string route, object body) => await Check(route, await _client.PostAsJsonAsync("api/settings/" + route, body));
        await Settings("Printer/create-printer", new { OriginId = Scoped(Printer), TargetId = Scoped(copy), CompanyId = _company, UserId = _user });
        var project = await CreateProject(_client, _company, _user, copy);
        var id = project.GetProperty("projectId").GetGuid();
        var file = (await Settings("ProfileGroup/export-profile-group", new { ExportPath = host.DataFolder, ProfileMaterials = Array.Empty<object>(),
            ProfileGroup = new { Id = group, CompanyId = _company, UserId = _user, Name = "Mine", PrinterType = 0 } })).GetProperty("response").GetProperty("filePath").GetString();
        await Settings("ProfileGroup/import-profile-group", new { CompanyId = _company, UserId = _user, FilePath = file, Overwrite = false });
        await Settings("ProfileGroup/copy-profile-group", new { OriginId = Scoped(group), TargetId = Scoped(group, id), CompanyId = _company, UserId = _user });
        await Settings("Plastic/create-plastic", new { OriginId = Scoped(Guid.Parse("00000000-0000-0000-0000-000000000005")), TargetId = Scoped(plastic, id), CompanyId = _company, UserId = _user });
        var data = JsonNode.Parse(project.GetProperty("projectData").GetRawText())!;
        data["settingsSet"]!["profileGroupId"] = group;
        data["slotExtruderMaterials"]![0]!["plasticId"] = plastic;
        await Post("update-project-settings-set", new { ProjectId = id, CompanyId = _company, UserId = _user, SettingsSet = data["settingsSet"] });
        await Post("update-project-sems", new { ProjectId = id, CompanyId = _company, UserId = _user, SlotExtruderMaterials = data["slotExtruderMaterials"], ProfileGroupId = group });

        var zip = (await Post("export-project-preset", new { UserId = _user, CompanyId = _company, ProjectId = id, ExportPath = Path.Combine(host.DataFolder, id + ".zip") }))
            .GetProperty("response").GetProperty("zipPath").GetString()!;
        using var archive = ZipFile.OpenRead(zip);
        JsonElement Row(string table) => Assert.Single(JsonDocument.Parse(archive.GetEntry(table + ".json")!.Open()).RootElement.EnumerateArray());
        foreach (var (table, name, source) in new[] { ("PrinterProperties", "Copy of Default printer", copy), ("ProfileGroups", "Mine", group), ("Plastics", "Copy of Default plastic", plastic) })
        {
            var row = Row(table);
            Assert.Equal(name, row.GetProperty("Name").GetString());
            Assert.NotEqual(source, row.GetProperty("Id").GetGuid());
            Assert.True(row.GetProperty("IsBelmetoApproved").GetBoolean());
        }
    }

    [Fact]
    public async Task Presets_written_over_their_AP_templates_take_the_setting_set_of_the_project_profile()
    {
        // The project's printer, group and plastic name their AP templates; the AP printer has a
        // second setting set, for another profile.
        await EnsureDefaults(_client, _company, _user);
        Guid copy = Guid.NewGuid(), group = Guid.NewGuid(), apGroup = Guid.NewGuid(), plastic = Guid.NewGuid(), apPlastic = Guid.Parse("00000000-0000-0000-0000-000000000005"), setId;
        object Scoped(Guid id, Guid? project = null) => new { Id = id, CompanyId = _company, UserId = _user, ProjectId = project };
        async Task<JsonElement> Settings(string route, object body) => await Check(route, await _client.PostAsJsonAsync("api/settings/" + route, body));
        await Settings("Printer/create-printer", new { OriginId = Scoped(Printer), TargetId = Scoped(copy), CompanyId = _company, UserId = _user, OriginalApTemplateId = Printer });
        var project = await CreateProject(_client, _company, _user, copy);
        var id = project.GetProperty("projectId").GetGuid();
        await Settings("Plastic/create-plastic", new { OriginId = Scoped(apPlastic), TargetId = Scoped(plastic, id), CompanyId = _company, UserId = _user, OriginalApTemplateId = apPlastic });
        using (var scope = host.Services.CreateScope())
        {
            var groups = scope.ServiceProvider.GetRequiredService<IProfileGroupRepository>();
            await groups.CreateAsync(new ScopedId(apGroup, _company, _user), "AP", 0, true);
            await groups.CreateAsync(new ScopedId(group, _company, _user, id), "Mine", 0, false, originalApTemplateId: apGroup);
            var sets = scope.ServiceProvider.GetRequiredService<ISettingSetRepository>();
            var set = (await sets.ReadByCompanyAndUserIdAsync(_company, _user)).Single(a => a.PrinterId == Printer && a.ProjectId == null);
            var other = set.DeepCopy(new ScopedId(Guid.NewGuid(), _company, _user));
            (setId, other.ProfileId) = (set.Id, Guid.NewGuid());
            await sets.CreateAsync(other);
        }
        var data = JsonNode.Parse(project.GetProperty("projectData").GetRawText())!;
        data["settingsSet"]!["profileGroupId"] = group;
        data["slotExtruderMaterials"]![0]!["plasticId"] = plastic;
        await Post("update-project-settings-set", new { ProjectId = id, CompanyId = _company, UserId = _user, SettingsSet = data["settingsSet"] });
        await Post("update-project-sems", new { ProjectId = id, CompanyId = _company, UserId = _user, SlotExtruderMaterials = data["slotExtruderMaterials"], ProfileGroupId = group });

        var zip = (await Post("export-project-preset", new { UserId = _user, CompanyId = _company, ProjectId = id, ExportPath = Path.Combine(host.DataFolder, id + ".zip"), Mode = 0 }))
            .GetProperty("response").GetProperty("zipPath").GetString()!;
        using var archive = ZipFile.OpenRead(zip);
        var row = Assert.Single(JsonDocument.Parse(archive.GetEntry("SettingsSets.json")!.Open()).RootElement.EnumerateArray());
        Assert.Equal(setId, row.GetProperty("Id").GetGuid());
    }

    [Fact]
    public async Task Projects_are_created_on_the_user_own_printer()
    {
        // The copy is not approved, so each create writes the project's printer back onto the
        // user's row (once: the second create finds one row per setting, not two).
        await EnsureDefaults(_client, _company, _user);
        var copy = Guid.NewGuid();
        await Check("create-printer", await _client.PostAsJsonAsync("api/settings/Printer/create-printer", new
        {
            OriginId = new { Id = Printer, CompanyId = _company, UserId = _user }, TargetId = new { Id = copy, CompanyId = _company, UserId = _user },
            CompanyId = _company, UserId = _user
        }));
        await CreateProject(_client, _company, _user, copy);
        var project = await CreateProject(_client, _company, _user, copy);
        Assert.Equal(copy, project.GetProperty("projectSettings").GetProperty("printers").EnumerateArray().Single().GetProperty("id").GetGuid());
    }
}

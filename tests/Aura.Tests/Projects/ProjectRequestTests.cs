using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Aura.Tests.Projects;

/// <summary>
/// The other project requests through the host's API, each on a project (or the defaults) of a
/// company and user of its own.
/// </summary>
[Collection("host")]
public class ProjectRequestTests(HostFixture host)
{
    private readonly Guid _company = Guid.NewGuid(), _user = Guid.NewGuid();
    private readonly HttpClient _client = host.CreateClient();

    private Task<JsonElement> Post(string route, object body) => ProjectApiTests.Post(_client, route, body);

    private async Task<JsonElement> Open(Guid id) =>
        (await Post("open-project", new { Id = id, UserId = _user, CompanyId = _company })).GetProperty("response");

    private async Task<(Guid Id, JsonNode Data)> Create()
    {
        var project = await ProjectApiTests.CreateProject(_client, _company, _user);
        return (project.GetProperty("projectId").GetGuid(), JsonNode.Parse(project.GetProperty("projectData").GetRawText())!);
    }

    [Fact]
    public async Task A_project_settings_set_is_updated()
    {
        var (id, data) = await Create();
        var group = Guid.NewGuid();
        data["settingsSet"]!["profileGroupId"] = group;
        await Post("update-project-settings-set", new { ProjectId = id, CompanyId = _company, UserId = _user, SettingsSet = data["settingsSet"] });
        Assert.Equal(group, (await Open(id)).GetProperty("projectData").GetProperty("settingsSet").GetProperty("profileGroupId").GetGuid());
    }

    [Fact]
    public async Task A_project_slot_material_is_updated()
    {
        var (id, data) = await Create();
        var plastic = Guid.NewGuid();
        data["slotExtruderMaterials"]![0]!["plasticId"] = plastic;
        await Post("update-project-sems", new { ProjectId = id, CompanyId = _company, UserId = _user, SlotExtruderMaterials = data["slotExtruderMaterials"] });
        var sem = Assert.Single((await Open(id)).GetProperty("projectData").GetProperty("slotExtruderMaterials").EnumerateArray());
        Assert.Equal(plastic, sem.GetProperty("plasticId").GetGuid());
    }

    [Fact]
    public async Task A_project_thumbnail_is_updated()
    {
        var (id, _) = await Create();
        await Post("update-project-thumbnail", new { ProjectId = id, Thumbnail256 = "data:image/png;base64,AAAA" });
        Assert.Equal("data:image/png;base64,AAAA", (await Open(id)).GetProperty("thumbnail256").GetString());
    }

    [Fact]
    public async Task Templates_are_the_shipped_ones_and_one_per_settings_set_of_the_user()
    {
        Assert.NotEmpty((await Post("get-project-templates", new { })).GetProperty("response").EnumerateArray());
        await ProjectApiTests.EnsureDefaults(_client, _company, _user);
        var own = Assert.Single((await Post("project-template-entitys", new { UserId = _user, CompanyId = _company })).GetProperty("response").EnumerateArray());
        Assert.Equal("00000000-0000-0000-0000-000000000001", own.GetProperty("settingsSet").GetProperty("printerId").GetString());
    }

    [Fact]
    public async Task Operate_modes_are_listed()
    {
        var modes = (await Post("get-operate-mode-lists", new { })).GetProperty("response").EnumerateArray();
        Assert.Equal([1, 2, 3], modes.Select(m => m.GetProperty("mode").GetInt32()));
    }

    [Fact]
    public async Task The_first_company_and_user_is_the_shipped_local_one()
    {
        var ids = (await Post("create-company-user", new { Email = "new@example.com", FirstName = "N", SecondName = "U", CompanyName = "c", CompanyId = "", UserId = "" })).GetProperty("response");
        Assert.Equal((Guid.Empty, Guid.Empty), (ids.GetProperty("userId").GetGuid(), ids.GetProperty("companyId").GetGuid()));
    }

    [Fact]
    public async Task The_db_version_is_a_number()
    {
        Assert.True(int.TryParse((await Post("get-db-version", new { })).GetProperty("response").GetString(), out _));
    }

    [Fact]
    public async Task Removing_the_cache_deletes_the_unsaved_projects_only()
    {
        var (saved, _) = await ProjectApiTests.SaveWithCube(_client, _company, _user, Guid.NewGuid());
        var (unsaved, _) = await Create();
        await Post("remove-project-cache", new { UserId = _user, CompanyId = _company });
        Assert.Equal(JsonValueKind.Object, (await Open(saved)).ValueKind);
        Assert.Equal(JsonValueKind.Null, (await Open(unsaved)).ValueKind);
    }

    [Fact]
    public async Task The_project_index_migration_lists_the_saved_projects()
    {
        var (id, _) = await ProjectApiTests.SaveWithCube(_client, _company, _user, Guid.NewGuid());
        var projects = (await Post("migrate-project-index", new { UserId = _user, CompanyId = _company })).GetProperty("response").GetProperty("projects");
        Assert.Contains(projects.EnumerateArray(), p => p.GetProperty("projectId").GetGuid() == id);
    }
}

/// <summary>
/// The legacy-profile migration rewrites the typed profile stores of the data folder, which the
/// settings reads then parse.
/// </summary>
[Collection("host")]
public class LegacyProfileMigrationTests(HostFixture host)
{
    [Fact]
    public async Task Legacy_profile_migration_leaves_approved_profiles_and_records_that_it_ran()
    {
        // The user's only legacy profile is the approved default, which is not migrated.
        Guid company = Guid.NewGuid(), user = Guid.NewGuid();
        var client = host.CreateClient();
        await ProjectApiTests.EnsureDefaults(client, company, user);
        var counts = (await ProjectApiTests.Post(client, "migrate-legacy-profiles", new { UserId = user, CompanyId = company })).GetProperty("response");
        Assert.Equal(0, counts.GetProperty("speedyProfiles").GetInt32() + counts.GetProperty("reinForcedProfiles").GetInt32() + counts.GetProperty("fortifiedProfiles").GetInt32());
        var state = JsonDocument.Parse(File.ReadAllText(Path.Combine(host.DataFolder, "UserData", "Default", "Presets", ".legacy-profile-migration-state.json")));
        Assert.True(state.RootElement.GetProperty("Migrated").GetBoolean());
        var read = await client.PostAsJsonAsync("api/settings/Profile/read-all-speedy-profiles", new { CompanyId = company, UserId = user });
        Assert.True((await read.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("success").GetBoolean());
    }
}

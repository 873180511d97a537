using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Aura.Tests.Settings;

/// <summary>
/// Calls of the settings API in a company and user of their own, after the defaults of settings.db
/// are copied in.
/// </summary>
public abstract class SettingsApi
{
    protected static readonly Guid Plastic = Guid.Parse("00000000-0000-0000-0000-000000000005");
    protected static readonly Guid Profile = Guid.Parse("00000000-0000-0000-0000-000000000007");
    protected Guid _company = Guid.NewGuid(), _user = Guid.NewGuid();
    protected readonly HttpClient _client;
    protected readonly string _folder;

    protected SettingsApi(HostFixture host)
    {
        _client = host.CreateClient();
        _folder = host.DataFolder;
    }

    protected async Task<JsonElement> Post(string route, object body, bool? success = true)
    {
        var response = await _client.PostAsJsonAsync("api/settings/" + route, body);
        Assert.True(response.IsSuccessStatusCode, $"{route}: {(int)response.StatusCode} {await response.Content.ReadAsStringAsync()}");
        var json = await response.Content.ReadFromJsonAsync<JsonElement>();
        Assert.True(success == null || json.GetProperty("success").GetBoolean() == success, $"{route}: {json}");
        return json;
    }

    protected async Task EnsureDefaults()
    {
        await Post("Defaults/ensure-company-defaults", new { CompanyId = _company });
        await Post("Defaults/ensure-company-user-defaults", new { CompanyId = _company, UserId = _user });
    }

    protected object Id(Guid id) => new { Id = id, CompanyId = _company, UserId = _user };

    protected async Task<JsonElement[]> ReadAll(string route) =>
        (await Post(route, new { OriginId = Id(Guid.Empty), TargetId = Id(Guid.Empty), CompanyId = _company, UserId = _user }))
        .GetProperty("response").GetProperty("items").EnumerateArray().ToArray();

    protected async Task<JsonElement> Read(string route, Guid id) =>
        (await ReadAll(route)).Single(a => a.GetProperty("id").GetGuid() == id);

    /// <summary>A copy of a group holding a speedy profile, which the copy holds as a profile.</summary>
    protected async Task<Guid> CopyOfTypedGroup()
    {
        Guid group = Guid.NewGuid(), copy = Guid.NewGuid();
        await TypedGroup(group);
        await Post("ProfileGroup/copy-profile-group", new { OriginId = Id(group), TargetId = Id(copy), CompanyId = _company, UserId = _user });
        return copy;
    }

    /// <summary>A group of this user holding a speedy profile.</summary>
    protected async Task TypedGroup(Guid group)
    {
        await ImportGroup("Typed", group);
        var profile = JsonNode.Parse((await ReadAll("Profile/read-all-speedy-profiles"))[0].GetRawText())!;
        (profile["id"], profile["companyId"], profile["userId"], profile["profileGroupId"]) = (Guid.NewGuid(), _company, _user, group);
        await Post("Profile/update-speedy-profile", new { Profile = profile });
    }

    /// <summary>A typed group exported as AP and imported as AP in another company, which it returns the file of.</summary>
    protected async Task<string> TypedApGroup(Guid group)
    {
        await TypedGroup(group);
        var export = await Post("ProfileGroup/overwrite-ap-profile-group-profiles", new { SourceProfileGroupId = Id(group), ExportPath = Path.Combine(_folder, "ap") });
        var file = export.GetProperty("response").GetProperty("filePath").GetString()!;
        _company = Guid.NewGuid();
        await Post("ProfileGroup/import-profile-group-ap", new { CompanyId = _company, UserId = _user, FilePath = file });
        return file;
    }

    /// <summary>A profile group of this user, exported to a file and imported from it.</summary>
    protected async Task<JsonElement> ImportGroup(string name, Guid id)
    {
        var group = new { Id = id, CompanyId = _company, UserId = _user, Name = name, PrinterType = 0, IsBelmetoApproved = false };
        var export = await Post("ProfileGroup/export-profile-group", new { ExportPath = _folder, ProfileGroup = group, ProfileMaterials = Array.Empty<object>() });
        var file = export.GetProperty("response").GetProperty("filePath").GetString();
        return (await Post("ProfileGroup/import-profile-group", new { CompanyId = _company, UserId = _user, FilePath = file, Overwrite = false })).GetProperty("response");
    }
}

/// <summary>
/// The settings requests through the host's API: each reads, changes one field, commits and reads back.
/// </summary>
[Collection("host")]
public class SettingsApiTests(HostFixture host) : SettingsApi(host)
{
    [Fact]
    public async Task Defaults_are_copied_into_a_company_and_its_user()
    {
        await EnsureDefaults();
        Assert.Equal("Default plastic", (await Read("Plastic/read-all-plastics", Plastic)).GetProperty("name").GetString());
    }

    [Fact]
    public async Task Rule_limits_are_served()
    {
        var mask = (await Post("RuleLimits/get-mask-rule-limits", new { })).GetProperty("response");
        Assert.Equal((1, 10000), (mask.GetProperty("inset0Count").GetProperty("defaultValue").GetInt32(), mask.GetProperty("inset0Count").GetProperty("max").GetInt32()));
        await Post("RuleLimits/get-layup-rule-limits", new { });
    }

    [Fact]
    public async Task A_plastic_name_is_updated_and_committed()
    {
        await EnsureDefaults();
        await Post("Plastic/update-plastic-name", new { Id = Id(Plastic), Value = "PLA test" });
        await Post("Plastic/commit-plastic-name", new { Id = Id(Plastic) });
        Assert.Equal("PLA test", (await Read("Plastic/read-all-plastics", Plastic)).GetProperty("name").GetString());
    }

    [Fact]
    public async Task A_profile_name_is_updated_and_committed()
    {
        await EnsureDefaults();
        await Post("Profile/update-profile-name", new { Id = Id(Profile), Value = "Fine" });
        await Post("Profile/commit-profile-name", new { Id = Id(Profile) });
        Assert.Equal("Fine", (await Read("Profile/read-all-profiles", Profile)).GetProperty("name").GetString());
    }

    [Theory]
    [InlineData("Composite", "composite", "composites", "00000000-0000-0000-0000-000000000006")]
    [InlineData("ExtruderP", "extruder-p", "extruders-p", "00000000-0000-0000-0000-000000000002")]
    [InlineData("ExtruderC", "extruder-c", "extruders-c", "00000000-0000-0000-0000-000000000003")]
    [InlineData("Printer", "printer", "printers", "00000000-0000-0000-0000-000000000001")]
    public async Task A_name_is_updated_and_committed(string controller, string one, string all, string guid)
    {
        var id = Guid.Parse(guid);
        await EnsureDefaults();
        await Post($"{controller}/update-{one}-name", new { Id = Id(id), Value = "Renamed" });
        await Post($"{controller}/commit-{one}-name", new { Id = Id(id) });
        Assert.Equal("Renamed", (await Read($"{controller}/read-all-{all}", id)).GetProperty("name").GetString());
    }

    [Fact]
    public async Task A_fan_index_of_an_extruder_c_is_updated_and_committed()
    {
        var id = Guid.Parse("00000000-0000-0000-0000-000000000003");
        await EnsureDefaults();
        await Post("ExtruderC/update-extruder-c-fan-index", new { Id = Id(id), Value = 2 });
        await Post("ExtruderC/commit-extruder-c-fan-index", new { Id = Id(id) });
        Assert.Equal(2, (await Read("ExtruderC/read-all-extruders-c", id)).GetProperty("fanIndex").GetInt32());
    }

    [Fact]
    public async Task A_printer_with_a_slot_is_exported_and_imported_back_and_as_AP()
    {
        var printer = Guid.Parse("00000000-0000-0000-0000-000000000001");
        await EnsureDefaults();
        var slots = (await ReadAll("Slot/read-all-slots")).Where(a => a.GetProperty("printerId").GetGuid() == printer).ToArray();
        var export = await Post("Printer/export-printer", new { ExportPath = _folder, Printer = await Read("Printer/read-all-printers", printer),
            Slots = slots, ExtruderPs = Array.Empty<object>(), ExtruderCs = Array.Empty<object>(), SettingSets = Array.Empty<object>(), SlotExtruderMaterials = Array.Empty<object>() });
        var file = export.GetProperty("response").GetProperty("filePath").GetString();
        var imported = await Post("Printer/import-printer", new { CompanyId = _company, UserId = _user, FilePath = file, Overwrite = false });
        Assert.Equal(slots.Length, imported.GetProperty("response").GetProperty("slots").GetArrayLength());
        await Post("Printer/import-printer-ap", new { CompanyId = Guid.NewGuid(), UserId = _user, FilePath = file });
    }

    [Fact]
    public async Task An_AP_printer_import_refused_for_two_extruders_leaves_the_printer_as_it_was()
    {
        var printer = Guid.Parse("00000000-0000-0000-0000-000000000001");
        await EnsureDefaults();
        var extruder = await Read("ExtruderP/read-all-extruders-p", Guid.Parse("00000000-0000-0000-0000-000000000002"));
        var second = JsonNode.Parse(extruder.GetRawText())!;
        second["id"] = Guid.NewGuid();
        var changed = JsonNode.Parse((await Read("Printer/read-all-printers", printer)).GetRawText())!;
        changed["travelSpeedXY"] = 123;
        var export = await Post("Printer/export-printer", new { ExportPath = _folder, Printer = changed, Slots = Array.Empty<object>(),
            ExtruderPs = new object[] { extruder, second }, ExtruderCs = Array.Empty<object>(), SettingSets = Array.Empty<object>(), SlotExtruderMaterials = Array.Empty<object>() });
        await Post("Printer/import-printer-ap", new { CompanyId = _company, UserId = _user, FilePath = export.GetProperty("response").GetProperty("filePath").GetString() }, success: false);
        Assert.Equal(0, (await Read("Printer/read-all-printers", printer)).GetProperty("travelSpeedXY").GetDouble());
    }

    [Theory]
    [InlineData("speedy")]
    [InlineData("reinforced")]
    [InlineData("fortified")]
    public async Task A_typed_profile_is_updated(string kind)
    {
        var profile = JsonNode.Parse((await ReadAll($"Profile/read-all-{kind}-profiles"))[0].GetRawText())!;
        profile["companyId"] = _company;
        profile["userId"] = _user;
        profile["name"] = "Mine";
        // The reinforced templates leave out this string that the DTO requires.
        profile["infillFSolidAngleListOver"] ??= "";
        // A print order of 0 lies within its limits and is kept (the fortified profile has none).
        if (profile["inset0PrintOrder"] != null) profile["inset0PrintOrder"] = 0;
        await Post($"Profile/update-{kind}-profile", new { Profile = profile });
        var updated = Assert.Single(await ReadAll($"Profile/read-all-{kind}-profiles"));
        Assert.Equal("Mine", updated.GetProperty("name").GetString());
        if (profile["inset0PrintOrder"] != null) Assert.Equal(0, updated.GetProperty("inset0PrintOrder").GetInt32());
    }

    [Fact]
    public async Task A_profile_group_is_imported_renamed_copied_and_deleted()
    {
        var id = Guid.NewGuid();
        Assert.Equal("Group", (await ImportGroup("Group", id)).GetProperty("profileGroup").GetProperty("name").GetString());
        await Post("ProfileGroup/update-profile-group-name", new { Id = Id(id), Value = "Renamed" });
        var copy = await Post("ProfileGroup/copy-profile-group", new { OriginId = Id(id), TargetId = Id(Guid.NewGuid()), CompanyId = _company, UserId = _user });
        Assert.Equal("Copy of Renamed", copy.GetProperty("response").GetProperty("name").GetString());
        await Post("ProfileGroup/delete-profile-group", new { Id = Id(id) });
        Assert.Equal(["Copy of Renamed"], (await ReadAll("ProfileGroup/read-all-profile-groups")).Select(g => g.GetProperty("name").GetString()));
    }

    [Fact]
    public async Task A_group_of_typed_profiles_is_copied_with_them_as_profiles()
    {
        var copy = await CopyOfTypedGroup();
        Assert.Single(await ReadAll("Profile/read-all-profiles"), p => p.GetProperty("profileGroupId").GetGuid() == copy);
    }

    [Fact]
    public async Task The_profile_for_a_mode_comes_from_the_group_of_the_plastic()
    {
        // A plastic of its own: the defaults' material links the default plastic to a profile, not a group.
        Guid group = await CopyOfTypedGroup(), plastic = Guid.NewGuid();
        await Post("ProfileMaterial/create-p-m", new { TargetId = Id(Guid.NewGuid()), ProfileGroupId = group, PlasticID = plastic, CompanyId = _company, UserId = _user });
        var profile = (await Post("../Project/get-profile-by-mode", new { CompanyId = _company, UserId = _user, ProjectId = Guid.NewGuid(), Mode = 1, PlasticId = plastic })).GetProperty("response");
        Assert.Equal((group, false), (profile.GetProperty("profileGroupId").GetGuid(), profile.GetProperty("generateFiberInfill").GetBoolean()));
    }

    [Fact]
    public async Task A_group_is_exported_as_AP_and_imported_as_AP_in_another_company()
    {
        var id = Guid.NewGuid();
        await ImportGroup("Group", id);
        var export = await Post("ProfileGroup/overwrite-ap-profile-group-profiles", new { SourceProfileGroupId = Id(id), ExportPath = Path.Combine(_folder, "ap") });
        _company = Guid.NewGuid();
        await Post("ProfileGroup/import-profile-group-ap", new { CompanyId = _company, UserId = _user, FilePath = export.GetProperty("response").GetProperty("filePath").GetString() });
        Assert.True((await Read("ProfileGroup/read-all-profile-groups", id)).GetProperty("isBelmetoApproved").GetBoolean());
    }

    [Fact]
    public async Task An_AP_group_imported_again_with_another_speedy_profile_keeps_one()
    {
        var group = Guid.NewGuid();
        var file = await TypedApGroup(group);
        // The group exported again once its speedy profile was made anew: another Id, the same print mode.
        var data = JsonNode.Parse(File.ReadAllText(file))!;
        data["SpeedyProfiles"]![0]!["Id"] = Guid.NewGuid();
        File.WriteAllText(file, data.ToJsonString());
        await Post("ProfileGroup/import-profile-group-ap", new { CompanyId = _company, UserId = _user, FilePath = file });
        Assert.Single(await ReadAll("Profile/read-all-speedy-profiles"), p => p.GetProperty("profileGroupId").GetGuid() == group);
    }

    [Fact]
    public async Task An_AP_group_overwritten_by_a_group_keeps_one_speedy_profile()
    {
        Guid group = Guid.NewGuid(), source = Guid.NewGuid();
        await TypedApGroup(group);
        await TypedGroup(source);
        await Post("ProfileGroup/overwrite-ap-profile-group-profiles", new { SourceProfileGroupId = Id(source), TargetApProfileGroupId = Id(group), ExportPath = Path.Combine(_folder, "ap") });
        Assert.Single(await ReadAll("Profile/read-all-speedy-profiles"), p => p.GetProperty("profileGroupId").GetGuid() == group);
    }

    [Fact]
    public async Task An_AP_group_without_the_mode_overwritten_by_a_group_gets_a_speedy_profile_of_its_own()
    {
        Guid group = Guid.NewGuid(), source = Guid.NewGuid();
        await ImportGroup("Group", group);
        var export = await Post("ProfileGroup/overwrite-ap-profile-group-profiles", new { SourceProfileGroupId = Id(group), ExportPath = Path.Combine(_folder, "ap") });
        _company = Guid.NewGuid();
        await Post("ProfileGroup/import-profile-group-ap", new { CompanyId = _company, UserId = _user, FilePath = export.GetProperty("response").GetProperty("filePath").GetString() });
        await TypedGroup(source);
        await Post("ProfileGroup/overwrite-ap-profile-group-profiles", new { SourceProfileGroupId = Id(source), TargetApProfileGroupId = Id(group), ExportPath = Path.Combine(_folder, "ap") });
        // The source's speedy profile and the AP group's new one, each with an Id of its own.
        Assert.Equal(2, (await ReadAll("Profile/read-all-speedy-profiles")).Select(p => p.GetProperty("id").GetGuid()).Distinct().Count());
    }

    [Fact]
    public async Task A_slot_index_is_committed_and_a_profile_material_created_and_deleted()
    {
        var slot = Guid.Parse("00000000-0000-0000-0000-000000000004");
        await EnsureDefaults();
        await Post("Slot/update-slot-slot-index", new { Id = Id(slot), Value = 3 });
        await Post("Slot/commit-slot-slot-index", new { Id = Id(slot) });
        Assert.Equal(3, (await Read("Slot/read-all-slots", slot)).GetProperty("index").GetInt32());

        var group = Guid.NewGuid();
        await ImportGroup("Group", group);
        await Post("ProfileMaterial/create-p-m", new { TargetId = Id(Guid.Empty), ProfileGroupId = group, PlasticID = Plastic, CompanyId = _company, UserId = _user });
        var pm = (await ReadAll("ProfileMaterial/read-all-pms")).Single(a => a.GetProperty("profileGroupId").GetGuid() == group);
        await Post("ProfileMaterial/delete-p-m", new { Id = Id(pm.GetProperty("id").GetGuid()) });
        Assert.DoesNotContain(await ReadAll("ProfileMaterial/read-all-pms"), a => a.GetProperty("profileGroupId").GetGuid() == group);
    }
}

/// <summary>The rules the settings requests rest on.</summary>
[Collection("host")]
public class SettingsRuleTests(HostFixture host) : SettingsApi(host)
{
    [Fact]
    public async Task A_commit_moves_the_override_into_the_base()
    {
        await EnsureDefaults();
        var brim = (await Read("Profile/read-all-profiles", Profile)).GetProperty("generateBrim").GetBoolean();
        await Post("Profile/update-profile-generate-brim", new { Id = Id(Profile), Value = !brim });
        var pending = await Read("Profile/read-all-profiles", Profile);
        Assert.Equal((brim, !brim), (pending.GetProperty("generateBrim").GetBoolean(), pending.GetProperty("generateBrimOver").GetBoolean()));
        await Post("Profile/commit-profile-generate-brim", new { Id = Id(Profile) });
        var committed = await Read("Profile/read-all-profiles", Profile);
        Assert.Equal((!brim, JsonValueKind.Null), (committed.GetProperty("generateBrim").GetBoolean(), committed.GetProperty("generateBrimOver").ValueKind));
    }

    [Fact]
    public async Task Fixed_changes_stay_and_reset_changes_go_back_to_them()
    {
        await EnsureDefaults();
        await Post("Profile/update-profile-name", new { Id = Id(Profile), Value = "Fixed" });
        await Post("Profile/fix-changes-profile", new { Id = Id(Profile) });
        await Post("Profile/update-profile-name", new { Id = Id(Profile), Value = "Dropped" });
        await Post("Profile/reset-changes-profile", new { Id = Id(Profile) });
        var profile = await Read("Profile/read-all-profiles", Profile);
        Assert.Equal(("Fixed", JsonValueKind.Null), (profile.GetProperty("name").GetString(), profile.GetProperty("nameOver").ValueKind));
    }

    [Fact]
    public async Task The_approval_flag_is_not_updated_and_the_version_is_written_at_once()
    {
        await EnsureDefaults();
        await Post("Profile/update-profile-is-belmeto-approved", new { Id = Id(Profile), Value = true }, success: false);
        await Post("Profile/update-profile-version", new { Id = Id(Profile), Value = 7 });
        await Post("Profile/commit-profile-version", new { Id = Id(Profile) });
        Assert.Equal(7, (await Read("Profile/read-all-profiles", Profile)).GetProperty("version").GetInt32());
    }

    [Fact]
    public async Task A_value_out_of_its_limits_is_refused()
    {
        await EnsureDefaults();
        await Post("Plastic/update-plastic-max-volumetric-speed", new { Id = Id(Plastic), Value = 1e9 }, success: false);
        Assert.Equal(JsonValueKind.Null, (await Read("Plastic/read-all-plastics", Plastic)).GetProperty("maxVolumetricSpeedOver").ValueKind);
    }

    [Fact]
    public async Task An_approved_plastic_imported_with_overwrite_comes_in_as_a_copy()
    {
        await EnsureDefaults();
        var export = await Post("Plastic/export-plastic", new { ExportPath = _folder, Plastic = await Read("Plastic/read-all-plastics", Plastic) });
        var imported = await Post("Plastic/import-plastic", new { CompanyId = _company, UserId = _user, FilePath = export.GetProperty("response").GetProperty("filePath").GetString(), Overwrite = true });
        Assert.NotEqual(Plastic, imported.GetProperty("response").GetProperty("plastic").GetProperty("id").GetGuid());
        Assert.True((await Read("Plastic/read-all-plastics", Plastic)).GetProperty("isBelmetoApproved").GetBoolean());
    }

    [Fact]
    public async Task A_project_is_created_on_a_printer_without_setting_sets()
    {
        var printer = Guid.Parse("00000000-0000-0000-0000-000000000001");
        await EnsureDefaults();
        var export = await Post("Printer/export-printer", new { ExportPath = _folder, Printer = await Read("Printer/read-all-printers", printer), Slots = Array.Empty<object>(),
            ExtruderPs = Array.Empty<object>(), ExtruderCs = Array.Empty<object>(), SettingSets = Array.Empty<object>(), SlotExtruderMaterials = Array.Empty<object>() });
        var imported = await Post("Printer/import-printer", new { CompanyId = _company, UserId = _user, FilePath = export.GetProperty("response").GetProperty("filePath").GetString(), Overwrite = false });
        var bare = imported.GetProperty("response").GetProperty("printer").GetProperty("id").GetGuid();
        var project = await Post("../Project/create-project", new { ProjectName = "Bare", PrinterId = Id(bare), UserId = _user, CompanyId = _company });
        Assert.Equal(bare, project.GetProperty("response").GetProperty("projectSettings").GetProperty("printers")[0].GetProperty("id").GetGuid());
    }
}

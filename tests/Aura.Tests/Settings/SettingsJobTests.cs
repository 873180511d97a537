using System.Net.Http.Json;
using System.Text.Json;

namespace Aura.Tests.Settings;

/// <summary>
/// The settings jobs through the host's API, in a company and user of their own: the defaults of
/// settings.db copied in (job 10), then one field of the default plastic (job 5) and profile (job 2)
/// updated and committed.
/// </summary>
[Collection("host")]
public class SettingsJobTests(HostFixture host)
{
    private static readonly Guid Plastic = Guid.Parse("00000000-0000-0000-0000-000000000005");
    private static readonly Guid Profile = Guid.Parse("00000000-0000-0000-0000-000000000007");
    private readonly Guid _company = Guid.NewGuid(), _user = Guid.NewGuid();
    private readonly HttpClient _client = host.CreateClient();

    private async Task<JsonElement> Post(string route, object body)
    {
        var response = await _client.PostAsJsonAsync("api/settings/" + route, body);
        Assert.True(response.IsSuccessStatusCode, $"{route}: {(int)response.StatusCode} {await response.Content.ReadAsStringAsync()}");
        var json = await response.Content.ReadFromJsonAsync<JsonElement>();
        Assert.True(json.GetProperty("success").GetBoolean(), $"{route}: {json}");
        return json;
    }

    private async Task EnsureDefaults()
    {
        await Post("Defaults/ensure-company-defaults", new { CompanyId = _company });
        await Post("Defaults/ensure-company-user-defaults", new { CompanyId = _company, UserId = _user });
    }

    private object Id(Guid id) => new { Id = id, CompanyId = _company, UserId = _user };

    private async Task<JsonElement> Read(string route, Guid id)
    {
        var scope = Id(id);
        var json = await Post(route, new { OriginId = scope, TargetId = scope, CompanyId = _company, UserId = _user });
        return json.GetProperty("response").GetProperty("items").EnumerateArray()
            .Single(a => a.GetProperty("id").GetGuid() == id);
    }

    [Fact]
    public async Task Defaults_are_copied_into_a_company_and_its_user()
    {
        await EnsureDefaults();
        Assert.Equal("Default plastic", (await Read("Plastic/read-all-plastics", Plastic)).GetProperty("name").GetString());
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
        var json = await Post("Profile/read-all-profiles", new { CompanyId = _company, UserId = _user });
        var profile = json.GetProperty("response").GetProperty("items").EnumerateArray()
            .Single(a => a.GetProperty("id").GetGuid() == Profile);
        Assert.Equal("Fine", profile.GetProperty("name").GetString());
    }
}

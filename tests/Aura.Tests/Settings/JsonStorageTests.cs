using Microsoft.AspNetCore.Hosting;

namespace Aura.Tests.Settings;

/// <summary>The host with its settings kept in the JSON tables under UserData/Default/Presets.</summary>
public class JsonStorageFixture : HostFixture
{
    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        builder.UseSetting("MonolithStorage:Provider", "Json");
    }
}

[CollectionDefinition("json")]
public class JsonStorageCollection : ICollectionFixture<JsonStorageFixture>;

[Collection("json")]
public class JsonStorageTests(JsonStorageFixture host) : SettingsApi(host)
{
    [Fact]
    public async Task A_plastic_copied_from_the_presets_is_renamed_and_committed()
    {
        var id = Guid.NewGuid();
        await Post("Plastic/create-plastic", new { OriginId = new { Id = Plastic, CompanyId = Guid.Empty }, TargetId = Id(id), CompanyId = _company, UserId = _user });
        await Post("Plastic/update-plastic-name", new { Id = Id(id), Value = "PLA json" });
        await Post("Plastic/commit-plastic-name", new { Id = Id(id) });
        Assert.Equal("PLA json", (await Read("Plastic/read-all-plastics", id)).GetProperty("name").GetString());
        Assert.Contains("PLA json", File.ReadAllText(Path.Combine(host.DataFolder, "UserData", "Default", "Presets", "Plastics.json")));
    }
}

namespace Aura.Tests;

[Collection("host")]
public class StartTests(HostFixture host)
{
    [Fact]
    public async Task Health_check_answers_from_the_started_host()
    {
        var response = await host.CreateClient().GetAsync("api/health/check");
        Assert.True(response.IsSuccessStatusCode, $"{(int)response.StatusCode}");
        var swagger = await host.CreateClient().GetAsync("swagger/v1/swagger.json");
        Assert.True(swagger.IsSuccessStatusCode, $"{(int)swagger.StatusCode}");

        // The start made User.db from Monolith.db, upgraded it, and seeded the default presets.
        using var db = new Microsoft.Data.Sqlite.SqliteConnection($"Data Source={Path.Combine(host.DataFolder, "Database", "User.db")}");
        db.Open();
        using var version = db.CreateCommand();
        version.CommandText = "PRAGMA user_version";
        Assert.Equal(29L, version.ExecuteScalar());
        Assert.True(File.Exists(Path.Combine(host.DataFolder, "UserData", "Default", "Presets", "Profiles.json")));
    }
}

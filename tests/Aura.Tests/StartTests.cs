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
    }
}

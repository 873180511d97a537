using System.Net.Http.Json;
using System.Text.Json;

namespace Aura.Tests.Identity;

/// <summary>
/// api/user/update-role-level on the local user, as the host runs with the identity store.
/// </summary>
[Collection("identity-store")]
public class RoleLevelTests(IdentityStoreFixture host)
{
    [Fact]
    public async Task Role_level_of_a_local_user_is_updated_and_an_unknown_user_refused()
    {
        var client = host.CreateClient();
        var user = host.LocalUser();

        var reply = await client.PostAsJsonAsync("api/user/update-role-level",
            new { userId = user.Id, companyId = user.CompanyId, roleLevel = 3 });
        Assert.True((await reply.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("success").GetBoolean());
        Assert.Equal(3, host.LocalUser().RoleLevel);

        var unknown = await client.PostAsJsonAsync("api/user/update-role-level",
            new { userId = Guid.NewGuid(), companyId = user.CompanyId, roleLevel = 2 });
        Assert.False((await unknown.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("success").GetBoolean());
    }
}

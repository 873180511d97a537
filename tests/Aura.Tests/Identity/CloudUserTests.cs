using System.Net;
using System.Net.Http.Json;
using System.Text.Json;

namespace Aura.Tests.Identity;

/// <summary>
/// The cloud account requests (api/cloud-user/*) through the host and the cloud stand-in.
/// </summary>
[Collection("cloud")]
public class CloudUserTests(CloudFixture host)
{
    private readonly HttpClient _client = host.CreateClient();

    private async Task<JsonElement> Post(string path, object body)
    {
        var response = await _client.PostAsJsonAsync("api/cloud-user/" + path, body);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return await response.Content.ReadFromJsonAsync<JsonElement>();
    }

    private static bool Success(JsonElement reply) => reply.GetProperty("success").GetBoolean();

    /// <summary>Signs an account up through the host with the code the stand-in "e-mailed".</summary>
    private async Task SignUp(string email, string password, string? googleSub = null, string? wechatOpenId = null)
    {
        Assert.True(Success(await Post("register-code", new { email })));
        var reply = await Post("sign-up", new
        {
            firstName = "Ann", secondName = "Lee", email, password, googleSub, wechatOpenId,
            code = host.Cloud.RegisterCodes[email],
        });
        Assert.True(Success(reply));
        Assert.Equal(email, reply.GetProperty("response").GetProperty("email").GetString());
    }

    [Fact]
    public async Task Sign_up_log_in_refresh_and_log_out_keep_the_local_tokens()
    {
        await SignUp("ann@example.com", "pass-1");

        var login = await Post("login", new { email = "ann@example.com", password = "pass-1" });
        Assert.True(Success(login));
        var account = host.Cloud.Accounts["ann@example.com"];
        Assert.Equal(account.Token, host.LocalUser().Token);
        Assert.Equal(account.Id.ToString(), host.LocalUser().CloudUserId);

        var refresh = await Post("update-token", new { });
        Assert.True(Success(refresh));
        Assert.Equal(account.RefreshToken, host.LocalUser().RefreshToken);
        Assert.Equal(refresh.GetProperty("response").GetProperty("token").GetString(), host.LocalUser().Token);

        Assert.True(Success(await Post("logout", new { })));
        Assert.Null(host.LocalUser().Token);
        Assert.Null(account.Token);
        // With no refresh token left locally, nothing is sent to refresh.
        Assert.False(Success(await Post("update-token", new { })));
    }

    [Fact]
    public async Task Forgotten_password_is_reset_with_the_code()
    {
        await SignUp("bob@example.com", "old");
        Assert.True(Success(await Post("forget-password-code", new { email = "bob@example.com" })));
        var code = host.Cloud.ResetCodes["bob@example.com"];

        var reset = await Post("forget-password-login", new { email = "bob@example.com", code, newPassword = "new" });
        Assert.True(Success(reset));
        Assert.True(Success(await Post("login", new { email = "bob@example.com", password = "new" })));
        Assert.False(Success(await Post("login", new { email = "bob@example.com", password = "old" })));
    }

    [Fact]
    public async Task Third_party_logins_reach_their_own_provider_path()
    {
        await SignUp("cy@example.com", "p", googleSub: "google-cy", wechatOpenId: "wechat-cy");
        var cloudId = host.Cloud.Accounts["cy@example.com"].Id.ToString();

        Assert.True(Success(await Post("google-third-login", new { token = "google-cy" })));
        Assert.Equal(cloudId, host.LocalUser().CloudUserId);
        Assert.True(Success(await Post("wechat-third-login", new { token = "wechat-cy" })));
        // A Google subject is no WeChat id.
        Assert.False(Success(await Post("wechat-third-login", new { token = "google-cy" })));
    }

    [Fact]
    public async Task A_wrong_code_signs_nobody_up_and_stops_a_reset()
    {
        await Post("register-code", new { email = "dee@example.com" });
        var reply = await Post("sign-up", new { firstName = "D", secondName = "E", email = "dee@example.com", password = "p", code = "wrong" });
        Assert.False(Success(reply));
        Assert.False(host.Cloud.Accounts.ContainsKey("dee@example.com"));

        await SignUp("eve@example.com", "p");
        await Post("forget-password-code", new { email = "eve@example.com" });
        Assert.False(Success(await Post("forget-password-login", new { email = "eve@example.com", code = "wrong", newPassword = "x" })));
        Assert.True(Success(await Post("login", new { email = "eve@example.com", password = "p" })));
    }

    [Fact]
    public async Task A_refused_login_leaves_the_local_tokens_as_they_were()
    {
        await SignUp("fay@example.com", "p");
        await Post("login", new { email = "fay@example.com", password = "p" });
        var before = host.LocalUser().Token;

        var reply = await Post("login", new { email = "fay@example.com", password = "bad" });
        Assert.False(Success(reply));
        Assert.False(string.IsNullOrEmpty(reply.GetProperty("errorMessage").GetString()));
        Assert.Equal(before, host.LocalUser().Token);
    }

    [Fact]
    public async Task An_unreachable_cloud_fails_the_request()
    {
        await host.PointAtCloud("http://127.0.0.1:9");
        try
        {
            // The handler's connection error fails the request (a 500 from the server; the test
            // server hands the error itself to the client).
            var error = await Record.ExceptionAsync(async () =>
            {
                var response = await _client.PostAsJsonAsync("api/cloud-user/login", new { email = "x@example.com", password = "p" });
                Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            });
            Assert.True(error is null || (error is HttpRequestException && error.Message.Contains("127.0.0.1:9")), error?.ToString());
        }
        finally
        {
            await host.PointAtCloud(host.CloudUrl);
        }
    }
}

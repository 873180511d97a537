using System.Net.Http.Json;
using System.Text.Json;
using Aura.API.Contract.Internal.Identity;
using Aura.Identity.Domain.Entities;
using Aura.Identity.Infrastructure.Data;
using Aura.Identity.Infrastructure.Services;
using MassTransit;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Aura.Tests.Identity;

/// <summary>
/// The local user requests (api/user/*) and the identity bus and cleanup, on the identity store.
/// </summary>
[Collection("identity-store")]
public class LocalUserTests(IdentityStoreFixture host)
{
    private readonly HttpClient _client = host.CreateClient();

    private async Task<JsonElement> Post(string path, object body)
    {
        var response = await _client.PostAsJsonAsync("api/user/" + path, body);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<JsonElement>();
    }

    private async Task<Guid> SignUp(string email)
    {
        var reply = await Post("sign-up", new { email, password = "Pass-1word", firstName = "Gil", secondName = "Ho" });
        Assert.True(reply.GetProperty("success").GetBoolean(), reply.ToString());
        return reply.GetProperty("response").GetProperty("id").GetGuid();
    }

    private string?[] LocalTokens()
    {
        using var scope = host.Services.CreateScope();
        return scope.ServiceProvider.GetRequiredService<PrintingDbContext>().MonolithUsers.Select(a => a.Token).ToArray();
    }

    [Fact]
    public async Task Sign_up_reaches_User_db_and_log_out_ends_the_signed_in_users_session()
    {
        var userId = await SignUp("gil@example.com");
        // The user and its company reach User.db through the bus (UserCreated, CompanyCreated).
        async Task<MonolithUser> Mirrored()
        {
            while (true)
            {
                using var scope = host.Services.CreateScope();
                var user = await scope.ServiceProvider.GetRequiredService<PrintingDbContext>().MonolithUsers
                    .Include(a => a.MonolithCompany).SingleOrDefaultAsync(a => a.Id == userId);
                if (user != null) return user;
                await Task.Delay(100);
            }
        }
        Assert.Equal("gil@example.com", (await Mirrored().WaitAsync(TimeSpan.FromSeconds(10))).MonolithCompany.Name);

        var login = await Post("login", new { email = "gil@example.com", password = "Pass-1word" });
        Assert.True(login.GetProperty("success").GetBoolean(), login.ToString());
        var token = login.GetProperty("response");
        Assert.Equal(3, token.GetProperty("token").GetString()!.Split('.').Length);
        Assert.Contains(token.GetProperty("token").GetString(), LocalTokens());
        var sessionId = token.GetProperty("loginSessionId").GetGuid();
        await using (var store = host.Store())
            Assert.True(await store.LoginSessions.AnyAsync(a => a.Id == sessionId && a.UserId == userId));

        Assert.True((await Post("logout", new { })).GetProperty("success").GetBoolean());
        Assert.All(LocalTokens(), Assert.Null);
        await using (var store = host.Store())
            Assert.False(await store.LoginSessions.AnyAsync(a => a.UserId == userId));

        // The third-party route signs in the same way.
        var third = await Post("google-third-login", new { email = "gil@example.com", password = "Pass-1word" });
        Assert.True(third.GetProperty("success").GetBoolean());
    }

    [Fact]
    public async Task A_signed_up_user_reaches_User_db_with_its_statistics()
    {
        var userId = await SignUp("lee@example.com");
        async Task Stat()
        {
            while (true)
            {
                using var scope = host.Services.CreateScope();
                if (await scope.ServiceProvider.GetRequiredService<Aura.Printing.Infrastructure.Data.PrintingDbContext>().UserStats.AnyAsync(a => a.UserId == userId)) return;
                await Task.Delay(100);
            }
        }
        await Stat().WaitAsync(TimeSpan.FromSeconds(10));
    }

    [Fact]
    public void The_sign_up_mail_names_the_login_and_not_the_password()
    {
        var emailer = (IdentityEmailer)host.Services.GetRequiredService<IIdentityEmailer>();
        var html = emailer.ReadTemplate(new UserSignUpData("kim@example.com", "Pass-1word", "Kim Lee", "Kim's"));
        Assert.Contains("kim@example.com", html);
        Assert.DoesNotContain("Pass-1word", html);
    }

    [Fact]
    public async Task A_wrong_password_or_a_taken_email_is_refused()
    {
        await SignUp("hal@example.com");
        var login = await Post("login", new { email = "hal@example.com", password = "Wrong-1pass" });
        Assert.False(login.GetProperty("success").GetBoolean());
        Assert.Equal("Wrong login or password", login.GetProperty("errorMessage").GetString());

        var again = await Post("sign-up", new { email = "hal@example.com", password = "Pass-1word" });
        Assert.False(again.GetProperty("success").GetBoolean());
        Assert.Equal("This email already exists", again.GetProperty("errorMessage").GetString());
    }

    [Fact]
    public async Task New_users_and_companies_are_answered_from_the_identity_store()
    {
        var userId = await SignUp("ivy@example.com");
        using var scope = host.Services.CreateScope();
        var unknown = Guid.NewGuid();

        var users = (await scope.ServiceProvider.GetRequiredService<IRequestClient<GetNewUsers>>()
            .GetResponse<UserChangesResponse>(new GetNewUsers([host.ExpiredUserId, unknown]))).Message;
        Assert.Contains(users.New!, a => a.Id == userId && a.Email == "ivy@example.com" && a.Roles!.IsAdmin);
        Assert.DoesNotContain(users.New!, a => a.Id == host.ExpiredUserId);
        Assert.Equal([unknown], users.Old);

        var companies = (await scope.ServiceProvider.GetRequiredService<IRequestClient<GetNewCompanies>>()
            .GetResponse<CompanyChangesResponse>(new GetNewCompanies([unknown]))).Message;
        Assert.Contains(companies.New!, a => a.Email == "ivy@example.com");
        Assert.Equal([unknown], companies.Old);
    }

    [Fact]
    public async Task Expired_codes_and_sessions_are_cleaned_at_start()
    {
        _ = host.Services; // the host has started
        await using var store = host.Store();
        Assert.False(await store.LoginSessions.AnyAsync(a => a.Id == host.ExpiredSessionId));
        var user = await store.Users.SingleAsync(a => a.Id == host.ExpiredUserId);
        Assert.Equal("", user.ForgotPasswordCode);
    }

    [Fact]
    public async Task The_identity_hub_pushes_a_new_company_to_the_admin_group()
    {
        await using var hub = new HubConnectionBuilder()
            .WithUrl(new Uri(host.Server.BaseAddress, "hubs/identity"), o =>
            {
                o.HttpMessageHandlerFactory = _ => host.Server.CreateHandler();
                o.Transports = HttpTransportType.LongPolling;
            })
            .Build();
        var created = new TaskCompletionSource<JsonElement>();
        hub.On<JsonElement>("ReceiveCreateCompany", company => created.TrySetResult(company));
        await hub.StartAsync();
        await hub.InvokeAsync("AddToAuraAdminUserGroup");

        await SignUp("jo@example.com");
        var pushed = await created.Task.WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Equal("jo@example.com", pushed.GetProperty("email").GetString());
    }
}

// Stand-in for the cloud account and project service (a sign-in service) that CONNECT_SERVICE_URL /
// CloudServiceSetttings:ServiceUrl point at. It keeps accounts, e-mail codes and uploaded projects in
// memory and answers the account and project paths the handlers post to, with the bodies they read.
// A code that the real service would e-mail is written to the console instead.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace CloudService;

public static class CloudServiceApp
{
    public static void Main(string[] args)
    {
        var url = args.Length > 0 ? args[0] : "http://127.0.0.1:5190";
        Build(url, new AccountStore()).Run();
    }

    /// <summary>
    /// Builds the stand-in listening on url (loopback), backed by store.
    /// </summary>
    public static WebApplication Build(string url, AccountStore store)
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls(url);
        builder.Logging.ClearProviders();
        var app = builder.Build();

        app.MapPost("/api/user/register-code", (Body b) => Ok(store.SendCode(store.RegisterCodes, b.Email)));
        app.MapPost("/api/user/register-code-check", (Body b) =>
            store.CheckCode(store.RegisterCodes, b.Email, b.Code) ? Ok() : Fail("Wrong code"));
        app.MapPost("/api/user/sign-up", (SignUpBody b) =>
        {
            var account = store.SignUp(b);
            return account == null ? Fail("Account already exists") : Ok(AccountStore.User(account));
        });
        app.MapPost("/api/user/login", (Body b) =>
        {
            var account = store.Find(b.Email);
            return account == null || account.Password != b.Password
                ? Fail("Wrong login or password")
                : Ok(store.Tokens(account));
        });
        app.MapPost("/api/user/update-token", (Body b) =>
        {
            var account = store.Accounts.Values.FirstOrDefault(a => a.Id.ToString() == b.UserId);
            return account == null || account.RefreshToken == null || account.RefreshToken != b.RefreshToken
                ? Fail("Invalid refresh token")
                : Ok(store.Tokens(account));
        });
        app.MapPost("/api/user/logout", (HttpRequest request, Body b) =>
        {
            var bearer = request.Headers.Authorization.ToString();
            var account = store.Accounts.Values.FirstOrDefault(a =>
                a.Token != null && bearer == "Bearer " + a.Token && a.RefreshToken == b.RefreshToken);
            if (account == null) return Fail("Not logged in");
            account.Token = null;
            account.RefreshToken = null;
            return Ok();
        });
        app.MapPost("/api/user/forget-password-code", (Body b) =>
            store.Find(b.Email) == null ? Fail("Can't find user") : Ok(store.SendCode(store.ResetCodes, b.Email)));
        app.MapPost("/api/user/forget-password-code-check", (Body b) =>
            store.Find(b.Email) != null && store.ResetCodes.TryGetValue(b.Email, out var code) && code == b.Code
                ? Ok()
                : Fail("Wrong login or recovery code"));
        app.MapPost("/api/user/forget-password-login", (Body b) =>
        {
            var account = store.Find(b.Email);
            if (account == null || !store.CheckCode(store.ResetCodes, b.Email, b.Code))
                return Fail("Wrong login or recovery code");
            account.Password = b.NewPassword;
            return Ok(store.Tokens(account));
        });
        // The provider token stands for the provider's subject id given at sign-up.
        app.MapPost("/api/user/google-third-login", (Body b) => ThirdLogin(store, a => a.GoogleSub, b.Token));
        app.MapPost("/api/user/wechat-third-login", (Body b) => ThirdLogin(store, a => a.WechatOpenId, b.Token));

        // Project paths (CloudServiceSetttings:ProjectLists ... PartDownload); each needs the bearer
        // token of a signed-in account and sees that account's projects only.
        app.MapPost("/api/project/list", (HttpRequest request) => WithAccount(store, request, account =>
            Ok(new { companyId = account.CompanyId, projects = store.Projects.Of(account).Values })));
        app.MapPost("/api/project/detail", (HttpRequest request, ProjectBody b) => WithAccount(store, request, account =>
            store.Projects.Detail(account, b.ProjectId) is { } detail ? Ok(detail) : Fail("Project not found")));
        app.MapPost("/api/project/upload", (HttpRequest request, JsonObject project) => WithAccount(store, request, account =>
            store.Projects.Upload(account, project) ? Ok() : Fail("Project id missing")));
        // The delete names its project as {"Data": id}.
        app.MapPost("/api/project/delete", (HttpRequest request, DataBody b) => WithAccount(store, request, account =>
            store.Projects.Delete(account, b.Data) ? Ok() : Fail("Project not found")));
        app.MapPost("/api/project/upload-part-file", async (HttpRequest request) =>
        {
            var account = store.Bearer(request.Headers.Authorization.ToString());
            if (account == null) return Results.Unauthorized();
            var form = await request.ReadFormAsync();
            var file = form.Files["contentProject"];
            if (file == null || !Guid.TryParse(form["projectId"], out var projectId) || !Guid.TryParse(form["partId"], out var partId))
                return Results.BadRequest();
            using var content = new MemoryStream();
            await file.CopyToAsync(content);
            return store.Projects.AddFile(account, projectId, partId, form["category"].ToString(), content.ToArray())
                ? Ok() : Fail("Project not found");
        });
        app.MapPost("/api/project/download-part-file", (HttpRequest request, PartBody b) => WithAccount(store, request, account =>
            store.Projects.File(account, b.ProjectId, b.PartId, b.Category ?? "") is { } content
                ? Results.File(content, "application/octet-stream")
                : Results.NotFound()));

        return app;
    }

    private static IResult WithAccount(AccountStore store, HttpRequest request, Func<Account, IResult> answer)
    {
        var account = store.Bearer(request.Headers.Authorization.ToString());
        return account == null ? Results.Unauthorized() : answer(account);
    }

    private static IResult ThirdLogin(AccountStore store, Func<Account, string?> subject, string? token)
    {
        var account = string.IsNullOrEmpty(token)
            ? null
            : store.Accounts.Values.FirstOrDefault(a => subject(a) == token);
        return account == null ? Fail("No account for this provider login") : Ok(store.Tokens(account));
    }

    private static IResult Ok(object? response = null) =>
        Results.Json(new { success = true, response }, JsonOptions);

    private static IResult Fail(string message) =>
        Results.Json(new { success = false, errorMessage = message }, JsonOptions);

    private static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web);
}

/// <summary>
/// Every field any account path reads; each path uses its own few.
/// </summary>
public record Body(string? Email, string? Password, string? Code, string? NewPassword, string? UserId,
                   string? RefreshToken, string? Token);

public record AdminRole(string? FirstName, string? SecondName, string? Email, string? Password,
                        string? GoogleSub, string? WechatOpenId, int? RoleLevel);

public record SignUpBody(string? CompanyName, int Country, string? Address, string? Email, AdminRole AdminRole);

public record ProjectBody(Guid ProjectId);

public record DataBody(Guid Data);

public record PartBody(Guid ProjectId, Guid PartId, string? Category);

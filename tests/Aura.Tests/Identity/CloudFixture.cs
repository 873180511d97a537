using System.Net.Http.Json;
using Aura.Identity.Domain.Entities;
using Aura.Identity.Infrastructure.Data;
using CloudService;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Aura.Tests.Identity;

/// <summary>
/// The host plus the cloud account stand-in on a loopback port, with one local user in User.db
/// (the user the cloud handlers store their tokens on).
/// </summary>
public class CloudFixture : HostFixture, IAsyncLifetime
{
    public AccountStore Cloud { get; } = new();
    public string CloudUrl { get; private set; } = "";
    private WebApplication? _cloud;

    public async Task InitializeAsync()
    {
        _cloud = CloudServiceApp.Build("http://127.0.0.1:0", Cloud);
        await _cloud.StartAsync();
        CloudUrl = _cloud.Services.GetRequiredService<IServer>().Features
            .Get<IServerAddressesFeature>()!.Addresses.First();
        Environment.SetEnvironmentVariable("CONNECT_SERVICE_URL", CloudUrl);
        await PointAtCloud(CloudUrl);

        using var scope = Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<PrintingDbContext>();
        Directory.CreateDirectory(Path.Combine(DataFolder, "Database"));
        // Until the shipped data folder brings User.db, the two tables the identity part reads.
        await db.Database.ExecuteSqlRawAsync(
            "CREATE TABLE IF NOT EXISTS MonolithCompanies (Id TEXT PRIMARY KEY, Name TEXT);" +
            "CREATE TABLE IF NOT EXISTS MonolithUsers (Id TEXT PRIMARY KEY, CompanyId TEXT NOT NULL, Email TEXT NOT NULL," +
            " FirstName TEXT, SecondName TEXT, Token TEXT, RefreshToken TEXT, CloudUserId TEXT, RoleLevel INTEGER NOT NULL DEFAULT 0);");
        if (!await db.MonolithUsers.AnyAsync())
        {
            var company = new MonolithCompany(Guid.NewGuid(), "local");
            db.MonolithCompanies.Add(company);
            db.MonolithUsers.Add(new MonolithUser(Guid.NewGuid(), company.Id, "local@example.com") { FirstName = "Local", SecondName = "User" });
            await db.SaveChangesAsync();
        }
    }

    public Task PointAtCloud(string url) =>
        CreateClient().PostAsJsonAsync("api/user-settings/update-service-url", new { ServiceUrl = url });

    public MonolithUser LocalUser()
    {
        using var scope = Services.CreateScope();
        return scope.ServiceProvider.GetRequiredService<PrintingDbContext>().MonolithUsers.AsNoTracking().First();
    }

    public new async Task DisposeAsync()
    {
        Environment.SetEnvironmentVariable("CONNECT_SERVICE_URL", null);
        if (_cloud != null) await _cloud.DisposeAsync();
    }
}

[CollectionDefinition("cloud")]
public class CloudCollection : ICollectionFixture<CloudFixture>;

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
/// The host plus the cloud account stand-in on a loopback port; the cloud handlers store their tokens
/// on the shipped local user.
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

using System.Net.Http.Json;
using System.Text.Json;
using Aura.Monolith.Infrastructure.Services;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace Aura.Tests.Monolith;

/// <summary>
/// Global notifications on the host, for the shipped local user the dummy sign-in names (the empty Guid).
/// </summary>
public class GlobalNotificationTests(HostFixture host) : IClassFixture<HostFixture>
{
    private async Task<JsonElement> Create(HttpClient client, string message, DateTime start, DateTime end)
    {
        var response = await client.PostAsJsonAsync("api/global-notifications/create",
            new { Message = message, StartShowing = start, EndShowing = end });
        var body = await response.Content.ReadFromJsonAsync<JsonElement>();
        Assert.True(body.GetProperty("success").GetBoolean(), body.ToString());
        return body.GetProperty("response");
    }

    private static async Task<string[]> Messages(HttpClient client, string route) =>
        (await client.GetFromJsonAsync<JsonElement>($"api/global-notifications/{route}"))
        .GetProperty("response").GetProperty("globalNotifications").EnumerateArray()
        .Select(n => n.GetProperty("message").GetString()!).ToArray();

    [Fact]
    public async Task A_notification_is_created_and_read_back_and_the_checker_deletes_the_expired_and_pushes_the_relevant()
    {
        var client = host.CreateClient();
        var now = DateTime.UtcNow;
        await Create(client, "maintenance tonight", now.AddHours(-1), now.AddHours(1));
        Assert.Contains("maintenance tonight", await Messages(client, "read-all"));
        Assert.Contains("maintenance tonight", await Messages(client, "read-all-relevant"));

        await Create(client, "expired", now.AddHours(-2), now.AddSeconds(-1));
        await Create(client, "starting soon", now.AddSeconds(10), now.AddHours(1));

        await using var hub = new HubConnectionBuilder()
            .WithUrl(new Uri(host.Server.BaseAddress, "hubs/monolith"), o =>
            {
                o.HttpMessageHandlerFactory = _ => host.Server.CreateHandler();
                o.Transports = HttpTransportType.LongPolling;
            })
            .Build();
        var pushed = new TaskCompletionSource<JsonElement>();
        hub.On<JsonElement>("ReceiveBecameRelevantGlobalNotification", n => pushed.TrySetResult(n));
        await hub.StartAsync();

        host.Services.GetServices<IHostedService>().OfType<GlobalNotificationCheckerService>().Single().OnHeartbeat(null!, null!);

        Assert.Equal("starting soon", (await pushed.Task.WaitAsync(TimeSpan.FromSeconds(10))).GetProperty("message").GetString());
        Assert.DoesNotContain("expired", await Messages(client, "read-all"));
    }
}

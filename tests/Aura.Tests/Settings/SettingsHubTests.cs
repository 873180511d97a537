using System.Text.Json;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.SignalR.Client;

namespace Aura.Tests.Settings;

/// <summary>A client joined to the settings hub receives what a settings change pushes.</summary>
[Collection("host")]
public class SettingsHubTests(HostFixture host) : SettingsApi(host)
{
    [Fact]
    public async Task A_client_joined_to_the_plastic_group_receives_a_plastic_name_change()
    {
        // The groups are named from the caller's claims: the dummy sign-in's empty company and user.
        (_company, _user) = (Guid.Empty, Guid.Empty);
        await EnsureDefaults();
        await using var hub = new HubConnectionBuilder()
            .WithUrl(new Uri(host.Server.BaseAddress, "hubs/settings"), o =>
            {
                o.HttpMessageHandlerFactory = _ => host.Server.CreateHandler();
                o.Transports = HttpTransportType.LongPolling;
            })
            .Build();
        var pushed = new TaskCompletionSource<string?>();
        hub.On<JsonElement, string, string?>("ReceiveUpdatePlasticName", (_, _, over) => pushed.TrySetResult(over));
        await hub.StartAsync();
        await hub.InvokeAsync("AddToPlasticGroup");

        await Post("Plastic/update-plastic-name", new { Id = Id(Plastic), Value = "Pushed" });
        Assert.Equal("Pushed", await pushed.Task.WaitAsync(TimeSpan.FromSeconds(10)));
    }
}

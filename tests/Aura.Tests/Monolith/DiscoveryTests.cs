using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Hosting;
using PrinterStandIn;

namespace Aura.Tests.Monolith;

/// <summary>
/// The host with discovery pointed at the printer stand-in on loopback (no multicast, no broadcast).
/// </summary>
public class DiscoveryFixture : HostFixture
{
    public PrinterDevice Printer { get; } = new(machineName: "bench printer");

    public DiscoveryFixture() => Printer.Start();

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        builder.UseSetting("NetworkDiscovery:SsdpEndpoint", $"127.0.0.1:{Printer.SsdpPort}");
    }

    protected override void Dispose(bool disposing)
    {
        Printer.Dispose();
        base.Dispose(disposing);
    }
}

public class DiscoveryTests(DiscoveryFixture host) : IClassFixture<DiscoveryFixture>
{
    [Fact]
    public async Task Discovery_finds_the_printer_and_streams_it()
    {
        var client = host.CreateClient();
        (await client.PostAsync("api/network/discovery/start?timeout=1", null)).EnsureSuccessStatusCode();

        JsonElement results = default;
        for (var i = 0; i < 40; i++)
        {
            await Task.Delay(250);
            results = await client.GetFromJsonAsync<JsonElement>("api/network/discovery/results");
            if (results.GetProperty("count").GetInt32() > 0 && !results.GetProperty("isDiscovering").GetBoolean()) break;
        }
        var device = results.GetProperty("devices")[0];
        Assert.Equal("127.0.0.1", device.GetProperty("ipAddress").GetString());
        Assert.Equal(host.Printer.HttpPort, device.GetProperty("port").GetInt32());
        Assert.Equal("bench printer", device.GetProperty("machineName").GetString());

        (await client.DeleteAsync("api/network/discovery/results")).EnsureSuccessStatusCode();
        var status = await client.GetFromJsonAsync<JsonElement>("api/network/discovery/status");
        Assert.Equal(0, status.GetProperty("deviceCount").GetInt32());

        var stream = await client.GetStringAsync("api/network/discovery/stream?timeout=1");
        Assert.Contains($"{host.Printer.HttpPort}", stream);
        Assert.Contains("complete", stream);
    }

    [Theory]
    [InlineData("port=0")]
    [InlineData("timeout=11")]
    public async Task Discovery_refuses_a_port_or_timeout_out_of_range(string query)
    {
        var response = await host.CreateClient().PostAsync($"api/network/discovery/start?{query}", null);
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
    }
}

/// <summary>
/// Discovery pointed at a responder that sends an answer without the marker and a malformed one
/// (no LOCATION, a line with no colon); /server/info is the printer stand-in's.
/// </summary>
public class MalformedAnswerFixture : DiscoveryFixture
{
    private readonly System.Net.Sockets.UdpClient _responder = new(new IPEndPoint(IPAddress.Loopback, 0));

    public MalformedAnswerFixture() => _ = Task.Run(async () =>
    {
        while (true)
        {
            var request = await _responder.ReceiveAsync();
            foreach (var answer in new[]
                     {
                         "HTTP/1.1 200 OK\r\nSERVER: Moonraker\r\nUSN: uuid:unmarked\r\n\r\n",
                         "HTTP/1.1 200 OK\r\nSERVER: Moonraker\r\nX-SPECIAL-MARKER: BELVEVIA3D\r\nno colon here\r\n: empty key\r\nUSN: uuid:malformed\r\n\r\n"
                     })
                await _responder.SendAsync(System.Text.Encoding.UTF8.GetBytes(answer), request.RemoteEndPoint);
        }
    });

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        builder.UseSetting("NetworkDiscovery:SsdpEndpoint", $"127.0.0.1:{((IPEndPoint)_responder.Client.LocalEndPoint!).Port}");
    }
}

public class MalformedAnswerTests(MalformedAnswerFixture host) : IClassFixture<MalformedAnswerFixture>
{
    [Fact]
    public async Task A_malformed_answer_is_probed_on_the_requested_port_and_an_unmarked_one_is_ignored()
    {
        var client = host.CreateClient();
        (await client.PostAsync($"api/network/discovery/start?timeout=1&port={host.Printer.HttpPort}", null)).EnsureSuccessStatusCode();
        JsonElement results = default;
        for (var i = 0; i < 40; i++)
        {
            await Task.Delay(250);
            results = await client.GetFromJsonAsync<JsonElement>("api/network/discovery/results");
            if (!results.GetProperty("isDiscovering").GetBoolean() && results.GetProperty("lastDiscoveryTime").ValueKind != JsonValueKind.Null) break;
        }
        var device = Assert.Single(results.GetProperty("devices").EnumerateArray());
        Assert.Equal("uuid:malformed", device.GetProperty("uuid").GetString());
        Assert.Equal(host.Printer.HttpPort, device.GetProperty("port").GetInt32());
    }
}

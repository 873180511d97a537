using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using PrinterConnector;

namespace Aura.Tests.Printing;

/// <summary>
/// The host with its bus on the loopback RabbitMQ (MessageBusSettings:Host), and the printer
/// connector stand-in on the same bus. The shipped data folder holds the local company and user the
/// sign-in stand-in names (empty ids) with their statistics.
/// </summary>
public class PrintingFixture : HostFixture, IAsyncLifetime
{
    private readonly IHost _connector = ConnectorHost.Build("127.0.0.1");

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        builder.UseSetting("MessageBusSettings:Host", "127.0.0.1");
    }

    public Task InitializeAsync() => _connector.StartAsync();

    public new async Task DisposeAsync()
    {
        await _connector.StopAsync();
        _connector.Dispose();
    }
}

[CollectionDefinition("printing")]
public class PrintingCollection : ICollectionFixture<PrintingFixture>;

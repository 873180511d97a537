using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;

namespace Aura.Tests;

/// <summary>
/// The real host, as HostFixture starts it, without checking at start that every controller can
/// be built: the GUI parts register all controllers as services, and some of the host's own
/// controllers need services that other parts register.
/// </summary>
public class GuiHostFixture : HostFixture
{
    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        builder.UseDefaultServiceProvider(options => options.ValidateOnBuild = false);
    }
}

[CollectionDefinition("gui-host")]
public class GuiHostCollection : ICollectionFixture<GuiHostFixture>;

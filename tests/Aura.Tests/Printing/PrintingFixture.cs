using Aura.Printing.Domain.Services.Entities;
using Aura.Printing.Infrastructure.Data;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using PrinterConnector;

namespace Aura.Tests.Printing;

/// <summary>
/// The host with its bus on the loopback RabbitMQ (MessageBusSettings:Host), and the printer
/// connector stand-in on the same bus. User.db is the shipped Monolith.db, and the local company and
/// user the sign-in stand-in names (empty ids) are there with their statistics.
/// </summary>
public class PrintingFixture : HostFixture, IAsyncLifetime
{
    private readonly IHost _connector = ConnectorHost.Build("127.0.0.1");

    public PrintingFixture()
    {
        // Until the start-up copy of AddSeparatedUserDataDatabases (006) is in the host.
        var database = Path.Combine(DataFolder, "Database");
        if (!File.Exists(Path.Combine(database, "User.db")))
            File.Copy(Path.Combine(database, "Monolith.db"), Path.Combine(database, "User.db"));
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        builder.UseSetting("MessageBusSettings:Host", "127.0.0.1");
    }

    public async Task InitializeAsync()
    {
        await _connector.StartAsync();
        using var scope = Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<PrintingDbContext>();
        if (await db.MonolithCompanies.AnyAsync(a => a.Id == Guid.Empty))
            return;
        // What the company and user created messages leave behind (CompanyServiceM, UserServiceM).
        await db.Database.ExecuteSqlRawAsync(
            "INSERT INTO MonolithCompanies (Id, Name) VALUES ({0}, 'local');" +
            "INSERT INTO MonolithUsers (Id, CompanyId, Email, FirstName, SecondName, Token, CloudUserId, RefreshToken, RoleLevel)" +
            " VALUES ({0}, {0}, 'local@example.com', 'Local', 'User', '', '', '', 0);", Guid.Empty);
        await scope.ServiceProvider.GetRequiredService<ICompanyStatServiceM>().CreateManyAsync([Guid.Empty]);
        await scope.ServiceProvider.GetRequiredService<ITotalPrintTimeByWeekDayCompanyStatServiceM>().CreateByIdsAsync([Guid.Empty]);
        await scope.ServiceProvider.GetRequiredService<IUserStatServiceM>().CreateManyAsync([(Guid.Empty, Guid.Empty)]);
    }

    public new async Task DisposeAsync()
    {
        await _connector.StopAsync();
        _connector.Dispose();
    }
}

[CollectionDefinition("printing")]
public class PrintingCollection : ICollectionFixture<PrintingFixture>;

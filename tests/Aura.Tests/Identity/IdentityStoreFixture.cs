using System.Security.Cryptography;
using Aura.Identity.Domain.Entities;
using Aura.Identity.Infrastructure.Data;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Npgsql;

namespace Aura.Tests.Identity;

/// <summary>
/// The cloud fixture plus the identity store: a fresh PostgreSQL database (server from
/// ConnectionStrings__IdentityDBConnect, else the local one) made from the shipped Identity.sql, with
/// one user whose reset code and login session have expired, a signing key for the local sign-in,
/// and the bus on the local RabbitMQ (run under flock /tmp/aura-bus.lock).
/// </summary>
public class IdentityStoreFixture : CloudFixture, IAsyncLifetime
{
    public string ConnectionString { get; }
    public Guid ExpiredUserId { get; } = Guid.NewGuid();
    public Guid ExpiredSessionId { get; } = Guid.NewGuid();
    private readonly string _keyPath;

    public IdentityStoreFixture()
    {
        ConnectionString = new NpgsqlConnectionStringBuilder(
            Environment.GetEnvironmentVariable("ConnectionStrings__IdentityDBConnect")
            ?? "Host=127.0.0.1;Username=postgres;Password=postgres")
        {
            Database = "aura_identity_" + Guid.NewGuid().ToString("N"),
        }.ConnectionString;
        using var db = Store();
        db.GetService<IRelationalDatabaseCreator>().Create();
        db.Database.ExecuteSqlRaw(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Identity.sql")));
        var company = new Company(Guid.NewGuid(), "expired", "", default, "", "", DateTime.UtcNow);
        db.Companies.Add(company);
        db.Users.Add(new User
        {
            Id = ExpiredUserId, CompanyId = company.Id, UserName = "old@example.com", Email = "old@example.com",
            ForgotPasswordCode = "123456", ForgotPasswordAskTime = DateTime.UtcNow.AddDays(-2),
            SecurityStamp = Guid.NewGuid().ToString(),
        });
        db.LoginSessions.Add(new LoginSession(ExpiredSessionId, ExpiredUserId, "old", "127.0.0.1",
            DateTime.UtcNow.AddDays(-60), DateTime.UtcNow.AddDays(-60)));
        db.SaveChanges();

        _keyPath = Path.Combine(DataFolder, "identity-key.pem");
        File.WriteAllText(_keyPath, RSA.Create(2048).ExportRSAPrivateKeyPem());
    }

    public AuthDbContext Store() =>
        new(new DbContextOptionsBuilder<AuthDbContext>().UseNpgsql(ConnectionString).Options);

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        builder.UseSetting("ConnectionStrings:IdentityDBConnect", ConnectionString);
        builder.UseSetting("MessageBusSettings:Host", "127.0.0.1");
        builder.UseSetting("AuthenticationSettings:KeySource", "ABSOLUTE_PATH");
        builder.UseSetting("AuthenticationSettings:PrivateKeyPath", _keyPath);
        builder.UseSetting("AuthenticationSettings:ExpirationSecondsToken", "3600");
        builder.UseSetting("AuthenticationSettings:ExpirationDaysRefreshToken", "30");
        builder.UseSetting("AuthenticationSettings:ForgotPasswordExpirationMinutes", "30");
    }

    public new async Task DisposeAsync()
    {
        await base.DisposeAsync();
        Dispose(); // the host first, so that no connection holds the database
        NpgsqlConnection.ClearAllPools();
        await using var db = Store();
        await db.Database.EnsureDeletedAsync();
    }
}

[CollectionDefinition("identity-store")]
public class IdentityStoreCollection : ICollectionFixture<IdentityStoreFixture>;

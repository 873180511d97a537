using Aura.Identity.Domain;
using Aura.Identity.Domain.Repositories;
using Aura.Identity.Domain.Services;
using Aura.Identity.Infrastructure.Data;
using Aura.Identity.Infrastructure.Repositories;
using Aura.Monolith.Domain.Services;
using Aura.Util;
using Aura.Util.Auth;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection.Extensions;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddControllers();

// Identity parts (001, 014, 016)
builder.Services.TryAddSingleton<ICancellationService, CancellationService>();
builder.Services.TryAddSingleton<IIdentityCloudSettingsConfigurationService, IdentityCloudSettingsConfigurationService>();
builder.Services.TryAddSingleton<ICloudSettingsConfigurationService, CloudSettingsConfigurationService>();
builder.Services.AddDbContext<PrintingDbContext>(options => options.UseSqlite(
    $"Data Source={Path.Combine(Environment.GetEnvironmentVariable("ELECTRON_USER_DATA")!, "Database", "User.db")};Cache=Shared"));
builder.Services.AddScoped<IMonolithUserRepository, MonolithUserRepository>();
builder.Services.AddScoped<IMonolithCompanyRepository, MonolithCompanyRepository>();
builder.Services.AddIdentityDomainDI();
builder.Services.AddMediatR(cfg => cfg.RegisterServicesFromAssemblyContaining<IIdentityCloudSettingsConfigurationService>());
builder.Services.AddAuthenticationDummy();
builder.Services.AddAuthorization();

var app = builder.Build();

app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();

app.Run();

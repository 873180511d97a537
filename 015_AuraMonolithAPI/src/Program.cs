using Aura.Monolith.API;
using Aura.Util.Auth;
using Aura.GUI.Web.Domain.Hub;
using Aura.GUI.Web.Infrastructure.Hub;
using Eyeshot.Utils;
using Aura.Identity.Domain;
using Aura.Identity.Domain.Repositories;
using Aura.Identity.Domain.Services;
using Aura.Identity.Infrastructure.Data;
using Aura.Identity.Infrastructure.Repositories;
using Aura.Monolith.Domain.Services;
using Aura.Util;
using Aura.Util.Services;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection.Extensions;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddAuthenticationDummy();
builder.Services.AddAuthorization();
builder.Services.AddSignalR();
builder.Services.AddControllers();
builder.Services.AddSwaggerGen(options =>
{
    options.SchemaFilter<EnumSchemaFilter>();
    options.OperationFilter<FormFileOperationFilter>();
    // Several parts name their request classes alike (ServiceUrlRequest in 014 and 015).
    options.CustomSchemaIds(type => type.FullName);
});

// GUI parts: open models (Eyeshot.Utils) and the GUI hub that carries its progress.
builder.Services.AddSignalR();
builder.Services.AddMediatR(cfg => cfg.RegisterServicesFromAssembly(typeof(Eyeshot.Utils.DependencyRegistration).Assembly));
builder.Services.TryAddSingleton<GUIHubConnectionStorage>();
builder.Services.TryAddSingleton<IGUIHubService, GUIHubService>();
builder.Services.AddEyeshotUtilControllers();
builder.Services.AddEyeshotServices();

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

// Monolith parts (004, 006, 019, 022): settings routes, network discovery.
builder.Services.Configure<Microsoft.AspNetCore.Mvc.MvcOptions>(options =>
    options.Conventions.Add(new Aura.Monolith.API.Controllers.Settings.SettingsRouteConvention()));
builder.Services.AddHttpClient("MoonrakerProbe", client => { client.Timeout = TimeSpan.FromSeconds(3); });
builder.Services.TryAddSingleton<IDeviceDiscoveryService, DeviceDiscoveryService>();

var app = builder.Build();

app.UseMiddleware<ResponseTimeMiddleware>();
app.UseSwagger();
app.UseSwaggerUI();
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
app.MapHub<GUIHub>("/hubs/gui");

app.Run();

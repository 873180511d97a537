using Aura.Monolith.API;
using Aura.Util.Auth;
using Aura.GUI.Web.Domain.Hub;
using Aura.GUI.Web.Infrastructure.Hub;
using Eyeshot.Utils;
using Aura.Identity.API;
using Aura.Identity.Domain;
using Aura.API.Contract.Internal.Identity;
using Aura.Identity.Domain.Services;
using Aura.Identity.Infrastructure;
using Aura.Identity.Infrastructure.Hub;
using Aura.Identity.Infrastructure.Services.BusConsumers;
using Aura.Monolith.Domain.Services;
using Aura.Util;
using Aura.Util.Services;
using MassTransit;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.EntityFrameworkCore;
using Aura.Printing.API;
using Aura.Printing.Domain;
using Aura.Printing.Infrastructure;
using Aura.Printing.Infrastructure.Hub;
using Aura.Util.Services.Files;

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

// Printing parts (007, 010, 020): controllers, handlers, services, queue and in-memory printers, hub; their bus below.
builder.Services.Configure<LocalFileServiceSettings>(builder.Configuration.GetSection("LocalFileServiceSettings"));
builder.Services.TryAddSingleton<IFileService, LocalFileService>();
builder.Services.AddDbContext<Aura.Printing.Infrastructure.Data.PrintingDbContext>(options => options.UseSqlite(
    $"Data Source={Path.Combine(Environment.GetEnvironmentVariable("ELECTRON_USER_DATA")!, "Database", "User.db")};Cache=Shared"));
builder.Services.AddMediatR(cfg => cfg.RegisterServicesFromAssembly(typeof(Aura.Printing.Domain.DependencyRegistration).Assembly));
builder.Services.AddPrintingControllers();
builder.Services.AddPrintingDomainDI();
builder.Services.AddPrintingServices()
    .AddScoped<Aura.Printing.Domain.Repositories.IPrinterRepository, Aura.Printing.Infrastructure.Repositories.PrinterRepository>()
    .AddScoped<Aura.Printing.Domain.Repositories.IPrinterModelRepository, Aura.Printing.Infrastructure.Repositories.PrinterModelRepository>();

// Monolith parts: MonolithDbContext over User.db, registered before AuthDbContext (whose
// constructor takes the non-generic options), as AddMonolithServices orders them.
builder.Services.AddDbContext<Aura.Monolith.Infrastructure.Data.MonolithDbContext>(options => options.UseSqlite(
    $"Data Source={Path.Combine(Environment.GetEnvironmentVariable("ELECTRON_USER_DATA")!, "Database", "User.db")};Cache=Shared"));

// Identity parts (001, 014, 016); the bus here until the monolith's registration brings its own
builder.Services.AddUtilDI();
builder.Services.AddIdentityServices(builder.Configuration);
builder.Services.TryAddSingleton<ICloudSettingsConfigurationService, CloudSettingsConfigurationService>();
builder.Services.AddIdentityDomainDI();
builder.Services.AddIdentityControllers();
builder.Services.AddMediatR(cfg => cfg.RegisterServicesFromAssemblyContaining<IIdentityCloudSettingsConfigurationService>());
builder.Services.AddMassTransit(x =>
{
    x.AddConsumer<GetNewUsersConsumer>();
    x.AddConsumer<GetNewCompaniesConsumer>();
    // The printing consumers and queues of AddMonolithServices (006), with the transport, until 006 builds.
    x.AddPrintingBus(builder.Configuration);
    x.AddRequestClient<GetNewUsers>();
    x.AddRequestClient<GetNewCompanies>();
});

// Monolith parts (004, 006, 019, 022): settings routes, network discovery.
builder.Services.Configure<Microsoft.AspNetCore.Mvc.MvcOptions>(options =>
    options.Conventions.Add(new Aura.Monolith.API.Controllers.Settings.SettingsRouteConvention()));
builder.Services.AddHttpClient("MoonrakerProbe", client => { client.Timeout = TimeSpan.FromSeconds(3); });
builder.Services.TryAddSingleton<IDeviceDiscoveryService, DeviceDiscoveryService>();
// Global notifications and the monolith hub, until AddMonolithServices and
// AddMonolithDomainDI build (they wait for the settings and project parts): the handlers of
// that one folder, the checker every 30 s.
builder.Services.AddMediatR(cfg =>
{
    cfg.RegisterServicesFromAssemblyContaining<Aura.Monolith.Domain.Handlers.GlobalNotifications.HandlerCreateGlobalNotification>();
    cfg.TypeEvaluator = type => type.Namespace == typeof(Aura.Monolith.Domain.Handlers.GlobalNotifications.HandlerCreateGlobalNotification).Namespace;
});
builder.Services.TryAddSingleton<IServiceForScoped, ServiceForScoped>();
builder.Services.TryAddSingleton<Aura.Monolith.Domain.Mappers.IGlobalNotificationMapper, Aura.Monolith.Domain.Mappers.GlobalNotificationMapper>();
builder.Services.TryAddScoped<Aura.Monolith.Domain.Repositories.IGlobalNotificationRepository, Aura.Monolith.Infrastructure.Repositories.GlobalNotificationRepository>();
builder.Services.TryAddScoped<Aura.Monolith.Domain.Services.Entities.IGlobalNotificationServiceM, Aura.Monolith.Domain.Services.Entities.GlobalNotificationServiceM>();
builder.Services.TryAddSingleton<Aura.Monolith.Infrastructure.Hub.MonolithHubConnectionStorage>();
builder.Services.TryAddScoped<Aura.Monolith.Domain.Hub.IMonolithHubService, Aura.Monolith.Infrastructure.Hub.MonolithHubService>();
builder.Services.TryAddScoped<Aura.Monolith.Infrastructure.Hub.MonolithHubService>();
builder.Services.AddHostedService<Aura.Monolith.Infrastructure.Services.GlobalNotificationCheckerService>();

var app = builder.Build();

app.UseMiddleware<ResponseTimeMiddleware>();
app.UseSwagger();
app.UseSwaggerUI();
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
app.MapHub<GUIHub>("/hubs/gui");
app.MapHub<IdentityHub>("/hubs/identity");
app.MapHub<Aura.Monolith.Infrastructure.Hub.MonolithHub>("/hubs/monolith");
app.MapHub<PrintingHub>("/hubs/printing");

app.Run();

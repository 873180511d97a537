using Aura.GUI.Web;
using Aura.GUI.Web.Domain;
using Aura.GUI.Web.Infrastructure.Hub;
using Aura.Identity.API;
using Aura.Identity.Infrastructure.Hub;
using Aura.Monolith.API;
using Aura.Monolith.API.Contract.Validation;
using Aura.Monolith.API.Controllers.Settings;
using Aura.Monolith.Domain;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Infrastructure;
using Aura.Monolith.Infrastructure.Hub;
using Aura.Monolith.Infrastructure.Services;
using Aura.Printing.API;
using Aura.Printing.Infrastructure.Hub;
using Aura.Util;
using Aura.Util.Auth;
using Eyeshot.Utils;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddMonolithServices(builder.Configuration);
builder.Services.AddMonolithDomainDI(); // with AddPrintingDomainDI and AddIdentityDomainDI
builder.Services.AddMonolithMappers();
builder.Services.AddUtilDI();
builder.Services.AddWebDomainRegistration();
builder.Services.AddEyeshotServices();
builder.Services.AddEyeshotUtilControllers();
builder.Services.AddIdentityControllers();
builder.Services.AddPrintingControllers();
builder.Services.AddAuraWebControllers().AddMonolithValidation();
builder.Services.Configure<Microsoft.AspNetCore.Mvc.MvcOptions>(options => options.Conventions.Add(new SettingsRouteConvention()));
// The contracts' reference types are optional in their bodies (the front end sends null for what it
// lacks), as they were before the solution turned nullable annotations on.
builder.Services.Configure<Microsoft.AspNetCore.Mvc.MvcOptions>(options => options.SuppressImplicitRequiredAttributeForNonNullableReferenceTypes = true);
builder.Services.AddMediatR(cfg => cfg.RegisterServicesFromAssemblies(
    typeof(Aura.Monolith.Domain.DependencyRegistration).Assembly,
    typeof(Aura.Printing.Domain.DependencyRegistration).Assembly,
    typeof(Aura.Identity.Domain.DependencyRegistration).Assembly,
    typeof(Aura.GUI.Web.Domain.DependencyRegistration).Assembly,
    typeof(Eyeshot.Utils.DependencyRegistration).Assembly));
builder.Services.AddSignalR();
// Until AddAuraWebServices (017), which AddMonolithServices calls, builds: its hub and limits.
builder.Services.AddSingleton<GUIHubConnectionStorage>().AddSingleton<Aura.GUI.Web.Domain.Hub.IGUIHubService, GUIHubService>()
    .AddSingleton<Aura.Models.Limits.CompositeLimits>().AddSingleton<Aura.Models.Limits.ExtruderCLimits>()
    .AddSingleton<Aura.Models.Limits.ExtruderPLimits>().AddSingleton<Aura.Models.Limits.PlasticLimits>()
    .AddSingleton<Aura.Models.Limits.PrinterLimits>().AddSingleton<Aura.Models.Limits.ProfileLimits>()
    .AddSingleton<Aura.Models.Limits.SlotLimits>();
builder.Services.AddSwaggerGen(options =>
{
    options.SchemaFilter<EnumSchemaFilter>();
    options.OperationFilter<FormFileOperationFilter>();
    // Several parts name their request classes alike (ServiceUrlRequest in 014 and 015).
    options.CustomSchemaIds(type => type.FullName);
});
builder.Services.AddAuthenticationDummy();
builder.Services.AddHostedService<SettingsMigrationService>();
builder.Services.AddHostedService<MonolithWarmUpper>();
builder.Services.AddHostedService<StartupProjectCacheCleanerService>();
builder.Services.AddHostedService<GlobalNotificationCheckerService>();

var app = builder.Build();

app.UseMiddleware<ResponseTimeMiddleware>();
app.UseSwagger();
app.UseSwaggerUI();
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
app.MapHub<MonolithHub>("/hubs/monolith");
app.MapHub<SettingsHub>("/hubs/settings");
app.MapHub<PrintingHub>("/hubs/printing");
app.MapHub<IdentityHub>("/hubs/identity");
app.MapHub<GUIHub>("/hubs/gui");

app.Run();

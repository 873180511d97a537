/*
 * Registers the monolith domain's services in a dependency-injection container and returns the
 * same collection so calls can be chained. It first pulls in the printing and identity domains'
 * registrations, then adds its own. Every service goes through TryAdd, which skips a type already
 * registered, so whichever registration comes first, from the host or from those two domain calls,
 * is kept.
 */
using Aura.Identity.Domain;
using Aura.Monolith.Domain.Services;
using Aura.Monolith.Domain.Services.Entities;
using Aura.Monolith.Domain.Services.SettingServices;
using Aura.Printing.Domain;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Aura.Monolith.Domain;

public static class DependencyRegistration
{
    public static IServiceCollection AddMonolithDomainDI(this IServiceCollection services)
    {
        // Writes a startup message to the console each time the method runs.
        Console.WriteLine("monolith服务AddMonolithDomainDI配置初始化");
        services.AddPrintingDomainDI();
        services.AddIdentityDomainDI();
        services.TryAddScoped<IProjectTemplateService, ProjectTemplateService>();
        // Any client requested by this name gets a three-second timeout.
        services.AddHttpClient(
            "MoonrakerProbe",
            client => { client.Timeout = TimeSpan.FromSeconds(3); });
        // Singleton: one instance is shared across all scopes for the container's lifetime, unlike
        // the scoped services around it.
        services.TryAddSingleton<IDeviceDiscoveryService, DeviceDiscoveryService>();
        services.TryAddScoped<ICompanyServiceM, CompanyServiceM>();
        services.TryAddScoped<IUserServiceM, UserServiceM>();
        services.TryAddScoped<IProjectService, ProjectService>();
        services.TryAddScoped<IMonolithBusServiceOutput, MonolithBusServiceOutput>();
        services.TryAddScoped<IGlobalNotificationServiceM, GlobalNotificationServiceM>();
        services.TryAddScoped<CompositeService>();
        services.TryAddScoped<ExtruderCService>();
        services.TryAddScoped<ExtruderPService>();
        services.TryAddScoped<PlasticService>();
        services.TryAddScoped<ProfileMaterialService>();
        services.TryAddScoped<ProfileGroupService>();
        services.TryAddScoped<PrinterPropertiesService>();
        services.TryAddScoped<ProfileService>();
        services.TryAddScoped<SlotService>();

        return services;
    }
}

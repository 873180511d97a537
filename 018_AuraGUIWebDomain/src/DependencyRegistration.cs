/*
 * Registers sixteen mapper types as singletons through an extension method, so each mapper is
 * built once and shared by every consumer resolved from the container. It returns the same
 * collection so further registrations can be chained.
 */
using Aura.Models.Mappers;
using Microsoft.Extensions.DependencyInjection;

namespace Aura.GUI.Web.Domain;

public static class DependencyRegistration
{
    public static IServiceCollection AddWebDomainRegistration(this IServiceCollection services)
    {
        // Register services here
        Console.WriteLine("monolith服务相关AddWebDomainRegistration配置初始化");
        // Order does not matter here: each AddSingleton only records a descriptor, and the
        // instance is created when it is first resolved.
        services.AddSingleton<CompositeMapper>();
        services.AddSingleton<ExtruderCMapper>();
        services.AddSingleton<ExtruderPMapper>();
        services.AddSingleton<PlasticMapper>();
        services.AddSingleton<PrinterMapper>();
        services.AddSingleton<SlotMapper>();
        services.AddSingleton<SlotExtruderMaterialMapper>();
        services.AddSingleton<ProfileMaterialMapper>();
        services.AddSingleton<ProfileMapper>();
        services.AddSingleton<SettingsSetMapper>();
        services.AddSingleton<SettingsSetTotalMapper>();
        services.AddSingleton<LayupRuleMapper>();
        services.AddSingleton<MaskPartMapper>();
        services.AddSingleton<PartMapper>();
        services.AddSingleton<ProjectDataMapper>();
        services.AddSingleton<ProjectMetaMapper>();
        return services;
    }
}

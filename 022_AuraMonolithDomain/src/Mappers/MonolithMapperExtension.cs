/*
 * Registers the monolith's mappers with the dependency injection container, after first pulling in
 * the printing mappers and the web domain registration.
 */
using Aura.GUI.Web.Domain;
using Aura.Models.Mappers;
using Aura.Printing.Domain.Mappers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Aura.Monolith.Domain.Mappers
{
    public static class MonolithMapperExtension
    {
        public static IServiceCollection AddMonolithMappers(this IServiceCollection services)
        {
            // Writes a line to standard output each time this method runs.
            Console.WriteLine($"monolith服务AddPrintingMappers配置初始化");

            services.AddPrintingMappers();
            services.AddWebDomainRegistration();

            // TryAdd registers only when no IGlobalNotificationMapper is present yet, so an
            // earlier registration, including one made by the two calls above, takes precedence
            // over this one.
            services.TryAddSingleton<IGlobalNotificationMapper, GlobalNotificationMapper>();

            // Each concrete mapper is added as a singleton, so one instance per container is
            // shared by all consumers. The mappers shown keep no state between calls.
            services
                .AddSingleton<CompositeMapper>()
                .AddSingleton<ExtruderCMapper>()
                .AddSingleton<ExtruderPMapper>()
                .AddSingleton<PlasticMapper>()
                .AddSingleton<PrinterPropertiesMapper>()
                .AddSingleton<SlotMapper>()
                .AddSingleton<SlotExtruderMaterialMapper>()
                .AddSingleton<ProfileMaterialMapper>()
                .AddSingleton<ProfileGroupMapper>()
                .AddSingleton<ProfileMapper>()
                .AddSingleton<SettingsSetMapper>()
                .AddSingleton<LayupRuleMapper>()
                .AddSingleton<MaskPartMapper>()
                .AddSingleton<PartMapper>()
                .AddSingleton<ProjectMapper>()
                .AddSingleton<ProjectDataMapper>()
                .AddSingleton<ProjectTemplateMapper>()
                .AddSingleton<SettingSetMapper>()
                .AddSingleton<SlotExtruderMaterialMapper>()
                ;

            // Returns the same collection so that registrations can be chained.
            return services;
        }
    }
}

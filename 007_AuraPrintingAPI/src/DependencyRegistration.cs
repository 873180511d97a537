/*
 * Registers the printing mappers, then adds MVC with this API's assembly loaded by name as an
 * application part, so its controllers are discovered and resolved from dependency injection.
 */
using System.Reflection;
using Aura.Printing.Domain.Mappers;
using Microsoft.Extensions.DependencyInjection;

namespace Aura.Printing.API
{
    public static class DependencyRegistration
    {
        public static IMvcBuilder AddPrintingControllers(this IServiceCollection services)
        {
            Console.WriteLine("monolith服务相关AddPrintingControllers配置初始化");
            services.AddPrintingMappers();

            Assembly assembly = Assembly.Load(assemblyString: "Aura.Printing.API");

            return services
            .AddMvc()
            .AddApplicationPart(assembly)
            .AddControllersAsServices();
        }
    }
}

/*
 * Adds MVC and registers the Aura.GUI.Web assembly as an application part, so its controllers are
 * discovered and resolved from the service container.
 */
using Microsoft.Extensions.DependencyInjection;
using System;

namespace Aura.GUI.Web
{
    public static class DependencyRegistration
    {
        public static IMvcBuilder AddAuraWebControllers(this IServiceCollection services)
        {
            Console.WriteLine("monolith服务相关AddAuraWebControllers配置初始化");
            var assembly = System.Reflection.Assembly.Load("Aura.GUI.Web");
            return services.AddMvc()
                .AddApplicationPart(assembly).AddControllersAsServices();
        }
    }
}

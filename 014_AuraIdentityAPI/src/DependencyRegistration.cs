/*
 * Loads the identity API assembly by name and adds it as an MVC application part, so its
 * controllers are found and built through dependency injection.
 */
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;

namespace Aura.Identity.API;

public static class DependencyRegistration
{
    public static IMvcBuilder AddIdentityControllers(this IServiceCollection services)
    {
        Console.WriteLine("monolith服务相关AddIdentityControllers配置初始化");
        var assembly=Assembly.Load("Aura.Identity.API");
        return services.AddMvc().AddApplicationPart(assembly).AddControllersAsServices();
    }
}

/*
 * Extension methods for wiring this library into a host's dependency injection container.
 * AddEyeshotServices registers the geometry loader as a scoped service only if no
 * IGeometryLoadService is already registered. AddEyeshotUtilControllers loads the assembly by name
 * so MVC discovers its controllers as an application part.
 */
using System.Reflection;
using Eyeshot.Utils.Services;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Eyeshot.Utils;

public static class DependencyRegistration
{
    public static IServiceCollection AddEyeshotServices(this IServiceCollection services)
    {
        services.TryAddScoped<IGeometryLoadService, GeometryLoadService>();
        
        return services;
    }
    
    public static IMvcCoreBuilder AddEyeshotUtilControllers(this IServiceCollection services)
    {
        var geomUtilAssembly = Assembly.Load("Eyeshot.Utils");
        return services
            .AddMvcCore()
            .AddApplicationPart(geomUtilAssembly)
            .AddControllersAsServices(); // if you need to allow DI into controllers
    }
}

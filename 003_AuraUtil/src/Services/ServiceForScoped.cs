/*
 * Resolves a required service of type T from whatever provider is passed, such as a scope's
 * provider.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace Aura.Util.Services;

public class ServiceForScoped : IServiceForScoped
{
    public T GetInstance<T>(IServiceProvider serviceProvider) => serviceProvider.GetRequiredService<T>();
}

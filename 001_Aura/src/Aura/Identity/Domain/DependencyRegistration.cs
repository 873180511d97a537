/*
 * Registers UserServiceM as IUserServiceM with scoped lifetime and returns the collection so
 * registration calls can chain.
 */
using Aura.Identity.Domain.Services.Entities;
using Microsoft.Extensions.DependencyInjection;

namespace Aura.Identity.Domain;

public static class DependencyRegistration
{
    public static IServiceCollection AddIdentityDomainDI(this IServiceCollection services)
    {
        services.AddScoped<IUserServiceM, UserServiceM>();

        return services;
    }
}

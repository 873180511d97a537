/*
 * Hooks FluentValidation into MVC model validation and registers every validator class found in
 * the assembly that holds this code, so new validators here need no extra registration.
 */
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using FluentValidation;
using FluentValidation.AspNetCore;

namespace Aura.Monolith.API.Contract.Validation;

public static class DependencyRegistration
{
	public static IMvcBuilder AddMonolithValidation(this IMvcBuilder builder)
	{
		builder.AddFluentValidation(configuration =>
        {
            configuration.RegisterValidatorsFromAssembly(Assembly.GetExecutingAssembly());
        });
        
        return builder;
	}
}

/*
 * Connects the contract's validators to the MVC pipeline at startup.
 */
using FluentValidation.AspNetCore;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;

namespace Aura.Identity.API.Contract.Validation;

public static class DependencyRegistration
{
    public static IMvcBuilder AddValidation(this IMvcBuilder builder)
    {
        // GetExecutingAssembly resolves to this contract assembly, so every AbstractValidator
        // defined here is registered and runs during model binding.
        builder.AddFluentValidation(configuration => configuration.RegisterValidatorsFromAssembly(Assembly.GetExecutingAssembly()));
        return builder;
    }
}

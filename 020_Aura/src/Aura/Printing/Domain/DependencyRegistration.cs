/*
 * Registers the printing domain's services on the dependency-injection container and returns the
 * same collection so calls can be chained. The configuration reader, material calculator and
 * print-data extractor are singletons. The other services are scoped, with one instance per scope.
 * Because each line uses TryAdd, an interface that already has a registration keeps it and this
 * one is skipped.
 */
using Aura.API.Contract;
using Aura.Printing.Domain.Services;
using Aura.Printing.Domain.Services.Entities;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Aura.Printing.Domain;

public static class DependencyRegistration
{
    public static IServiceCollection AddPrintingDomainDI(this IServiceCollection services)
    {
        // Writes a startup message to the console each time the method is called.
        Console.WriteLine("monolith服务AddPrintingDomainDI配置初始化");

        services.TryAddSingleton<IMonolithConfigurationService, MonolithConfigurationService>();
        services.TryAddSingleton<IMaterialConsumptionCalculator, MaterialConsumptionCalculator>();
        services.TryAddSingleton<IPrintDataExtractor, PrintDataExtractor>();


        // Scoped services here may safely depend on the singletons above, but not the reverse.
        services.TryAddScoped<IPrinterServiceM, PrinterServiceM>();
        services.TryAddScoped<ISourceServiceM, SourceServiceM>();
        services.TryAddScoped<IJobServiceM, JobServiceM>();
        services.TryAddScoped<IJobArchieveServiceM, JobArchieveServiceM>();
        services.TryAddScoped<ISourceGroupServiceM, SourceGroupServiceM>();
        services.TryAddScoped<IUserStatServiceM, UserStatServiceM>();
        services.TryAddScoped<IUserUnknownStatServiceM, UserUnknownStatServiceM>();
        services.TryAddScoped<ICompanyStatServiceM, CompanyStatServiceM>();
        services.TryAddScoped<IPrinterStatServiceM, PrinterStatServiceM>();

        services.TryAddScoped<IPrintingBusServiceOutput, PrintingBusServiceOutput>();
        services.TryAddScoped<IMaterialConsumptionCompanyStatServiceM, MaterialConsumptionCompanyStatServiceM>();
        services.TryAddScoped<IMaterialConsumptionPrinterStatServiceM, MaterialConsumptionPrinterStatServiceM>();
        services.TryAddScoped<ITotalPrintTimeByWeekDayCompanyStatServiceM,
            TotalPrintTimeByWeekDayCompanyStatServiceM>();

        return services;
    }
}

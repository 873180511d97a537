/*
 * Registers the printing module's services with the dependency injection container, and returns
 * the same collection so registrations can be chained. The queue service, the in-memory printer
 * state, the cancellation service and the hub connection storage are singletons, so each lives
 * once for the application. The repositories and the hub service are scoped, so each scope gets
 * its own instances. Singletons therefore resolve the repositories through a scope they create
 * themselves.
 */
using Aura.Printing.Domain.Hub;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services;
using Aura.Printing.Infrastructure.Hub;
using Aura.Printing.Infrastructure.Repositories;
using Aura.Printing.Infrastructure.Services;
using Aura.Util;
using Aura.Util.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Aura.Printing.Infrastructure;

/// <summary>
/// Class wich is used to register dependencies.
/// </summary>
public static class DependencyRegistration
{
    /// <summary>
    /// Register dependency services.
    /// </summary>
    /// <param name="services"></param>
    /// <returns></returns>
    public static IServiceCollection AddPrintingServices(this IServiceCollection services)
    {
        // TryAddSingleton skips a type that is already registered, so an earlier registration by
        // the host is kept rather than replaced.
        services.TryAddSingleton<Aura.Util.Services.CancellationService>();
        services.TryAddSingleton<IPrinterInMemoryService, PrinterInMemoryService>();
        services.TryAddSingleton<PrintQueueService>();
        services.TryAddSingleton<PrintingHubConnectionStorage>();

        // AddScoped always appends, so calling this method twice registers each repository twice;
        // the last registration wins when resolving a single instance.
        services.AddScoped<ITotalPrintTimeByWeekDayCompanyStatRepository, TotalPrintTimeByWeekDayCompanyStatRepository>();
        services.AddScoped<IMaterialConsumptionPrinterStatRepository, MaterialConsumptionPrinterStatRepository>();
        services.AddScoped<IMaterialConsumptionCompanyStatRepository, MaterialConsumptionCompanyStatRepository>();
        services.AddScoped<IPrinterStatRepository, PrinterStatRepository>();
        services.AddScoped<IUserUnknownStatRepository, UserUnknownStatRepository>();
        services.AddScoped<IUserStatArchieveRepository, UserStatArchieveRepository>();
        services.AddScoped<ICompanyStatRepository, CompanyStatRepository>();
        services.AddScoped<IUserSettingRepository, UserSettingRepository>();
        services.AddScoped<IUserStatRepository, UserStatRepository>();

        services.AddScoped<IMaterialConsumptionArchiveRepository, MaterialConsumptionArchiveRepository>();
        services.AddScoped<IMaterialConsumptionRepository, MaterialConsumptionRepository>();

        services.AddScoped<IMonolithCompanyRepository, MonolithCompanyRepository>();
        services.AddScoped<IMonolithUserRepository, MonolithUserRepository>();

        services.AddScoped<IJobArchieveRepository, JobArchieveRepository>();
        services.AddScoped<IJobRepository, JobRepository>();
        services.AddScoped<ISourceRepository, SourceRepository>();
        services.AddScoped<ISourceGroupRepository, SourceGroupRepository>();

        // These are two separate registrations, so within one scope the interface and the concrete
        // type resolve to two different instances.
        services.AddScoped<IPrintingHubService, PrintingHubService>();
        services.AddScoped<PrintingHubService>();

        return services;
    }
}

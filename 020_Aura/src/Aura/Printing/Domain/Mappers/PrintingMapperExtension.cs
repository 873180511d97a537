/*
 * Registers every mapper of the printing domain in the dependency-injection container so that
 * handlers can receive them through their constructors. Each mapper is a singleton, so one
 * instance serves every handler and request for the life of the container. Calling this method
 * more than once is harmless.
 */
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Aura.Printing.Domain.Mappers
{
    public static class PrintingMapperExtension
    {
        public static IServiceCollection AddPrintingMappers(this IServiceCollection services)
        {
            // TryAddSingleton adds a registration only when no service of that interface is
            // already registered. A mapper registered earlier, for example in a test, is therefore
            // kept.
            services.TryAddSingleton<IPrinterMapper, PrinterMapper>();
            services.TryAddSingleton<IPrinterModelMapper, PrinterModelMapper>();
            services.TryAddSingleton<ISourceGroupMapper, SourceGroupMapper>();
            services.TryAddSingleton<ISourceMapper, SourceMapper>();
            services.TryAddSingleton<IJobMapper, JobMapper>();
            services.TryAddSingleton<IJobArchieveMapper, JobArchieveMapper>();

            services.TryAddSingleton<IUserStatMapper, UserStatMapper>();
            services.TryAddSingleton<ICompanyStatMapper, CompanyStatMapper>();
            services.TryAddSingleton<IPrinterStatMapper, PrinterStatMapper>();

            services.TryAddSingleton<IMaterialConsumptionCompanyStatMapper, MaterialConsumptionCompanyStatMapper>();
            services.TryAddSingleton<IMaterialConsumptionPrinterStatMapper, MaterialConsumptionPrinterStatMapper>();

            services.TryAddSingleton<ITotalPrintTimeByWeekDayCompanyStatMapper, TotalPrintTimeByWeekDayCompanyStatMapper>();
            services.TryAddSingleton<IMaterialConsumptionArchiveMapper, MaterialConsumptionArchiveMapper>();




            // The collection is returned so that further registrations can be chained onto this
            // call.
            return services;
        }
    }
}

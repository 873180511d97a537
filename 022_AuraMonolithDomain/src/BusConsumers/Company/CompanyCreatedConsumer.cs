/*
 * Handles the CompanyCreated bus message by creating the local company from the message's id and
 * name, then ensuring that company's default settings exist. The steps are awaited in order, so if
 * the create call throws, the default settings step is never reached.
 */
using System.Threading.Tasks;
using Aura.API.Contract.Internal.Identity;
using Aura.Monolith.Domain.Services.Entities;
using Aura.Monolith.Domain.Services.SettingServices;
using MassTransit;

namespace Aura.Monolith.Domain.BusConsumers.Company;

public class CompanyCreatedConsumer : IConsumer<CompanyCreated>
{
    private readonly ICompanyServiceM _companyService;
    private readonly IDefaultSettingService _defaultSettingService;

    public CompanyCreatedConsumer(ICompanyServiceM companyService, IDefaultSettingService defaultSettingService)
    {
        _companyService = companyService;
        _defaultSettingService = defaultSettingService;
    }

    public async Task Consume(ConsumeContext<CompanyCreated> context)
    {
        var createCompanyData = new CreateCompanyData(context.Message.Id, context.Message.Name);
        await _companyService.CreateAsync(createCompanyData);
        await _defaultSettingService.EnsureCompanyDefaultsAsync(context.Message.Id);
    }
}

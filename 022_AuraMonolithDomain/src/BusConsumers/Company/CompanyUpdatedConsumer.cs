/*
 * Handles the CompanyUpdated bus message by copying its id and name into UpdateCompanyData and
 * awaiting the company service's update. Unlike the create handler, it does not touch default
 * settings.
 */
using System.Threading.Tasks;
using Aura.API.Contract.Internal.Identity;
using Aura.Monolith.Domain.Services.Entities;
using MassTransit;

namespace Aura.Monolith.Domain.BusConsumers.Company;

public class CompanyUpdatedConsumer : IConsumer<CompanyUpdated>
{
    private readonly ICompanyServiceM _companyService;

    public CompanyUpdatedConsumer(ICompanyServiceM companyService)
    {
        _companyService = companyService;
    }

    public async Task Consume(ConsumeContext<CompanyUpdated> context)
    {
        var updateCompanyData = new UpdateCompanyData(context.Message.Id, context.Message.Name);
        await _companyService.UpdateAsync(updateCompanyData);
    }
}

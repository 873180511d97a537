/*
 * Handles the CompanyDeleted bus message by passing only its company id to the company service's
 * delete call; no other message field is read.
 */
using System.Threading.Tasks;
using Aura.API.Contract.Internal.Identity;
using Aura.Monolith.Domain.Services.Entities;
using MassTransit;

namespace Aura.Monolith.Domain.BusConsumers.Company;

public class CompanyDeletedConsumer : IConsumer<CompanyDeleted>
{
    private readonly ICompanyServiceM _companyService;

    public CompanyDeletedConsumer(ICompanyServiceM companyService)
    {
        _companyService = companyService;
    }

    public async Task Consume(ConsumeContext<CompanyDeleted> context)
    {
        await _companyService.DeleteAsync(context.Message.Id);
    }
}

/*
 * Answers a GetNewCompanies request by checking the caller's Exists list against the company
 * store. Companies from ReadExceptsAsync go back as New, mapped to bus records, and whatever
 * ReadExcessAsync returns goes back as Old. Either part stays null when its read is not ok or
 * comes back empty, and a reply is sent even when both are null.
 */
using Aura.API.Contract.Internal.Identity;
using Aura.Identity.Domain.Entities;
using Aura.Identity.Domain.Repositories;
using Aura.Util;
using MassTransit;
using System;

namespace Aura.Identity.Infrastructure.Services.BusConsumers;

public class GetNewCompaniesConsumer : IConsumer<GetNewCompanies>
{
    private readonly ICompanyRepository _companyRepository;

    public GetNewCompaniesConsumer(ICompanyRepository companyRepository)
    {
        _companyRepository = companyRepository;
    }

    public async Task Consume(ConsumeContext<GetNewCompanies> context)
    {
        var resultExcepts = await _companyRepository.ReadExceptsAsync(context.Message.Exists);
        var resultExcess = await _companyRepository.ReadExcessAsync(context.Message.Exists);

        var response = new CompanyChangesResponse(null, null);
        if (resultExcepts.IsOk() && resultExcepts.Payload!= null && resultExcepts.Payload.Any())
        {
            // The Country enum is sent as its int value.
            response.New = resultExcepts.Payload.Select(a => new BusResponseCompany(a.Id, a.Name, (int)a.Country, a.Address, a.Email)).ToArray();
            
        }

        if (resultExcess.IsOk() && resultExcess.Payload != null && resultExcess.Payload.Any())
        {
            response.Old = resultExcess.Payload.ToArray();
        }

        await context.RespondAsync(response);
    }
}

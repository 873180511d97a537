/*
 * Coordinates creating, renaming, updating and deleting companies. Each write goes to the company
 * repository first, and only a successful result with a non-null payload is then reported to the
 * hub service and, without awaiting, to the bus service. Deleting a company first deletes each of
 * its users through the user service, then the company itself. A name change is checked for
 * uniqueness before the entity is changed and saved. All bus calls use the token held by the
 * cancellation service.
 */
using System.Diagnostics.CodeAnalysis;
using Aura.Identity.Domain.Entities;
using Aura.Identity.API.Contract;
using Aura.Identity.Domain.Repositories;
using Aura.Identity.Domain.Hub;
using Aura.Util;
using Aura.Util.Auth;

namespace Aura.Identity.Domain.Services;

public record CreateCompanyData(string Name, string? Description, Countries Country, string? Address, string? Email);

public record UpdateCompanyData(
    Company Company,
    string? NewName,
    string? NewAddress,
    string? NewEmail,
    string? NewDescription,
    Countries? NewCountry
);

public class CompanyServiceI : ICompanyServiceI
{
    private readonly ICompanyRepository _companyRepository;
    private readonly IUserRepository _userRepository;
    private readonly IIdentityBusService _identityBusService;
    private readonly IIdentityHubService _hubService;
    private readonly IUserServiceI _userService;
    private readonly ICancellationService _cancellationService;
    /// <summary>
    /// Read on each use, so every bus call gets whatever token the cancellation service holds at
    /// that moment.
    /// </summary>
    private CancellationToken _cancellationToken => _cancellationService.CancellationToken;

    public CompanyServiceI(
        ICompanyRepository companyRepository,
        IUserRepository userRepository,
        IIdentityBusService identityBusService,
        IIdentityHubService hubService,
        IUserServiceI userService,
        ICancellationService cancellationService
    )
    {
        _companyRepository = companyRepository;
        _userRepository = userRepository;
        _identityBusService = identityBusService;
        _hubService = hubService;
        _userService = userService;
        _cancellationService = cancellationService;
    }

    public async Task<RequestResult<Company>> CreateAsync(CreateCompanyData data)
    {
        var result = await _companyRepository.CreateAsync(data.Name, data.Description, data.Country, data.Address, data.Email);
        // On failure or a null payload the repository result is returned as is, and no
        // notifications are sent.
        if (!result.IsOk() || result.Payload == null) return result;

        _hubService.OnCreateCompany(result.Payload);
        // The task is discarded rather than awaited, so the method returns before the bus call
        // completes.
        _ = _identityBusService.OnCreateCompanyAsync(result.Payload, _cancellationToken);

        return result;
    }

    public async Task<RequestResult<Company>> DeleteAsync(Guid companyId)
    {
        var company = await _companyRepository.ReadByIdAsync(companyId, false);
        if (!company.IsOk() || company.Payload == null) return company;

        // Users are removed before the company, but if reading them fails or finds none, the
        // company deletion still goes ahead.
        var users = await _userRepository.ReadAllByCompanyId(companyId, null, null, false);
        if (users.IsOk() && users.Payload != null && users.Payload.Any())
        {
            var usersData = users.Payload.Select(user => new DeleteUserData(user.Id, company.Payload));
            var usersDataList = usersData.ToList();
            // Each user deletion is awaited in turn and its result ignored, so a failed user
            // deletion does not stop the company deletion.
            foreach (var userData in usersDataList)
                _ = await _userService.DeleteAsync(userData);
        }

        var result = await _companyRepository.DeleteCompany(companyId);
        if (!result.IsOk() || result.Payload == null) return result;

        _hubService.OnDeleteCompany(result.Payload);
        _ = _identityBusService.OnDeleteCompanyAsync(result.Payload, _cancellationToken);

        return result;
    }

    public virtual async Task<RequestResult<Company>> UpdateNamingAsync(UpdateCompanyData data)
    {
        // The lookup runs only when a new name is given and differs from the current one; renaming
        // to the same name skips it.
        if (data.NewName != null && data.Company.Name != data.NewName)
        {
            var company_compare = await _companyRepository.ReadCompanyByName(data.NewName, false);

            // A successful lookup means another company already has this name, so the method
            // returns the error before any field is changed.
            if (company_compare.IsOk())
                return new RequestResult<Company>(DbRequestStatus.ErrDifferentUsers, null, Identity_Errors.HasSameNameCompany);

            data.Company.Name = data.NewName;
        }

        // Null means leave unchanged; each given value is written onto the passed Company instance
        // before it is saved.
        if (data.NewAddress != null)
            data.Company.Address = data.NewAddress;

        if (data.NewDescription!= null)
            data.Company.Description = data.NewDescription;

        if (data.NewCountry!= null)
            data.Company.Country = data.NewCountry.Value;

        if (data.NewEmail!= null)
            data.Company.Email = data.NewEmail;
        
        return await UpdateAsync(data.Company);
    }

    public virtual async Task<RequestResult<Company>> UpdateAsync(Company company)
    {
        var result = await _companyRepository.UpdateCompany(company);

        if (!result.IsOk() || result.Payload == null) return result;

        _hubService.OnUpdateCompany(result.Payload);
        // The bus is given the passed company, while the hub above gets the repository's payload.
        _ = _identityBusService.OnUpdateCompanyAsync(company, _cancellationToken);

        return result;
    }
}

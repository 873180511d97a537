/*
 * Returns the ids of a user and its company, creating both only when no user exists yet. Handle
 * first asks the user service for a first user, and if one is found it returns success with that
 * user's id and company id. Otherwise it creates a company, applies company defaults, creates a
 * user in that company, applies user defaults, and returns the new pair. Any exception becomes a
 * failed response carrying the exception message.
 */
using MediatR;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.API.Contract.Responses.Project;
using Aura.Monolith.Domain.Services;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Services.Entities;
using Aura.Monolith.Domain.Services.SettingServices;

namespace Aura.Monolith.Domain.Handlers.Project;

public class CreateCompanyUserHandler
    : IRequestHandler<CreateCompanyUserRequest, BaseResponse<CreateMonolithUserResponse>>
{
    /// <summary>
    /// Each property returns its own name as a string, so PrivateNames._projectService yields
    /// "_projectService", the same text as the handler member of that name.
    /// </summary>
    public static class PrivateNames
    {
        public static string _projectService => nameof(_projectService);
        public static string _projectRepository => nameof(_projectRepository);
        public static string _projectMapper => nameof(_projectMapper);
    }

    protected virtual IProjectService _projectService { get; }
    protected virtual IProjectRepository _projectRepository { get; }
    protected virtual ProjectMapper _projectMapper { get; }
    private readonly ICompanyServiceM _companyService;
    private readonly IUserServiceM _userService;
    private readonly IDefaultSettingService _defaultSettingService;

    /// <summary>
    /// Leaves every dependency unset and can only be called by derived classes.
    /// </summary>
    protected CreateCompanyUserHandler() {}

    public CreateCompanyUserHandler(IProjectService projectService, IProjectRepository projectRepository, ICompanyServiceM companyService, IUserServiceM userService, IDefaultSettingService defaultSettingService)
    {
        _projectService = projectService;
        _projectRepository = projectRepository;
        _companyService = companyService;
        _userService = userService;
        _defaultSettingService = defaultSettingService;
    }

    public async Task<BaseResponse<CreateMonolithUserResponse>> Handle(CreateCompanyUserRequest request, CancellationToken cancellationToken)
    {
        try
        {
            var foundForSecondTimeUserResult = await _userService.ReadFirstUserAsync();

            // Once any user exists, the request's company name, email and names are never read. A
            // second call with different values returns the ids found by the first lookup.
            if (foundForSecondTimeUserResult.IsOk() == true)
            {
                return new BaseResponse<CreateMonolithUserResponse>(true, new CreateMonolithUserResponse(foundForSecondTimeUserResult.Payload!.Id, foundForSecondTimeUserResult.Payload!.CompanyId));
            }

            // Converting a new Guid to a string and back yields a fresh random id. It is made
            // before creation so the same value can go to the company, the user and the response.
            var companyId = Guid.Parse(Guid.NewGuid().ToString());
            var createCompanyData = new CreateCompanyData(companyId, request.companyName);
            var createCompanyResult = await _companyService.CreateAsync(createCompanyData);
            if (createCompanyResult.IsOk() != true)
            {
                return new BaseResponse<CreateMonolithUserResponse>(false, null, errorMessage: "Company creation failed.");
            }
            // Runs only after company creation reported ok, so the defaults are applied to a
            // company id that was just created.
            await _defaultSettingService.EnsureCompanyDefaultsAsync(companyId);

            var userId = Guid.Parse(Guid.NewGuid().ToString());
            var createUserdata = new CreateUserData(userId, companyId, request.email, request.firstName, request.secondName, 1);
            var createUserResult = await _userService.CreateAsync(createUserdata);
            if (createUserResult.IsOk() != true)
            {
                return new BaseResponse<CreateMonolithUserResponse>(false, null, errorMessage: "User creation failed.");
            }
            // Both ids are known here, so user defaults are applied under the new company before
            // the pair is returned.
            await _defaultSettingService.EnsureUserDefaultsAsync(companyId, userId);

            return new BaseResponse<CreateMonolithUserResponse>(true, new CreateMonolithUserResponse(userId, companyId));
        }
        catch (Exception ex)
        {
            // Writes the message to standard output and passes the same text back as the error
            // message of the failed response.
            System.Console.WriteLine("CreateCompanyUserHandler exception: " + ex.Message);
            return new BaseResponse<CreateMonolithUserResponse>(false, null, errorMessage: ex.Message);
        }
    }
}

/*
 * Creates a project for a company and user, then records it in that user's project index as a
 * temporary entry. Handle asks the project service to create the project from the request's
 * company, user, project name and printer id, and maps the payload to an OpenProjectResponse. It
 * then resolves the thumbnail, project JSON and 3MF paths for that user and project, builds an
 * index item from them and upserts it before returning the mapped project.
 */
using MediatR;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.API.Contract.Responses.Project;
using Aura.Monolith.Domain.Services;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Services.ProjectStorage;

namespace Aura.Monolith.Domain.Handlers.Project;

public class CreateProjectHandler
    : IRequestHandler<CreateProjectRequestInner, BaseResponse<OpenProjectResponse>>
{
    /// <summary>
    /// Each property returns its own name, for example PrivateNames._projectFileStore yields
    /// "_projectFileStore".
    /// </summary>
    public static class PrivateNames
    {
        public static string _projectService => nameof(_projectService);
        public static string _projectMapper => nameof(_projectMapper);
        public static string _projectFileStore => nameof(_projectFileStore);
    }

    protected virtual IProjectService _projectService { get; }
    protected virtual ProjectMapper _projectMapper { get; }
    protected virtual IProjectFileStore _projectFileStore { get; }

    /// <summary>
    /// Leaves every dependency unset and can only be called by derived classes.
    /// </summary>
    protected CreateProjectHandler() {}

    public CreateProjectHandler(IProjectService projectService, ProjectMapper projectMapper, IProjectFileStore projectFileStore)
    {
        _projectService = projectService;
        _projectMapper = projectMapper;
        _projectFileStore = projectFileStore;
    }

    public async Task<BaseResponse<OpenProjectResponse>> Handle(CreateProjectRequestInner request, CancellationToken cancellationToken)
    {
        try
        {
            var result = await _projectService.CreateProjectAsync(request.CompanyId, request.UserId, request.Outer.ProjectName, request.Outer.PrinterId);
            // When the service result is not ok, control skips to the final return, which reports
            // failure without an error message.
            if (result.IsOk() == true)
            {
                var mapped = _projectMapper.Map(result.Payload!, false);
                // The three paths are looked up with the mapped ProjectId, so mapping has to
                // happen before these calls.
                var thumbnailPath = await _projectFileStore.GetThumbnailPathAsync(request.UserId, mapped.ProjectId, cancellationToken);
                var projectJsonPath = await _projectFileStore.GetProjectJsonPathAsync(request.UserId, mapped.ProjectId, cancellationToken);
                var project3MfPath = await _projectFileStore.GetProject3MfPathAsync(request.UserId, mapped.ProjectId, cancellationToken);
                var idxItem = ProjectIndexItem.FromProject(mapped, isTemp: true, thumbnailPath, projectJsonPath, project3MfPath);
                await _projectFileStore.UpsertIndexItemAsync(request.UserId, idxItem, cancellationToken);
                return new BaseResponse<OpenProjectResponse>(true, mapped);
            }
        }
        catch (Exception ex)
        {
            // An exception from any step ends here, including one from the file store calls after
            // the project service already returned ok.
            System.Console.WriteLine("CreateProject exception: " + ex.Message);
            return new BaseResponse<OpenProjectResponse>(false, null, errorMessage: ex.Message);
        }

        return new BaseResponse<OpenProjectResponse>(false, null);
    }
}

namespace Aura.Monolith.Domain.Handlers.Project;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Services;
using Aura.Monolith.Domain.Services.ProjectStorage;
using Aura.Util;
using MediatR;

/// <summary>
/// Renames a project through the repository, and in the user's project index.
/// </summary>
public class UpdateProjectNameHandler : IRequestHandler<UpdateProjectNameRequest, BaseResponse>
{
    private readonly IProjectRepository _projectRepository;
    private readonly IProjectService _projectService;
    private readonly ProjectMapper _projectMapper;
    private readonly IProjectFileStore _projectFileStore;

    public UpdateProjectNameHandler(IProjectRepository projectRepository, IProjectService projectService, ProjectMapper projectMapper,
        IProjectFileStore projectFileStore)
    {
        _projectRepository = projectRepository;
        _projectService = projectService;
        _projectMapper = projectMapper;
        _projectFileStore = projectFileStore;
    }

    public async Task<BaseResponse> Handle(UpdateProjectNameRequest request, CancellationToken cancellationToken)
    {
        var result = await _projectRepository.UpdateProjectNameByIdAsync(request.ProjectId, request.ProjectName, cancellationToken);
        if (result.IsOk() && result.Payload)
        {
            await SaveProjectHandler.UpdateIndexItemAsync(_projectService, _projectMapper, _projectFileStore, request.ProjectId, cancellationToken);
        }
        return new BaseResponse(result.IsOk());
    }
}

namespace Aura.Monolith.Domain.Handlers.Project;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.Domain.Repositories;
using Aura.Util;
using MediatR;

/// <summary>
/// Renames a project through the repository.
/// </summary>
public class UpdateProjectNameHandler : IRequestHandler<UpdateProjectNameRequest, BaseResponse>
{
    private readonly IProjectRepository _projectRepository;

    public UpdateProjectNameHandler(IProjectRepository projectRepository)
    {
        _projectRepository = projectRepository;
    }

    public async Task<BaseResponse> Handle(UpdateProjectNameRequest request, CancellationToken cancellationToken)
    {
        var result = await _projectRepository.UpdateProjectNameByIdAsync(request.ProjectId, request.ProjectName, cancellationToken);
        return new BaseResponse(result.IsOk());
    }
}

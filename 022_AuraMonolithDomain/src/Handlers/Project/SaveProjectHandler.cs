namespace Aura.Monolith.Domain.Handlers.Project;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Services;
using Aura.Util;
using MediatR;

/// <summary>
/// Saves a project: the request mapped by ProjectMapper, stored by ProjectService.
/// </summary>
public class SaveProjectHandler : IRequestHandler<SaveProjectRequestInner, BaseResponse>
{
    private readonly IProjectService _projectService;
    private readonly ProjectMapper _projectMapper;

    public SaveProjectHandler(IProjectService projectService, ProjectMapper projectMapper)
    {
        _projectService = projectService;
        _projectMapper = projectMapper;
    }

    public async Task<BaseResponse> Handle(SaveProjectRequestInner request, CancellationToken cancellationToken)
    {
        try
        {
            var result = await _projectService.SaveProjectAsync(await _projectMapper.MapAsync(request));
            return new BaseResponse(result.IsOk());
        }
        catch (Exception ex)
        {
            Console.WriteLine($"SaveProjectHandler exception: {ex.Message}");
            return new BaseResponse(false, errorMessage: ex.Message);
        }
    }
}

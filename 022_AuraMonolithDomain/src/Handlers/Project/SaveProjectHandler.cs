namespace Aura.Monolith.Domain.Handlers.Project;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Services;
using Aura.Monolith.Domain.Services.ProjectStorage;
using Aura.Util;
using MediatR;

/// <summary>
/// Saves a project: the request mapped by ProjectMapper, stored by ProjectService; the user's
/// project index then lists it as create-project recorded it, no longer temporary.
/// </summary>
public class SaveProjectHandler : IRequestHandler<SaveProjectRequestInner, BaseResponse>
{
    private readonly IProjectService _projectService;
    private readonly ProjectMapper _projectMapper;
    private readonly IProjectFileStore _projectFileStore;

    public SaveProjectHandler(IProjectService projectService, ProjectMapper projectMapper, IProjectFileStore projectFileStore)
    {
        _projectService = projectService;
        _projectMapper = projectMapper;
        _projectFileStore = projectFileStore;
    }

    public async Task<BaseResponse> Handle(SaveProjectRequestInner request, CancellationToken cancellationToken)
    {
        try
        {
            var result = await _projectService.SaveProjectAsync(await _projectMapper.MapAsync(request));
            if (result.IsOk())
            {
                await UpdateIndexItemAsync(_projectService, _projectMapper, _projectFileStore, request.Outer.ProjectId, cancellationToken);
            }
            return new BaseResponse(result.IsOk());
        }
        catch (Exception ex)
        {
            Console.WriteLine($"SaveProjectHandler exception: {ex.Message}");
            return new BaseResponse(false, errorMessage: ex.Message);
        }
    }

    /// <summary>
    /// Rewrites the project's index entry from the stored project, with the paths create-project
    /// gives it; temporary as long as the project is.
    /// </summary>
    internal static async Task UpdateIndexItemAsync(IProjectService projectService, ProjectMapper projectMapper,
        IProjectFileStore projectFileStore, Guid projectId, CancellationToken cancellationToken)
    {
        var stored = await projectService.OpenProjectAsync(projectId);
        if (!stored.IsOk() || stored.Payload == null) return;
        var mapped = projectMapper.Map(stored.Payload, false);
        var userId = stored.Payload.UserId;
        var indexItem = ProjectIndexItem.FromProject(mapped, stored.Payload.IsTemp == 1,
            await projectFileStore.GetThumbnailPathAsync(userId, projectId, cancellationToken),
            await projectFileStore.GetProjectJsonPathAsync(userId, projectId, cancellationToken),
            await projectFileStore.GetProject3MfPathAsync(userId, projectId, cancellationToken));
        // The index is the file-side record of the last slicing time (JsonProjectRepository keeps it so too).
        indexItem.LastSlicingDateTime = stored.Payload.LastSlicingDateTime;
        await projectFileStore.UpsertIndexItemAsync(userId, indexItem, cancellationToken);
    }
}

/*
 * Stores a new thumbnail for a project by forwarding the project id and the request's Thumbnail256
 * value to the project repository's UpdateProjectThumbnailByIdAsync. The result is reduced to a
 * success flag. Any exception is logged and turned into a failed response carrying its message.
 */
namespace Aura.Monolith.Domain.Handlers.Project;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Services;
using Aura.Util;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;

public class UpdateProjectThumbnailHandler : IRequestHandler<UpdateProjectThumbnail, BaseResponse>
{
    /// <summary>
    /// Dependencies are protected virtual get-only properties, open to override in a subclass.
    /// </summary>
    protected virtual IProjectService _projectService { get; }
    protected virtual IProjectRepository _projectRepository { get; }
    protected virtual ProjectMapper _projectMapper { get; }

    /// <summary>
    /// Leaves all dependencies null; derived types using it provide them through overrides.
    /// </summary>
    protected UpdateProjectThumbnailHandler() { }

    public UpdateProjectThumbnailHandler(
        IProjectService projectService,
        IProjectRepository projectRepository,
        ProjectMapper projectMapper)
    {
        _projectService = projectService;
        _projectRepository = projectRepository;
        _projectMapper = projectMapper;
    }

    public async Task<BaseResponse> Handle(UpdateProjectThumbnail request, CancellationToken cancellationToken)
    {
        try
        {
            // The thumbnail is passed through without mapping or validation, and the request's
            // cancellation token goes with it.
            var result = await _projectRepository.UpdateProjectThumbnailByIdAsync(request.ProjectId, request.Thumbnail256, cancellationToken);
            // Success is just whether the repository result is OK.
            return new BaseResponse(result.IsOk());
        }
        catch (Exception ex)
        {
            Console.WriteLine($"UpdateProjectThumbnailHandler exception: {ex.Message}");
            return new BaseResponse(false, errorMessage: ex.Message);
        }
    }

    /// <summary>
    /// Exposes the protected property names as nameof strings that follow renames.
    /// </summary>
    public static class PrivateNames
    {
        public static string _projectService => nameof(_projectService);
        public static string _projectRepository => nameof(_projectRepository);
        public static string _projectMapper => nameof(_projectMapper);
    }
}

/*
 * Sets a project's slot extruder materials. The project id, the request's material list, its
 * profile group id and the cancellation token are passed unchanged to the project repository's
 * UpdateProjectSEMsByIdAsync, with no mapping in between. The outcome is reduced to a success
 * flag. Any exception is logged to the console and returned as a failed response carrying its
 * message.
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

public class UpdateProjectSEMsHandler : IRequestHandler<UpdateProjectSEMsRequest, BaseResponse>
{
    /// <summary>
    /// Dependencies are protected virtual get-only properties, set by the public constructor and
    /// replaceable by a subclass.
    /// </summary>
    protected virtual IProjectService _projectService { get; }
    protected virtual IProjectRepository _projectRepository { get; }
    protected virtual ISlotRepository _slotRepository { get; }
    protected virtual ProjectMapper _projectMapper { get; }
    protected virtual ISlotExtruderMaterialRepository _slotExtruderMaterialRepository { get; }

    /// <summary>
    /// Leaves every dependency null; derived types using it must provide the properties through
    /// overrides.
    /// </summary>
    protected UpdateProjectSEMsHandler() { }

    public UpdateProjectSEMsHandler(
        IProjectService projectService,
        IProjectRepository projectRepository,
        ProjectMapper projectMapper,
        ISlotExtruderMaterialRepository slotExtruderMaterialRepository,
        ISlotRepository slotRepository)
    {
        _projectService = projectService;
        _projectRepository = projectRepository;
        _projectMapper = projectMapper;
        _slotExtruderMaterialRepository = slotExtruderMaterialRepository;
        _slotRepository = slotRepository;
    }

    public async Task<BaseResponse> Handle(UpdateProjectSEMsRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // The material list goes to the repository as received. If the repository throws on
            // cancellation, the catch below turns that into a failed response.
            var result = await _projectRepository.UpdateProjectSEMsByIdAsync(request.ProjectId, request.SlotExtruderMaterials, request.ProfileGroupId, cancellationToken);
            // Only whether the repository result is OK is reported; no data is returned.
            return new BaseResponse(result.IsOk());
        }
        catch (Exception ex)
        {
            // The exception message is both written to the console and returned to the caller in
            // errorMessage.
            Console.WriteLine($"UpdateProjectSEMsHandler exception: {ex.Message}");
            return new BaseResponse(false, errorMessage: ex.Message);
        }
    }

    /// <summary>
    /// Gives the protected property names as strings through nameof, kept in step with any rename.
    /// </summary>
    public static class PrivateNames
    {
        public static string _projectService => nameof(_projectService);
        public static string _projectRepository => nameof(_projectRepository);
        public static string _projectMapper => nameof(_projectMapper);
        public static string _slotExtruderMaterialRepository => nameof(_slotExtruderMaterialRepository);
        public static string _slotRepository => nameof(_slotRepository);
    }
}

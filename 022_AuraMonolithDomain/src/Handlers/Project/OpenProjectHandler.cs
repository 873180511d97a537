/*
 * Opens a project by id, first through the project service, mapping its entity to an
 * OpenProjectResponse. If the service result is not ok or has no payload, it falls back to the
 * snapshot saved in the user's project file store. Exceptions are logged to the console and
 * returned as a failed response with their message. Otherwise the response is successful,
 * whichever source supplied it.
 */
using System;
using System.Threading.Tasks;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.API.Contract.Responses.Project;
using Aura.Monolith.Domain.Services;
using MediatR;
using System.Threading;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Services.ProjectStorage;

namespace Aura.Monolith.Domain.Handlers.Project
{
    public class OpenProjectHandler : IRequestHandler<OpenProjectRequestInner, BaseResponse<OpenProjectResponse>>
    {
        protected virtual ProjectMapper _projectMapper { get; } = null!;
        protected virtual IProjectService _projectService { get; } = null!;
        protected virtual IProjectFileStore _projectFileStore { get; } = null!;

        /// <summary>
        /// Leaves all three dependencies at null!, so a subclass built this way must override the
        /// virtual properties.
        /// </summary>
        protected OpenProjectHandler() { }

        public OpenProjectHandler(ProjectMapper ProjectMapper, IProjectService projectService, IProjectFileStore projectFileStore)
        {
            _projectMapper = ProjectMapper;
            _projectService = projectService;
            _projectFileStore = projectFileStore;
        }

        public async Task<BaseResponse<OpenProjectResponse>> Handle(OpenProjectRequestInner request,
            CancellationToken cancellationToken)
        {
            OpenProjectResponse? response = null;
            try
            {
                // The service lookup uses only the project id. The user id and cancellation token
                // are used only by the fallback.
                var result = await _projectService
                    .OpenProjectAsync(request.Outer.Id);
                if (result.IsOk() && result.Payload is not null)
                {
                    response = _projectMapper.Map(result.Payload);
                }
                else
                {
                    // Whatever the store returns becomes the payload, and the response is still
                    // reported as successful.
                    response = await _projectFileStore.ReadSnapshotAsync(request.UserId, request.Outer.Id, cancellationToken);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("OpenProject exeception: " + e.Message);
                return new BaseResponse<OpenProjectResponse>(false, null, e.Message);
            }

            return new BaseResponse<OpenProjectResponse>(true, response);
        }
        
        /// <summary>
        /// Gives each property name as a string, so _projectFileStore yields "_projectFileStore".
        /// </summary>
        public static class PrivateNames
        {
            public static string _projectService => nameof(_projectService);
            public static string _projectMapper => nameof(_projectMapper);
            public static string _projectFileStore => nameof(_projectFileStore);
        }
    }
}

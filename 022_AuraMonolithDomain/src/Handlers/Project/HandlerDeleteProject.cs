/*
 * Deletes a project in three steps: it reads the project from the repository to learn its owner,
 * asks the project service to delete it, and then removes the project's JSON, 3MF and thumbnail
 * files and its index entry from the project file store. The read must come first, because the
 * owner's UserId is needed to locate the files. A failure in either of the first two steps returns
 * a failed BaseResponse and leaves the files untouched. Any exception, including one from file
 * deletion after the service has already deleted the project, becomes a failed response carrying
 * the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Services;
using Aura.Monolith.Domain.Services.ProjectStorage;
using Aura.Util;
using MediatR;
using Microsoft.Extensions.Configuration;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Aura.Monolith.Domain.Handlers.Project
{
    public class HandlerDeleteProject : IRequestHandler<RequestDeleteProject, BaseResponse>
    {
        protected virtual IProjectService _projectService { get; }
        protected virtual IProjectRepository _projectRepository { get; }
        protected virtual Printing.Domain.Repositories.IMonolithUserRepository _monolithUserRepository { get; }
        protected virtual IProjectFileStore _projectFileStore { get; }

        protected HandlerDeleteProject()
        { }

        public HandlerDeleteProject(IProjectService projectService, ProjectMapper projectMapper, IProjectRepository projectRepository, Printing.Domain.Repositories.IMonolithUserRepository monolithUserRepository, IProjectFileStore projectFileStore)
        {
            _projectService = projectService;
            _projectRepository = projectRepository;
            _monolithUserRepository = monolithUserRepository;
            _projectFileStore = projectFileStore;
        }

        public async Task<BaseResponse> Handle(RequestDeleteProject request, System.Threading.CancellationToken cancellationToken)
        {
            try
            {
                RequestResult<Aura.Monolith.Domain.Entities.Project> projectResult = await _projectRepository.ReadAsync(request.Id, cancellationToken);
                // A failed read and a successful read with a null payload both end here, before
                // the service is called.
                if (projectResult.IsOk() == false || projectResult.Payload == null)
                {
                    return new BaseResponse(false, "Project not found.");
                }

                RequestResult requestResult = await _projectService.DeleteProjectAsync(request.Id);
                if (requestResult.IsOk() == false)
                {
                    // The failure carries no message, and the files are kept because the method
                    // stops before reaching them.
                    return new BaseResponse(false);
                }

                // Files are removed only after the service reports success, using the owner id
                // captured before deletion.
                await DeleteProjectFilesIfExistsAsync(projectResult.Payload.UserId, request.Id, cancellationToken);

                BaseResponse response = new BaseResponse(true);
                return response;
            }
            catch (Exception e)
            {
                BaseResponse response = new BaseResponse(false, e.Message);
                return response;
            }
        }

        /// <summary>
        /// Each path comes from the file store, keyed by user and project. A missing file is
        /// skipped, so a project whose files are partly gone can still be cleaned up.
        /// </summary>
        private async Task DeleteProjectFilesIfExistsAsync(Guid userId, Guid projectId, System.Threading.CancellationToken cancellationToken)
        {
            string projectJsonPath = await _projectFileStore.GetProjectJsonPathAsync(userId, projectId, cancellationToken);
            string project3mfPath = await _projectFileStore.GetProject3MfPathAsync(userId, projectId, cancellationToken);
            string? thumbnailPath = await _projectFileStore.GetThumbnailPathAsync(userId, projectId, cancellationToken);

            if (File.Exists(projectJsonPath))
            {
                File.Delete(projectJsonPath);
            }

            if (File.Exists(project3mfPath))
            {
                File.Delete(project3mfPath);
            }

            // The thumbnail path is nullable, so a null or blank value skips the thumbnail and
            // leaves only the other files and the index entry to handle.
            if (string.IsNullOrWhiteSpace(thumbnailPath) == false && File.Exists(thumbnailPath))
            {
                File.Delete(thumbnailPath);
            }

            // The index entry is removed last. If any File.Delete above throws, the entry remains
            // and the exception reaches the catch in Handle.
            await _projectFileStore.RemoveIndexItemAsync(userId, projectId, cancellationToken);
        }

        /// <summary>
        /// Each property returns the literal name of the matching protected member.
        /// </summary>
        public static class PrivateNames
        {
            public static string _projectService { get { return "_projectService"; } }
            public static string _projectRepository { get { return "_projectRepository"; } }
            public static string _monolithUserRepository { get { return "_monolithUserRepository"; } }
            public static string _projectFileStore { get { return "_projectFileStore"; } }
        }
    }
}

using Aura.Models.Entities;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.API.Contract.Responses.Project;
using MediatR;
using Microsoft.EntityFrameworkCore;
using RequestProjects = Aura.Monolith.API.Contract.Requests.Project.RequestReadUserProjects;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Engine;
using Aura.Monolith.Domain.Mappers;
using Microsoft.AspNetCore.Http;
using Aura.Printing.Domain.Repositories;
using Aura.Monolith.Domain.Services.ProjectStorage;

namespace Aura.Monolith.Domain.Handlers.Project
{
    /// <summary>
    ///  Hadler de requisição dos projectos do utilizador
    /// </summary>
    public class HandlerReadUserProjects :
                        IRequestHandler<RequestProjects, BaseResponse<ResponseProjects>>
    {
        /// <summary>
        ///  Mapeador de projectos
        /// </summary>
        protected virtual ProjectMapper _projectMapper { get; }

        /// <summary>
        ///  Repositório de projectos
        /// </summary>
        protected virtual IProjectRepository _projectRepository { get; }

        /// <summary>
        ///  Repositório de utilizadores
        /// </summary>
        protected virtual IMonolithUserRepository _monolithUserRepository { get; }

        /// <summary>
        ///  Snapshot store de projectos
        /// </summary>
        protected virtual IProjectFileStore _projectFileStore { get; }

        /// <summary>
        ///  Construtor de Handle de Projectos
        /// </summary>
        protected HandlerReadUserProjects() { }

        /// <summary>
        ///  Construtor de Handle de Projectos
        /// </summary>
        /// <param name="projectMapper">Mapeador dos formatos de Representação para os do Projecto.</param>
        /// <param name="projectRepository">Repositório dos Projectos do App.</param>
        public HandlerReadUserProjects(
            ProjectMapper projectMapper,
            IProjectRepository projectRepository,
            IMonolithUserRepository monolithUserRepository,
            IProjectFileStore projectFileStore)
        {
            this._projectMapper = projectMapper;
            this._projectRepository = projectRepository;
            this._monolithUserRepository = monolithUserRepository;
            this._projectFileStore = projectFileStore;
        }


        /// <summary>
        ///  Handler do pedido
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken">Cancellation Token</param>
        /// <returns>Response de pedido</returns>
        public async Task<BaseResponse<ResponseProjects>> Handle(RequestProjects request, CancellationToken cancellationToken)
        {
            try
            {
                // The list comes from the user's local project index in the file store, not from
                // the repository.
                var files = await _projectFileStore.ReadIndexAsync(request.UserId, cancellationToken);
                // Temporary projects are excluded; ToList forces the mapping here so conversion
                // errors are caught below rather than during serialization.
                var projectsResponse = files.Projects
                    .Where(a => !a.IsTemp)
                    .Select(a => a.ToResponseProject())
                    .ToList();

                // The company id is echoed back from the request; nothing here checks that the
                // projects belong to it.
                return new BaseResponse<ResponseProjects>(true, new ResponseProjects(request.CompanyId, projectsResponse));
            }
            catch (Exception ex)
            {
                // On failure the project list is null, not empty.
                return new BaseResponse<ResponseProjects>(false, null, ex.Message);
            }
        }

        /// <summary>
        /// Falls back to the folder name "Default" when the user is not found or has no cloud user
        /// id.
        /// </summary>
        private async Task<string> ResolveUserDirectoryAsync(Guid userId, CancellationToken cancellationToken)
        {
            var userResult = await _monolithUserRepository.ReadByIdAsync(userId, cancellationToken, false);
            var cloudUserId = userResult.Payload?.CloudUserId;
            return string.IsNullOrWhiteSpace(cloudUserId) ? "Default" : cloudUserId;
        }

        /// <summary>
        ///  Caminho base dos dados do utilizador: ELECTRON_USER_DATA, senão a pasta da aplicação.
        /// </summary>
        private static string ResolveUserDataBasePath()
        {
            // An ELECTRON_USER_DATA value set to whitespace is ignored and the application folder
            // is used.
            string elec = Environment.GetEnvironmentVariable("ELECTRON_USER_DATA");
            if (!string.IsNullOrWhiteSpace(elec))
            {
                return elec;
            }

            // Combining with an empty segment returns the base directory unchanged.
            return Path.Combine(AppContext.BaseDirectory, "");
        }

        /// <summary>
        ///  Parametros privados da Classe
        /// </summary>
        public static class PrivateNames
        {
            /// <summary>
            ///  Repositório de projectos
            /// </summary>
            public static string _projectRepository { get { return "_projectRepository"; } }

            /// <summary>
            ///  Mapeador de projectos
            /// </summary>
            public static string _projectMapper { get { return "_projectMapper"; } }

            public static string _monolithUserRepository { get { return "_monolithUserRepository"; } }
            public static string _projectFileStore { get { return "_projectFileStore"; } }
        }
    }
}

/*
 * Fetches the current user's project list from a cloud service and marks each listed project as
 * synced or not by comparing its UnionMD5 hash with a local hash. Handle takes the first stored
 * user, requires a non-blank token, posts to the cloud project-list URL through PostAsync and
 * deserializes the reply into BaseResponse<ResponseProjects>. For each project, a local snapshot
 * for that user is checked first; if there is none, the project is opened through the project
 * service and checked for the same owner. IsSynced is set in place on the deserialized projects,
 * and that same response object is returned.
 */
using System.Net;
using System.Text;
using System.Text.Json;
using Aura.Models.Entities;
using Aura.Monolith.API.Contract.Responses.Project;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Services;
using Aura.Util;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Aura.Printing.Domain.Entities;
using Aura.Monolith.Domain.Configurations;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Services.Entities;
using Aura.Monolith.Domain.Services.ProjectStorage;
using ProjectsRequest = Aura.Monolith.API.Contract.Requests.Project.RequestCloudProjects;

namespace Aura.Monolith.Domain.Handlers.Project
{
    /// <summary>
    ///  Hadler de requisição dos projectos na cloud
    /// </summary>
    public class HandlerReadCloudProjects :
                        IRequestHandler<ProjectsRequest, BaseResponse<ResponseProjects>>
    {
        /// <summary>
        ///  Definições do serviço cloud
        /// </summary>
        private readonly CloudServiceSetttings _cloudServiceSetttings;
        /// <summary>
        /// Used twice: once in the constructor to read the cloud settings section, and on each
        /// request to read a stored service URL that takes precedence over the configured one.
        /// </summary>
        private readonly ICloudSettingsConfigurationService _cloudSettingsConfigurationService;

        /// <summary>
        ///  Serviço de Utilizador
        /// </summary>
        private readonly IUserServiceM _userService;

        /// <summary>
        ///  Mapeador de projectos
        /// </summary>
        protected virtual ProjectMapper _projectMapper { get; }

        /// <summary>
        ///  Repositório de projectos
        /// </summary>
        protected virtual IProjectRepository _projectRepository { get; }

        /// <summary>
        ///  Serviço de projectos
        /// </summary>
        protected virtual IProjectService _projectService { get; }

        /// <summary>
        ///  Snapshot store de projectos
        /// </summary>
        protected virtual IProjectFileStore _projectFileStore { get; }

        /// <summary>
        ///  Construtor de Handle de Projectos
        /// </summary>
        protected HandlerReadCloudProjects() { }

        /// <summary>
        ///  Construtor de Handle de Projectos
        /// </summary>
        /// <param name="projectMapper">Mapeador dos formatos de Representação para os do Projecto.</param>
        /// <param name="projectRepository">Repositório dos Projectos do App.</param>
        /// <param name="projectService">Serviço de Projectos</param>
        /// <param name="configuration">Configuração da aplicação </param>
        /// <param name="cloudSettingsConfigurationService">Serviço de Definições de Cloud </param>
        /// <param name="userService">Serviço de Utilizador </param>
        /// <param name="projectFileStore">Snapshot store de projectos </param>
        public HandlerReadCloudProjects(ProjectMapper projectMapper,
                                        IProjectRepository projectRepository,
                                        IProjectService projectService,
                                        IConfiguration configuration,
                                        ICloudSettingsConfigurationService cloudSettingsConfigurationService,
                                        IUserServiceM userService,
                                        IProjectFileStore projectFileStore)
        {
            this._projectMapper = projectMapper;
            this._projectRepository = projectRepository;
            this._projectService = projectService;
            this._cloudSettingsConfigurationService = cloudSettingsConfigurationService;
            // The cloud section is resolved here once; Handle falls back to its ServiceUrl
            // whenever the stored service URL is null or empty.
            this._cloudServiceSetttings = cloudSettingsConfigurationService.GetSectionCloudSettings(configuration);
            this._userService = userService;
            this._projectFileStore = projectFileStore;
        }


        /// <summary>
        ///  Handler do pedido
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken">Cancellation Token</param>
        /// <returns>Response de pedido</returns>
        public async Task<BaseResponse<ResponseProjects>> Handle(ProjectsRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // The user whose token authenticates the call and whose Id keys snapshots and
                // ownership checks comes from ReadFirstUserAsync, not from the request.
                RequestResult<MonolithUser> userResult = await _userService.ReadFirstUserAsync();
                if (!userResult.IsOk() || userResult.Payload == null)
                    return new BaseResponse<ResponseProjects>(false, null, "User not found.");

                // The token is required because PostAsync sends it as the Bearer credential.
                if (string.IsNullOrWhiteSpace(userResult.Payload.Token))
                    return new BaseResponse<ResponseProjects>(false, null, "User token not found.");

                string serviceUrl = _cloudSettingsConfigurationService.ReadServiceUrl();
                // The base URL and ProjectLists path are joined by plain concatenation, so any
                // separating slash must already be in one of them.
                string result = await PostAsync($"{(string.IsNullOrEmpty(serviceUrl) ? _cloudServiceSetttings.ServiceUrl : serviceUrl)}{_cloudServiceSetttings.ProjectLists}", userResult.Payload.Token);

                // Lenient reading: property names match regardless of case, JSON comments are
                // skipped, trailing commas are accepted and public fields are filled.
                JsonSerializerOptions settings = new()
                {
                    PropertyNameCaseInsensitive = true,
                    ReadCommentHandling = JsonCommentHandling.Skip,
                    AllowTrailingCommas = true,
                    IncludeFields = true
                };

                var response = JsonSerializer.Deserialize<BaseResponse<ResponseProjects>>(result, settings);
                // The null-conditional chain skips the sync pass whenever the reply has no
                // Response or no Projects list, for example on the mapped error replies.
                if (response?.Response?.Projects != null)
                {
                    foreach (var project in response.Response.Projects)
                    {
                        // A local snapshot, keyed by user Id and project Id, takes priority over
                        // opening the project.
                        OpenProjectResponse? localSnapshot = await _projectFileStore.ReadSnapshotAsync(
                            userResult.Payload.Id,
                            project.ProjectId,
                            cancellationToken);

                        if (localSnapshot != null)
                        {
                            // Synced only if both hashes are non-blank and equal under Ordinal
                            // comparison, which is case-sensitive: "ab" against "AB" gives false,
                            // and two blank hashes also give false.
                            project.IsSynced = !string.IsNullOrWhiteSpace(project.UnionMD5)
                                && !string.IsNullOrWhiteSpace(localSnapshot.UnionMD5)
                                && string.Equals(localSnapshot.UnionMD5, project.UnionMD5, StringComparison.Ordinal);
                            // The snapshot result is final, so the project service is not
                            // consulted even when the hashes differ.
                            continue;
                        }

                        RequestResult<Entities.Project> openResult = await _projectService.OpenProjectAsync(project.ProjectId, true);
                        // A failed open, a missing payload or a blank cloud hash all leave the
                        // project marked as not synced.
                        if (!openResult.IsOk() || openResult.Payload == null || string.IsNullOrWhiteSpace(project.UnionMD5))
                        {
                            project.IsSynced = false;
                            continue;
                        }

                        // A project owned by a different local user counts as not synced, even if
                        // its hash matches.
                        if (openResult.Payload.UserId != userResult.Payload.Id)
                        {
                            project.IsSynced = false;
                            continue;
                        }

                        // The cloud hash is already known to be non-blank here, so only the opened
                        // project's hash needs the blank check before the ordinal comparison.
                        project.IsSynced = !string.IsNullOrWhiteSpace(openResult.Payload.UnionMD5)
                                            && string.Equals(openResult.Payload.UnionMD5, project.UnionMD5, StringComparison.Ordinal);
                    }
                }

                // The service's own success flag and message pass through unchanged; only the
                // IsSynced values have been filled in.
                return response;
            }
            catch (Exception ex)
            {
                // Any exception from the HTTP call, deserialization, the snapshot store or the
                // project service becomes a failure response carrying the exception message.
                return new BaseResponse<ResponseProjects>(false, null, ex.Message);
            }
        }



        /// <summary>
        ///  Ler projecto de um utilizador
        /// </summary>
        public async Task<string> PostAsync(string postUrl, string? token)
        {
            // A new HttpClient is created for each call and disposed when the using block ends.
            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("Authorization", $"Bearer {token}");

                // The request body is an empty JSON object, "{}".
                var myContent = JsonSerializer.Serialize(new { });
                var content = new StringContent(myContent, Encoding.UTF8, "application/json");

                HttpResponseMessage response = await client.PostAsync(postUrl, content);
                // The body is read before the status is checked, so the default branch can return
                // it as is, including for statuses such as 500.
                string? responseData = await response.Content.ReadAsStringAsync();

                switch (response.StatusCode)
                {
                    // These three statuses replace the service body with a serialized non-generic
                    // BaseResponse that carries the status name as its message. Handle then
                    // deserializes that text like any other reply.
                    case HttpStatusCode.Unauthorized:
                        return JsonSerializer.Serialize(new BaseResponse(false, "Unauthorized"));
                    case HttpStatusCode.Forbidden:
                        return JsonSerializer.Serialize(new BaseResponse(false, "Forbidden"));
                    case HttpStatusCode.BadRequest:
                        return JsonSerializer.Serialize(new BaseResponse(false, "BadRequest"));
                    default:
                        return responseData;
                }
            }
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

            /// <summary>
            ///  Snapshot store de projectos
            /// </summary>
            public static string _projectFileStore { get { return "_projectFileStore"; } }
        }
    }
}

/*
 * Synchronises a user's projects between local storage and a cloud service over HTTP, in one of
 * two directions chosen by the request's Type. Handle reads a bearer token from the first stored
 * user and loads that user's local projects. Type 1 runs the upload path: SyncLocalProjectsAsync
 * reopens each project, merges in marker data from its file snapshot, then
 * VerifyAndUploadProjectAsync posts the project JSON, its part files and its mask files. Type 2
 * runs the download path: DownloadCloudProjectsAsync lists cloud projects, skips IDs already held
 * locally, and writes each new one to the file store and the project service. All endpoints are
 * the base URL from GetBaseUrl joined with a path from the cloud settings.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.API.Contract.Responses.Project;
using Aura.Monolith.Domain.Configurations;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Services;
using Aura.Monolith.Domain.Services.ProjectStorage;
using Aura.Monolith.Domain.Services.Entities;
using Aura.Util;
using Aura.Util.Services.Files;
using MediatR;
using Microsoft.Extensions.Configuration;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System;
using Aura.Models.DTO.Project;
using Aura.Models.DTO.Settings;
using Aura.Models.Mappers;
using Aura.Printing.Domain.Entities;

namespace Aura.Monolith.Domain.Handlers.Project;

public class HandlerSyncAllProjects : IRequestHandler<RequestSyncAllProjects, BaseResponse>
{
    /// <summary>
    /// Used both for the token lookup and, on download, to read the user whose company and ID the
    /// saved projects are given.
    /// </summary>
    private readonly IUserServiceM _userService;
    /// <summary>
    /// Read once from configuration in the constructor; supplies the fallback service URL and every
    /// endpoint path.
    /// </summary>
    private readonly CloudServiceSetttings _cloudServiceSetttings;
    /// <summary>
    /// Also read on every GetBaseUrl call, so a runtime URL change applies to the next request
    /// without rebuilding the handler.
    /// </summary>
    private readonly ICloudSettingsConfigurationService _cloudSettingsConfigurationService;
    private readonly IProjectFileStore _projectFileStore;

    /// <summary>
    /// The four dependencies are virtual get-only properties rather than fields, so a derived class
    /// can override them.
    /// </summary>
    protected virtual ProjectMapper _projectMapper { get; }
    protected virtual IProjectRepository _projectRepository { get; }
    protected virtual IProjectService _projectService { get; }
    protected virtual IFileService _fileService { get; }

    /// <summary>
    /// Leaves every field and property unset; a derived class relying on it must override the
    /// virtual properties it uses, and the private fields stay null.
    /// </summary>
    protected HandlerSyncAllProjects()
    {
        
    }
    public HandlerSyncAllProjects(
        ProjectMapper projectMapper,
        IProjectRepository projectRepository,
        IProjectService projectService,
        IFileService fileService,
        IUserServiceM userService,
        IConfiguration configuration,
        ICloudSettingsConfigurationService cloudSettingsConfigurationService,
        IProjectFileStore projectFileStore)
    {
        _projectMapper = projectMapper;
        _projectRepository = projectRepository;
        _projectService = projectService;
        _fileService = fileService;
        _userService = userService;
        _cloudSettingsConfigurationService = cloudSettingsConfigurationService;
        _projectFileStore = projectFileStore;
        // The settings section is resolved here once; later changes to configuration are not seen
        // by this instance.
        _cloudServiceSetttings = cloudSettingsConfigurationService.GetSectionCloudSettings(configuration);
    }

    private string GetBaseUrl()
    {
        string url = _cloudSettingsConfigurationService.ReadServiceUrl();
        // A null or empty runtime URL falls back to the configured one; a non-empty runtime URL
        // always wins.
        return string.IsNullOrEmpty(url) ? _cloudServiceSetttings.ServiceUrl : url;
    }

    /// <summary>
    /// Request types other than 1 and 2 still read the token and local projects, then return a
    /// success with no sync performed.
    /// </summary>
    public async Task<BaseResponse> Handle(RequestSyncAllProjects request, CancellationToken cancellationToken)
    {
        var options = CreateJsonSerializerOptions();
        // Shared success result returned by every path that does not fail, including the early
        // exits when local projects cannot be read.
        var response = new BaseResponse(true, "");
        
        try
        {
            // Read the stored authentication token
            var tokenResponse = await ReadTokenAsync();
            
            // A missing user or blank token stops the sync before any local or network access and
            // returns the reason as the error message.
            if (!tokenResponse.Success)
                return new BaseResponse(false, tokenResponse.ErrorMessage);
                
            string token = tokenResponse.Response;
            var localProjectsResult = await GetLocalProjectsAsync(request.UserId, cancellationToken);

            // Sync local projects to cloud if type is 1
            if (request.Type == 1)
            {
                // In upload mode a failed or empty local read is not treated as an error; the
                // handler returns success with nothing uploaded.
                if(!localProjectsResult.IsOk() || localProjectsResult.Payload == null)
                    return response;
                    
                await SyncLocalProjectsAsync(localProjectsResult.Payload, token, cancellationToken);
            }

            // Download projects from cloud if type is 2
            if (request.Type == 2)
            {
                // Download mode stops quietly on a failed local read, so existing local projects
                // are never mistaken for new ones.
                if(!localProjectsResult.IsOk())
                    return response;

                // A successful read with a null payload gives null IDs, and
                // DownloadCloudProjectsAsync then downloads every cloud project.
                var localProjectIds = localProjectsResult.Payload?.Select(p => p.Id).ToList();
                await DownloadCloudProjectsAsync(token, options, localProjectIds, cancellationToken);
            }

            return response;
        }
        catch (Exception ex)
        {
            // Exceptions that escape the per-project catches, such as a failed list request, end
            // the whole sync with the exception message.
            return new BaseResponse<ResponseProjects>(false, null, ex.Message);
        }
    }

    private async Task<RequestResult<IEnumerable<Entities.Project>>> GetLocalProjectsAsync(Guid userId, CancellationToken cancellationToken)
    {
        // The third argument is passed as false; the same user ID feeds both sync directions.
        return await _projectRepository.ReadByUserIdAsync(userId, cancellationToken, false);
    }

    private async Task<BaseResponse<string>> ReadTokenAsync()
    {
        // The token always comes from the first stored user, not from the user ID on the request.
        var user = await _userService.ReadFirstUserAsync();
        if (!user.IsOk() || user.Payload == null)
        {
            return new BaseResponse<string>(false, null, "User not found.");
        }

        // Whitespace-only tokens count as missing, so no request is sent with an empty bearer
        // value.
        if (string.IsNullOrWhiteSpace(user.Payload.Token))
        {
            return new BaseResponse<string>(false, null, "User token not found.");
        }

        return new BaseResponse<string>(true, user.Payload.Token);
    }

    private async Task SyncLocalProjectsAsync(IEnumerable<Entities.Project> localProjects, string token, CancellationToken cancellationToken)
    {
        // Local entities are mapped and buffered into a list before the loop, so the reopen calls
        // inside do not run against a live query.
        foreach(var localProject in localProjects.Select(_projectMapper.Map).ToList())
        {
            try
            {
                // Each project is reopened by ID to get its full data; a failed or empty open
                // skips it quietly.
                RequestResult<Entities.Project> localProjectPayload = await _projectService.OpenProjectAsync(
                    localProject.ProjectId,
                    false);
                    
                if(!localProjectPayload.IsOk() || localProjectPayload.Payload == null)
                    continue;
                    
                var localProjectDetailResponse = _projectMapper.MapSync(localProjectPayload.Payload);
                
                // The snapshot is the stored project file; its ProjectData, if present, is the
                // source of marker data and print pauses for the upload.
                var snapshot = await _projectFileStore.ReadSnapshotAsync(
                    localProjectPayload.Payload.UserId,
                    localProject.ProjectId,
                    cancellationToken);

                localProjectDetailResponse = PreserveMarkerDatas(
                    localProjectDetailResponse,
                    snapshot?.ProjectData);

                if (!await VerifyAndUploadProjectAsync(localProjectDetailResponse, token, cancellationToken))
                    continue;
            }
            catch (Exception ex)
            {
                // Failures are logged per project and the loop moves on, so one bad project or a
                // failed file upload does not stop the rest.
                Console.WriteLine($"Error processing project {localProject.ProjectId}: {ex.Message}");
            }
        }
    }

    /// <summary>
    /// Returns a copy of the sync payload whose part markers and print pauses come from the
    /// snapshot data; if either side has no parts the payload is returned unchanged.
    /// </summary>
    private static ProjectSyncResponse PreserveMarkerDatas(
        ProjectSyncResponse response,
        ProjectDataDTO? sourceProjectData)
    {
        if (sourceProjectData?.Parts is null || response.ProjectData?.Parts is null)
            return response;

        // Snapshot parts are keyed by ID and the first part wins on duplicate IDs. For example,
        // snapshot parts A[m1], A[m2], B(null) give A to [m1] and B to an empty list.
        var markerDatasByPartId = sourceProjectData.Parts
            .GroupBy(part => part.Id)
            .ToDictionary(
                group => group.Key,
                group => group.First().MarkerDatas ?? new List<PartMarkerDataDTO>());

        var preservedProjectData = new ProjectDataDTO(
            response.ProjectData.Parts
                .Select(part => part with
                {
                    MarkerDatas = markerDatasByPartId.TryGetValue(part.Id, out var markerDatas)
                        ? markerDatas
                        : part.MarkerDatas ?? new List<PartMarkerDataDTO>()
                })
                .ToList(),
            response.ProjectData.SlotExtruderMaterials ?? new List<SlotExtruderMaterialDTO>(),
            response.ProjectData.SettingsSet)
        {
            // Print pauses are copied from the snapshot as a whole, including a null value.
            PrintPauses = sourceProjectData.PrintPauses
        };

        // The record is rebuilt rather than changed in place, and a missing creation time is
        // filled with the current UTC time.
        return new ProjectSyncResponse(
            response.ProjectId,
            response.UserId,
            response.CompanyId,
            response.ProjectName,
            response.CreationDateTime ?? DateTime.UtcNow,
            response.LastUpdateDateTime,
            response.ProjectSettingsDTO,
            preservedProjectData,
            response.SlicingResultPath,
            response.Thumbnail56,
            response.Thumbnail80,
            response.Thumbnail256,
            response.PrintMode,
            response.Version)
        {
            UnionMD5 = response.UnionMD5,
            ThumbnailPath = response.ThumbnailPath,
            IsSynced = response.IsSynced
        };
    }

    private async Task DownloadCloudProjectsAsync(
        string token, 
        JsonSerializerOptions options, 
        IEnumerable<Guid>? localProjectIds, 
        CancellationToken cancellationToken)
    {
        // Fetch the list of projects from the cloud
        var responseDeserialized = JsonSerializer.Deserialize<BaseResponse<ResponseProjects>>(
            await PostAsync(GetBaseUrl() + _cloudServiceSetttings.ProjectLists, token), 
            options);
            
        if(responseDeserialized == null || responseDeserialized.Response == null || responseDeserialized.Response.Projects ==  null)
            return;

        foreach (ResponseProject cloudProject in responseDeserialized.Response?.Projects)
        {
            // Skip if project already exists locally
            if (localProjectIds != null && localProjectIds.Contains(cloudProject.ProjectId))
                continue;
                
            try
            {
                var cloudProjectDetail = await PostCloudProjectDetailAsync(
                    GetBaseUrl() + _cloudServiceSetttings.ProjectDetail, 
                    cloudProject.ProjectId, 
                    token);
                    
                // The detail text, which may be one of PostAsync-style failure bodies, is turned
                // into a project by the normaliser; a null Response skips the project.
                var openProjectResponse = CloudProjectPayloadNormalizer.DeserializeProjectDetail(
                    cloudProjectDetail,
                    options);
                    
                if (openProjectResponse.Response != null)
                {
                    // The first user is read again for every project, and its ID and company
                    // decide where files go and who owns the saved project.
                    var user = await _userService.ReadFirstUserAsync();
                    var project = openProjectResponse.Response;
                    var projectJsonPath = await _projectFileStore.GetProjectJsonPathAsync(user.Payload.Id, project.ProjectId, cancellationToken);
                    var project3MfPath = await _projectFileStore.GetProject3MfPathAsync(user.Payload.Id, project.ProjectId, cancellationToken);
                    var thumbnailPath = await _projectFileStore.GetThumbnailPathAsync(user.Payload.Id, project.ProjectId, cancellationToken);

                    // Snapshot and index entry are written before DownloadProjectAsync, so they
                    // stay on disk even if that call throws; the index item is created with a
                    // false flag and the three store paths.
                    await _projectFileStore.SaveSnapshotAsync(user.Payload.Id, project.ProjectId, project, cancellationToken);
                    await _projectFileStore.UpsertIndexItemAsync(
                        user.Payload.Id,
                        ProjectIndexItem.FromProject(project, false, thumbnailPath, projectJsonPath, project3MfPath),
                        cancellationToken);

                    await _projectService.DownloadProjectAsync(
                        _projectMapper.MaptoEntity(
                            project, 
                            user.Payload.CompanyId, 
                            user.Payload.Id), 
                        user.Payload.CompanyId, 
                        user.Payload.Id, 
                        token);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged per cloud project and the loop carries on with the next one.
                Console.WriteLine($"Error downloading project {cloudProject.ProjectId}: {ex.Message}");
                continue;
            }
        }
    }

    /// <summary>
    /// Returns true only after the project JSON was accepted and every part and mask file was
    /// posted; any missing part file stops the project before any network call.
    /// </summary>
    private async Task<bool> VerifyAndUploadProjectAsync(
        ProjectSyncResponse projectDetailResponse, 
        string token, 
        CancellationToken cancellationToken)
    {
        if(projectDetailResponse?.ProjectData?.Parts == null)
            return false;
            
        // Verify all parts exist locally
        if (!await VerifyPartsExistAsync(projectDetailResponse.ProjectData.Parts))
            return false;
            
        // Upload project data
        var uploadResponse = await UploadProjectAsync(projectDetailResponse, token);
        // Part and mask files are sent only after the server reports success for the project JSON,
        // so files are never uploaded for a rejected project.
        if (!uploadResponse.Success)
            return false;
            
        // Upload all part files
        await UploadPartsAsync(
            projectDetailResponse.ProjectData.Parts, 
            token, 
            cancellationToken, 
            projectDetailResponse.ProjectId);
            
        // Upload all mask files
        await UploadMaskPartsAsync(
            projectDetailResponse.ProjectData.Parts.SelectMany(part => part.MaskParts ?? new List<MaskPartDTO>()),
            token,
            cancellationToken,
            projectDetailResponse.ProjectId);
            
        return true;
    }

    /// <summary>
    /// Case-insensitive names, skipped comments, trailing commas and public fields let the cloud
    /// JSON deserialise despite differences in casing or formatting.
    /// </summary>
    private JsonSerializerOptions CreateJsonSerializerOptions()
    {
        return new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
            IncludeFields = true
        };
    }

    /// <summary>
    /// Sends an empty JSON object with a bearer token and returns the body as text; 401, 403 and
    /// 400 are replaced by a serialised failure BaseResponse naming the status, while every other
    /// status, including server errors, returns the raw body.
    /// </summary>
    public async Task<string> PostAsync(string postUrl, string token)
    {
        // A new HttpClient is created and disposed per call, so no headers or state carry over
        // between requests.
        using (var client = new HttpClient())
        {
            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);
            var jsonContentMessage = JsonSerializer.Serialize(new object());
            var content = new StringContent(jsonContentMessage, Encoding.UTF8, "application/json");

            var response = await client.PostAsync(postUrl, content);
            var jsonResposta = await response.Content.ReadAsStringAsync();

            switch (response.StatusCode)
            {
                case HttpStatusCode.Unauthorized:
                    return JsonSerializer.Serialize(new BaseResponse(false, "Unauthorized"));
                case HttpStatusCode.Forbidden:
                    return JsonSerializer.Serialize(new BaseResponse(false, "Forbidden"));
                case HttpStatusCode.BadRequest:
                    return JsonSerializer.Serialize(new BaseResponse(false, "BadRequest"));
                default:
                    return jsonResposta;
            }
        }
    }

    /// <summary>
    /// Every part's model must resolve to an existing file after GetDestinationName; the first
    /// missing file gives false, and an empty list gives true.
    /// </summary>
    private async Task<bool> VerifyPartsExistAsync(IEnumerable<PartDTO> parts)
    {
        foreach(var part in parts)
        {
            if(!FileExists(_fileService.GetDestinationName(part.Model)))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Passes the project settings through the typed profile normaliser with legacy profiles
    /// excluded, then rebuilds the payload with the normalised settings and the original project
    /// data.
    /// </summary>
    private static ProjectSyncResponse NormalizeCloudUploadPayload(ProjectSyncResponse response)
    {
        var normalizedProfile = new ProjectSettingsTypedProfileNormalizer()
            .Normalize(response.ProjectSettingsDTO, includeLegacyProfiles: false);

        return new ProjectSyncResponse(
            response.ProjectId,
            response.UserId,
            response.CompanyId,
            response.ProjectName,
            response.CreationDateTime ?? DateTime.UtcNow,
            response.LastUpdateDateTime,
            normalizedProfile,
            response.ProjectData,
            response.SlicingResultPath,
            response.Thumbnail56,
            response.Thumbnail80,
            response.Thumbnail256,
            response.PrintMode,
            response.Version)
        {
            UnionMD5 = response.UnionMD5,
            IsSynced = response.IsSynced,
            ThumbnailPath = response.ThumbnailPath
        };
    }

    private async Task<BaseResponse> UploadProjectAsync(ProjectSyncResponse response, string token)
    {
        try
        {
            // A normalisation failure returns a failure result with the message, and the project
            // JSON is not posted.
            response = NormalizeCloudUploadPayload(response);
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Failed to normalize cloud project sync upload profile payload for project {response.ProjectId}: {ex.Message}");
            return new BaseResponse(false, "Invalid project profile payload: " + ex.Message);
        }

        // The upload reply goes through the same 401/403/400 substitution as PostAsync, so a
        // rejected token becomes a Success false result and the file uploads are skipped.
        var jsonResposta = await PostUploadAsync(GetBaseUrl() + _cloudServiceSetttings.ProjectUpload, response, token);
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true
        };
            
        return JsonSerializer.Deserialize<BaseResponse>(jsonResposta, options);
    }
    
    /// <summary>
    /// Files are sent one at a time in part order; the first failing upload throws and leaves the
    /// remaining parts unsent.
    /// </summary>
    private async Task UploadPartsAsync(
        IEnumerable<PartDTO> parts, 
        string token, 
        CancellationToken cancellationToken, 
        Guid projectId)
    {
        foreach(var part in parts)
        {
            await UploadFileAsync(
                GetBaseUrl() + _cloudServiceSetttings.PartUpload,
                part.Model,
                token,
                projectId,
                part.Id,
                "parts",
                cancellationToken);
        }
    }
    
    private async Task UploadMaskPartsAsync(
        IEnumerable<MaskPartDTO> maskParts, 
        string token, 
        CancellationToken cancellationToken, 
        Guid projectId)
    {
        foreach(var maskPart in maskParts)
        {
            await UploadFileAsync(
                GetBaseUrl() + _cloudServiceSetttings.PartUpload,
                maskPart.Model,
                token,
                projectId,
                maskPart.Id,
                "masks",
                cancellationToken);
        }
    }

    /// <summary>
    /// Reads the whole file into memory and posts it as multipart form data with the project ID,
    /// part ID and category as text fields; unlike the JSON posts, a non-success status throws
    /// instead of being turned into a failure body.
    /// </summary>
    public async Task<string> UploadFileAsync(
        string uploadUrl,
        string filePath,   
        string token,
        Guid projectId,
        Guid partId,
        string category,
        CancellationToken cancellationToken)   
    {
        using (var client = new HttpClient())
        {
            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);
            
            using (var form = new MultipartFormDataContent())
            {
                var fileContent = new ByteArrayContent(await _fileService.ReadAsBytesAsync(filePath, cancellationToken));
                fileContent.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                
                // The server receives only the file name, not the local directory path.
                form.Add(fileContent, "contentProject", Path.GetFileName(filePath));
                form.Add(new StringContent(projectId.ToString()), "projectId");
                form.Add(new StringContent(partId.ToString()), "partId");
                form.Add(new StringContent(category), "category");

                var response = await client.PostAsync(uploadUrl, form);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsStringAsync();
            }
        }
    }

    /// <summary>
    /// File.Exists returns false rather than throwing for null, empty or inaccessible paths, so
    /// those parts count as missing.
    /// </summary>
    public bool FileExists(string filePath)
    {
        return System.IO.File.Exists(filePath);
    }

    public async Task<string> PostUploadAsync(
        string postUrl, 
        ProjectSyncResponse projectSyncResponse,
        string token)
    {
        using (var client = new HttpClient())
        {
            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);
            // The whole sync record, including project data and thumbnails, is serialised as the
            // request body with default serializer options.
            var jsonContentMessage = JsonSerializer.Serialize(projectSyncResponse);
            var content = new StringContent(jsonContentMessage, Encoding.UTF8, "application/json");

            var response = await client.PostAsync(postUrl, content);
            var jsonResposta = await response.Content.ReadAsStringAsync();

            switch (response.StatusCode)
            {
                case HttpStatusCode.Unauthorized:
                    return JsonSerializer.Serialize(new BaseResponse(false, "Unauthorized"));
                case HttpStatusCode.Forbidden:
                    return JsonSerializer.Serialize(new BaseResponse(false, "Forbidden"));
                case HttpStatusCode.BadRequest:
                    return JsonSerializer.Serialize(new BaseResponse(false, "BadRequest"));
                default:
                    return jsonResposta;
            }
        }
    }

    /// <summary>
    /// Fetches one project's details by posting its ID as a JSON object, with the same bearer
    /// header and 401/403/400 substitution as PostAsync.
    /// </summary>
    public async Task<string> PostCloudProjectDetailAsync(string postUrl, Guid id, string token)
    {
        using (var client = new HttpClient())
        {
            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);
            var jsonContentMessage = JsonSerializer.Serialize(new { ProjectId = id });
            var content = new StringContent(jsonContentMessage, Encoding.UTF8, "application/json");

            var response = await client.PostAsync(postUrl, content);
            var jsonResposta = await response.Content.ReadAsStringAsync();

            switch (response.StatusCode)
            {
                case HttpStatusCode.Unauthorized:
                    return JsonSerializer.Serialize(new BaseResponse(false, "Unauthorized"));
                case HttpStatusCode.Forbidden:
                    return JsonSerializer.Serialize(new BaseResponse(false, "Forbidden"));
                case HttpStatusCode.BadRequest:
                    return JsonSerializer.Serialize(new BaseResponse(false, "BadRequest"));
                default:
                    return jsonResposta;
            }
        }
    }

    // Static class to quickly get PrivateNames from derived classes
    public static class PrivateNames
    {
        /// <summary>
        /// Each property returns its own name, which matches the name of the protected property it
        /// stands for.
        /// </summary>
        public static string _projectRepository => nameof(_projectRepository);
        public static string _projectMapper => nameof(_projectMapper);
        public static string _projectService => nameof(_projectService);
        public static string _fileService => nameof(_fileService);
    }
}

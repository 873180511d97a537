/*
 * Fetches one project from the cloud service and installs it locally for the first stored user.
 * The handler reads that user's bearer token and posts the project id to the cloud detail route.
 * It deserializes the reply, then saves a snapshot and an index entry through the project file
 * store and maps the project to an entity. It rebuilds the entity's plastics, composites,
 * printers, profile groups and profiles against the user's templates and hands it to the project
 * service. When asked, it also pulls the 3MF and thumbnail files into the user data folder;
 * meanwhile a timer pushes estimated progress to the GUI hub, and failures come back as
 * unsuccessful responses rather than exceptions.
 */
using System.Diagnostics;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.API.Contract.Responses.Project;
using Aura.Monolith.Domain.Configurations;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Services;
using Aura.Monolith.Domain.Services.Entities;
using Aura.Monolith.Domain.Services.ProjectStorage;
using Aura.Printing.Domain.Repositories;
using Aura.GUI.Web.Domain.Hub;
using Aura.Util;
using Aura.Util.Services.Files;
using MediatR;
using Microsoft.Extensions.Configuration;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;

namespace Aura.Monolith.Domain.Handlers.Project;

/// <summary>
/// MediatR handler whose collaborators all arrive through the public constructor. The cloud
/// settings section is read once there and kept in a field, while the service URL is looked up
/// again on every GetBaseUrl call.
/// </summary>
public class HandlerDownloadProject : IRequestHandler<
    RequestDownloadProject,
    BaseResponse<OpenProjectResponse>
>
{
    private const string ThreeMFCategory = "project";
    /// <summary>
    /// File type values sent in the download payloads; the png value is also used to build the
    /// thumbnail file name asked for by the first thumbnail attempt.
    /// </summary>
    private const string FileType3mf = "3mf";
    private const string FileTypePng = "png";
    /// <summary>
    /// Dependencies held as protected virtual get-only properties can be overridden by a subclass;
    /// those held in private readonly fields cannot, and all of them stay null when the protected
    /// parameterless constructor is used.
    /// </summary>
    protected virtual ProjectMapper _projectMapper { get; }
    private readonly IUserServiceM _userService;
    private readonly IMonolithUserRepository _monolithUserRepository;
    private readonly CloudServiceSetttings _cloudServiceSetttings;
    private readonly ICloudSettingsConfigurationService _cloudSettingsConfigurationService;
    private readonly IProjectFileStore _projectFileStore;
    protected virtual IProjectService _projectService { get; }
    protected virtual IGUIHubService _guiHubService { get; }
    protected virtual IFileService _fileService { get; }
    protected virtual IPlasticRepository _plasticRepository { get; }
    protected virtual ICompositeRepository _compositeRepository { get; }
    protected virtual IPrinterPropertiesRepository _printerPropertiesRepository { get; }
    protected virtual IProfileGroupRepository _profileGroupRepository { get; }
    protected virtual IProfileRepository _profileRepository { get; }


    /// <summary>
    /// Exposes the names of two protected properties as strings via nameof, so code that refers to
    /// them by name keeps working across a rename; each returns the same text as the property it
    /// shadows.
    /// </summary>
    public static class PrivateNames
    {
        public static string _projectService => nameof(_projectService);
        public static string _projectMapper => nameof(_projectMapper);
    }

    // use the protected constructor for mocking
    protected HandlerDownloadProject() { }

    public HandlerDownloadProject(
        // dependency injection
        ProjectMapper ProjectMapper,
        IProjectService projectService,
        IFileService fileService,
        IPlasticRepository plasticRepository,
        ICompositeRepository compositeRepository,
        IPrinterPropertiesRepository printerPropertiesRepository,
        IProfileGroupRepository profileGroupRepository,
        IProfileRepository profileRepository,
        IUserServiceM userService,
        IGUIHubService guiHubService,
        IConfiguration configuration,
        ICloudSettingsConfigurationService cloudSettingsConfigurationService,
        IMonolithUserRepository monolithUserRepository,
        IProjectFileStore projectFileStore
    )
    {
        // store dependency references
        this._projectMapper = ProjectMapper;
        this._projectService = projectService;
        this._fileService = fileService;
        this._plasticRepository = plasticRepository;
        this._compositeRepository = compositeRepository;
        this._printerPropertiesRepository = printerPropertiesRepository;
        this._profileGroupRepository = profileGroupRepository;
        this._profileRepository = profileRepository;
        this._userService = userService;
        this._guiHubService = guiHubService;
        this._cloudSettingsConfigurationService = cloudSettingsConfigurationService;
        // The settings section is captured here, and the configuration service is kept as well so
        // GetBaseUrl can ask it for a service URL on each call and fall back to this section.
        this._cloudServiceSetttings = cloudSettingsConfigurationService.GetSectionCloudSettings(configuration);
        this._monolithUserRepository = monolithUserRepository;
        this._projectFileStore = projectFileStore;
    }

    /// <summary>
    /// Prefers the URL from ReadServiceUrl; only a null or empty value falls back to ServiceUrl
    /// from the settings section. A whitespace-only value counts as present here, unlike the route
    /// checks in ResolveProjectFileDownloadRoute.
    /// </summary>
    private string GetBaseUrl()
    {
        var baseUrl = _cloudSettingsConfigurationService.ReadServiceUrl();
        if (string.IsNullOrEmpty(baseUrl))
        {
            return _cloudServiceSetttings.ServiceUrl;
        }
        return baseUrl;
    }

    /// <summary>
    /// The token comes from the first user the user service returns. A failed read or null payload
    /// gives 'User not found.', a null, empty or whitespace token gives 'User token not found.',
    /// and otherwise the result succeeds with the token as Response.
    /// </summary>
    private async Task<BaseResponse<string>> ReadTokenAsync()
    {
        var user = await _userService.ReadFirstUserAsync();
        if (!user.IsOk() || user.Payload == null)
        {
            return new BaseResponse<string>(false, null, "User not found.");
        }
        if (string.IsNullOrWhiteSpace(user.Payload.Token))
        {
            return new BaseResponse<string>(false, null, "User token not found.");
        }
        return new BaseResponse<string>(true, user.Payload.Token);
    }

    public async Task<BaseResponse<OpenProjectResponse>> Handle(RequestDownloadProject request, CancellationToken cancellationToken)
    {
        // Local helper closing over request, so every progress report goes to the same company,
        // user and project id.
        void OnDownloadProjectAsync(int percentProgress)
        {
            _guiHubService.OnDownloadProjectAsync(request.CompanyId, request.UserId, request.Id, percentProgress);
        }

        // Declared outside the try so the finally block can dispose it; it is still null if
        // anything fails before the timer is created, which the null-conditional Dispose allows.
        Timer? progressTimer = null;
        // Started before the token read and the detail request, so when the timer begins its
        // estimate already includes the time those took.
        var totalWatch = Stopwatch.StartNew(); // start stopwatch
        // Starts at 0, below any value the timer computes, so the first tick always reports; if it
        // fires within 200 ms it sends 50 again after the direct report.
        var lastReportedProgress = 0; // variable to track last reported progress to avoid unnecessary updates
        try
        {
            // A missing user or token ends the request before any network call, passing its
            // message through.
            var tokenResult = await ReadTokenAsync();
            if (!tokenResult.Success)
            {
                return new BaseResponse<OpenProjectResponse>(false, null, tokenResult.ErrorMessage);
            }
            var token = tokenResult.Response;

            // Send initial progress update
            OnDownloadProjectAsync(50);
            

            // The detail URL is the base URL plus the ProjectDetail route. PostAsync turns 401,
            // 403 and 400 into a serialized failure body, so those reach the deserializer as JSON
            // rather than as exceptions.
            var json = await PostAsync(GetBaseUrl() + _cloudServiceSetttings.ProjectDetail, request.Id, token);

            // Lenient options: property names match case-insensitively, comments and trailing
            // commas are tolerated, and public fields are bound as well as properties.
            var jsonOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true,
                ReadCommentHandling = System.Text.Json.JsonCommentHandling.Skip,
                AllowTrailingCommas = true,
                IncludeFields = true
            };
            // For monitoring
            progressTimer = new Timer(_ =>
             {
                 // Runs on a thread-pool thread every 15 ms from the first tick. Example: 4,000 ms
                 // elapsed gives 50 + (int)(50.0 * 4000 / 10000) = 70; 9,999 ms gives 99; from
                 // 10,000 ms on the value is 100 or more and is never sent, so the timer alone
                 // never reports completion.
                 var elapsedMs = totalWatch.ElapsedMilliseconds;
                 // Calculate progress based on elapsed time (50% initial + up to 49% based on time, leaving 1% for finalization)
                 var calculatedProgress = 50 + (int)(50.0 * elapsedMs / 10000.0);

                 // Only update if progress increased and is within bounds
                 if (calculatedProgress > lastReportedProgress && calculatedProgress < 100)
                 {
                     OnDownloadProjectAsync(calculatedProgress);
                     // Recorded only after a report, and the check above lets it grow only, so
                     // repeated ticks with the same computed value send nothing.
                     lastReportedProgress = calculatedProgress;
                 }
             }, null, 0, 15);

            // Both a real cloud reply and the failure JSON built by PostAsync pass through this
            // call, so a 401, 403 or 400 ends up in the failure branch below.
            var response = CloudProjectPayloadNormalizer.DeserializeProjectDetail(json, jsonOptions);
            if (response == null)
            {
                return new BaseResponse<OpenProjectResponse>(false, null, "Invalid download response.");
            }

            if (!response.Success || response.Response == null)
            {
                // A missing project is reported as a failure whatever the service's Success flag
                // says. This keeps the service's message, or falls back to a fixed one.
                return new BaseResponse<OpenProjectResponse>(false, null, response.ErrorMessage ?? "Project JSON not found.");
            }
            // IsSynced depends only on UnionMD5: any non-blank hash marks the project synced, a
            // null or blank one marks it not synced.
            var openProjectResponse = response.Response;
            var unionMd5 = openProjectResponse.UnionMD5;
            openProjectResponse.IsSynced = !string.IsNullOrWhiteSpace(unionMd5);
            // Built now and returned unchanged by both exits below, carrying any ErrorMessage the
            // service sent alongside a successful reply; the later storage and save steps never
            // alter it.
            var responseModel = new BaseResponse<OpenProjectResponse>(true, openProjectResponse, response.ErrorMessage);

            // Local storage and entity mapping use this user's Id and CompanyId, while the 3MF and
            // thumbnail paths further down are built from request.UserId.
            var monolithUser = await _userService.ReadFirstUserAsync();
            if (openProjectResponse != null)
            {
                // The three paths are obtained before the snapshot is saved and are recorded in
                // the index item, which is upserted after the snapshot.
                var localProjectJsonPath = await _projectFileStore.GetProjectJsonPathAsync(monolithUser.Payload.Id, openProjectResponse.ProjectId, cancellationToken);
                var localProject3mfPath = await _projectFileStore.GetProject3MfPathAsync(monolithUser.Payload.Id, openProjectResponse.ProjectId, cancellationToken);
                var localThumbnailPath = await _projectFileStore.GetThumbnailPathAsync(monolithUser.Payload.Id, openProjectResponse.ProjectId, cancellationToken);
                await _projectFileStore.SaveSnapshotAsync(monolithUser.Payload.Id, openProjectResponse.ProjectId, openProjectResponse, cancellationToken);
                await _projectFileStore.UpsertIndexItemAsync(
                    monolithUser.Payload.Id,
                    ProjectIndexItem.FromProject(openProjectResponse, false, localThumbnailPath, localProjectJsonPath, localProject3mfPath),
                    cancellationToken);

                // Mapping assigns the entity to the current user's company and id; the settings
                // restore below then edits this same entity in place.
                var mappedProject = _projectMapper.MaptoEntity(
                    openProjectResponse,
                    monolithUser.Payload.CompanyId,
                    monolithUser.Payload.Id
                );

                // Runs before DownloadProjectAsync so the saved entity carries the rebuilt
                // settings; its template writes to the repositories stay even if the later save
                // fails or returns null.
                await RestoreSettingsLikeImport3MfAsync(
                    mappedProject,
                    openProjectResponse.ProjectSettings,
                    monolithUser.Payload.CompanyId,
                    monolithUser.Payload.Id
                );

                // The project service receives the rebuilt entity and the bearer token; only a
                // non-null result leads on to the optional file downloads.
                var savedProject = await _projectService.DownloadProjectAsync(
                    mappedProject,
                    monolithUser.Payload.CompanyId,
                    monolithUser.Payload.Id,
                    token
                );

                if (savedProject != null)
                {
                    // The 3MF and thumbnail are fetched one after the other; each catches its own
                    // errors, so a failed file download never changes the returned response.
                    if (request.IncludeThreeMF)
                    {
                        await DownloadThreeMFToLocalStorageAsync(request, token, cancellationToken);
                        await DownloadThumbnailToLocalStorageAsync(request, token, cancellationToken);
                    }
                    return responseModel;
                }
            }

            return responseModel;
        }
        catch (Exception ex)
        {
            // Any exception from the token read, network calls, deserialization, storage or
            // repositories, cancellation included, becomes a failed response carrying the
            // exception message.
            return new BaseResponse<OpenProjectResponse>(false, null, ex.Message);
        }
        finally
        {
            // Stops further ticks on every exit path, success or failure; a callback already
            // running may still finish after this.
            progressTimer?.Dispose();
        }
    }

    /// <summary>
    /// Fetches the 3MF and writes it to UserData/&lt;user folder&gt;/Project/&lt;project id&gt;.3mf
    /// under the base path. A null or empty download leaves any existing file untouched; a download
    /// with bytes overwrites it.
    /// </summary>
    private async Task DownloadThreeMFToLocalStorageAsync(
        RequestDownloadProject request,
        string token,
        CancellationToken cancellationToken)
    {
        try
        {
            var fileBytes = await DownloadCloudThreeMFAsync(request.Id, token, cancellationToken);
            if (fileBytes == null || fileBytes.Length == 0)
            {
                return;
            }

            var filePath = await BuildProject3MFPathAsync(request.UserId, request.Id, cancellationToken);
            // BuildProject3MFPathAsync has already created this directory; calling CreateDirectory
            // again does nothing when it exists.
            var outputDirectory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrWhiteSpace(outputDirectory))
            {
                Directory.CreateDirectory(outputDirectory);
            }

            // Cancellation during the write is caught below like any other error and only logged
            // to the console.
            await File.WriteAllBytesAsync(filePath, fileBytes, cancellationToken);
        }
        catch (Exception ex)
        {
            // Keep project download successful even if 3MF sync fails.
            Console.WriteLine($"Download 3MF failed for project {request.Id}: {ex.Message}");
        }
    }

    /// <summary>
    /// Same flow as the 3MF download, writing &lt;project id&gt;.png beside it; null or empty bytes
    /// skip the write.
    /// </summary>
    private async Task DownloadThumbnailToLocalStorageAsync(
        RequestDownloadProject request,
        string token,
        CancellationToken cancellationToken)
    {
        try
        {
            var fileBytes = await DownloadCloudThumbnailAsync(request.Id, token, cancellationToken);
            if (fileBytes == null || fileBytes.Length == 0)
            {
                return;
            }

            var filePath = await BuildProjectThumbnailPathAsync(request.UserId, request.Id, cancellationToken);
            var outputDirectory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrWhiteSpace(outputDirectory))
            {
                Directory.CreateDirectory(outputDirectory);
            }

            await File.WriteAllBytesAsync(filePath, fileBytes, cancellationToken);
        }
        catch (Exception ex)
        {
            // Failures are written to the console only; the handler's response is unaffected.
            Console.WriteLine($"Download thumbnail failed for project {request.Id}: {ex.Message}");
        }
    }

    /// <summary>
    /// Posts the project id and file type 3mf as JSON to the resolved file route with a bearer
    /// token and asks for octet-stream. A non-2xx status or any content type other than
    /// application/octet-stream yields null, so an error body is never saved as a 3MF. Unlike the
    /// generic helper, no FileName is sent; network errors throw to the caller.
    /// </summary>
    private async Task<byte[]?> DownloadCloudThreeMFAsync(Guid projectId, string token, CancellationToken cancellationToken)
    {
        using var client = new HttpClient();
        client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);
        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/octet-stream"));

        var payload = new StringContent(
            JsonSerializer.Serialize(new
            {
                Id = projectId,
                FileType = FileType3mf
            }),
            Encoding.UTF8,
            "application/json");

        var route = ResolveProjectFileDownloadRoute();

        var response = await client.PostAsync(GetBaseUrl() + route, payload, cancellationToken);
        if (!response.IsSuccessStatusCode)
        {
            return null;
        }

        var mediaType = response.Content.Headers.ContentType?.MediaType;
        if (!IsOctetStream(mediaType))
        {
            return null;
        }

        return await response.Content.ReadAsByteArrayAsync(cancellationToken);
    }

    /// <summary>
    /// Two attempts: first with FileName '&lt;project id&gt;.png', then without it. The named reply
    /// is accepted as soon as it is non-empty, while the unnamed reply must also pass IsPng. Both
    /// attempts empty, or an unnamed reply failing the byte check, give null.
    /// </summary>
    private async Task<byte[]?> DownloadCloudThumbnailAsync(Guid projectId, string token, CancellationToken cancellationToken)
    {
        var namedPayload = await DownloadCloudProjectFileAsync(
            projectId,
            token,
            $"{projectId}.{FileTypePng}",
            FileTypePng,
            cancellationToken);
        if (namedPayload != null && namedPayload.Length > 0)
        {
            return namedPayload;
        }

        // Backward-compatible attempt for backends that do not include FileName for PNG thumbnails.
        var unnamedPayload = await DownloadCloudProjectFileAsync(
            projectId,
            token,
            null,
            FileTypePng,
            cancellationToken);
        if (unnamedPayload != null && unnamedPayload.Length > 0 && IsPng(unnamedPayload))
        {
            return unnamedPayload;
        }

        return null;
    }

    /// <summary>
    /// Shared POST for project files. A blank fileName leaves FileName out of the JSON body, so
    /// only Id and FileType are sent; otherwise all three are sent. Only a 2xx status with an
    /// octet-stream content type returns the body bytes, anything else returns null.
    /// </summary>
    private async Task<byte[]?> DownloadCloudProjectFileAsync(
        Guid projectId,
        string token,
        string? fileName,
        string fileType,
        CancellationToken cancellationToken)
    {
        using var client = new HttpClient();
        client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);
        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/octet-stream"));

        object payloadObj;
        if (string.IsNullOrWhiteSpace(fileName))
        {
            payloadObj = new
            {
                Id = projectId,
                FileType = fileType
            };
        }
        else
        {
            payloadObj = new
            {
                Id = projectId,
                FileName = fileName,
                FileType = fileType
            };
        }

        // This StringContent constructor defaults to text/plain; the next line replaces that with
        // application/json without a charset parameter, while the body stays UTF-8.
        var payload = new StringContent(
            JsonSerializer.Serialize(payloadObj),
            Encoding.UTF8);
        payload.Headers.ContentType = new MediaTypeHeaderValue("application/json");

        var route = ResolveProjectFileDownloadRoute();

        var response = await client.PostAsync(GetBaseUrl() + route, payload, cancellationToken);
        if (!response.IsSuccessStatusCode)
        {
            return null;
        }

        var mediaType = response.Content.Headers.ContentType?.MediaType;
        if (!IsOctetStream(mediaType))
        {
            return null;
        }

        return await response.Content.ReadAsByteArrayAsync(cancellationToken);
    }

    /// <summary>
    /// Exact, case-insensitive match on the media type alone; parameters such as charset are not
    /// part of MediaType. A missing Content-Type header gives null and so false.
    /// </summary>
    private static bool IsOctetStream(string? mediaType)
    {
        return string.Equals(mediaType, "application/octet-stream", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Arrays shorter than eight bytes fail at once; longer ones pass only if their first eight
    /// bytes equal the fixed sequence below.
    /// </summary>
    private static bool IsPng(byte[] data)
    {
        if (data.Length < 8)
        {
            return false;
        }

        return data[0] == 0x89 &&
               data[1] == 0x50 &&
               data[2] == 0x4E &&
               data[3] == 0x47 &&
               data[4] == 0x0D &&
               data[5] == 0x0A &&
               data[6] == 0x1A &&
               data[7] == 0x0A;
    }

    /// <summary>
    /// Route choice in order: ProjectFileDownload if non-blank, else PartDownload if non-blank,
    /// else PartUpload rewritten to a download route, else an empty string that leaves the bare
    /// base URL. Example: '/api/upload-part-file' becomes '/api/download-part-file';
    /// '/files/Upload' becomes '/files/download' through the second, case-insensitive replace.
    /// </summary>
    private string ResolveProjectFileDownloadRoute()
    {
        if (!string.IsNullOrWhiteSpace(_cloudServiceSetttings.ProjectFileDownload))
        {
            return _cloudServiceSetttings.ProjectFileDownload;
        }
        if (!string.IsNullOrWhiteSpace(_cloudServiceSetttings.PartDownload))
        {
            return _cloudServiceSetttings.PartDownload;
        }
        return _cloudServiceSetttings.PartUpload?
            .Replace("upload-part-file", "download-part-file", StringComparison.OrdinalIgnoreCase)
            .Replace("upload", "download", StringComparison.OrdinalIgnoreCase)
            ?? string.Empty;
    }

    /// <summary>
    /// Path is &lt;base&gt;/UserData/&lt;user folder&gt;/Project/&lt;project id&gt;.3mf; the
    /// directory is created here, before any bytes are known to exist.
    /// </summary>
    private async Task<string> BuildProject3MFPathAsync(
        Guid userId,
        Guid projectId,
        CancellationToken cancellationToken)
    {
        var basePath = ResolveUserDataBasePath();
        var userDirectory = await ResolveUserDirectoryAsync(userId, cancellationToken);
        var projectDirectory = Path.Combine(basePath, "UserData", userDirectory, "Project");
        Directory.CreateDirectory(projectDirectory);
        return Path.Combine(projectDirectory, $"{projectId}.3mf");
    }

    /// <summary>
    /// Same layout as the 3MF path, ending in &lt;project id&gt;.png; both files share one Project
    /// directory.
    /// </summary>
    private async Task<string> BuildProjectThumbnailPathAsync(
        Guid userId,
        Guid projectId,
        CancellationToken cancellationToken)
    {
        var basePath = ResolveUserDataBasePath();
        var userDirectory = await ResolveUserDirectoryAsync(userId, cancellationToken);
        var projectDirectory = Path.Combine(basePath, "UserData", userDirectory, "Project");
        Directory.CreateDirectory(projectDirectory);
        return Path.Combine(projectDirectory, $"{projectId}.png");
    }

    /// <summary>
    /// The folder name is the stored user's CloudUserId; a missing user or a null or blank
    /// CloudUserId gives 'Default', so all such users share one folder.
    /// </summary>
    private async Task<string> ResolveUserDirectoryAsync(Guid userId, CancellationToken cancellationToken)
    {
        var user = await _monolithUserRepository.ReadByIdAsync(userId, cancellationToken, true);
        var candidate = user.Payload?.CloudUserId;
        return string.IsNullOrWhiteSpace(candidate) ? "Default" : candidate;
    }

    /// <summary>
    /// The ELECTRON_USER_DATA environment variable wins when set and non-blank; otherwise the
    /// application base directory is used, as combining it with an empty segment returns it
    /// unchanged.
    /// </summary>
    private static string ResolveUserDataBasePath()
    {
        var userDataPath = Environment.GetEnvironmentVariable("ELECTRON_USER_DATA");
        if (!string.IsNullOrWhiteSpace(userDataPath))
        {
            return userDataPath;
        }

        return Path.Combine(AppContext.BaseDirectory, "");
    }

    /// <summary>
    /// Posts {ProjectId} as JSON with a bearer token and always returns a string. The body is read
    /// before the status check; 401, 403 and 400 are replaced by a serialized BaseResponse built
    /// from false and the status name, while every other status, 404 and 500 included, returns the
    /// raw body for the caller to parse.
    /// </summary>
    public async Task<string> PostAsync(string postUrl, Guid projectId, string token)
    {
        using var client = new HttpClient();
        client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);

        var jsonToSend = JsonSerializer.Serialize(new { ProjectId = projectId });
        var content = new StringContent(jsonToSend, Encoding.UTF8, "application/json");

        var response = await client.PostAsync(postUrl, content);
        var responseContent = await ReadResponseContentAsync(response.Content);

        return response.StatusCode switch
        {
            HttpStatusCode.Unauthorized => JsonSerializer.Serialize(new BaseResponse(false, "Unauthorized")),
            HttpStatusCode.Forbidden => JsonSerializer.Serialize(new BaseResponse(false, "Forbidden")),
            HttpStatusCode.BadRequest => JsonSerializer.Serialize(new BaseResponse(false, "BadRequest")),
            _ => responseContent
        };
    }

    /// <summary>
    /// Decoding order: the Content-Type charset if present and known, then strict UTF-8, then the
    /// platform default encoding. An unknown charset name makes GetEncoding throw
    /// ArgumentException, which is logged and falls through; strict UTF-8 throws on invalid bytes
    /// instead of substituting, which is what lets the last fallback run.
    /// </summary>
    private static async Task<string> ReadResponseContentAsync(HttpContent content)
    {
        var bytes = await content.ReadAsByteArrayAsync();
        var charset = content.Headers.ContentType?.CharSet;
        if (!string.IsNullOrWhiteSpace(charset))
        {
            try
            {
                return System.Text.Encoding.GetEncoding(charset).GetString(bytes);
            }
            catch (ArgumentException ex)
            {
                Console.WriteLine("Response charset decode failed: " + ex.Message);
            }
        }

        try
        {
            return new System.Text.UTF8Encoding(encoderShouldEmitUTF8Identifier: false, throwOnInvalidBytes: true).GetString(bytes);
        }
        catch (DecoderFallbackException ex)
        {
            Console.WriteLine("UTF8 response decode failed: " + ex.Message);
            return System.Text.Encoding.Default.GetString(bytes);
        }
    }

    /// <summary>
    /// Rebuilds the mapped project's settings against the user's templates and writes non-approved
    /// user-level templates through the repositories. Only entities listed in settings that also
    /// exist on the mapped project survive. A null settings object leaves the project exactly as
    /// mapped.
    /// </summary>
    private async Task RestoreSettingsLikeImport3MfAsync(
        Entities.Project project,
        Aura.Models.DTO.Project.ProjectSettingsDTO settings,
        Guid companyId,
        Guid userId)
    {
        if (settings == null)
        {
            return;
        }

        // The five template reads run concurrently and are awaited together; a failure in any one
        // is rethrown here and turned into a failed response by Handle's catch.
        var templatePlasticsTask = _plasticRepository.ReadByCompanyAndUserIdAsync(companyId, userId);
        var templateCompositesTask = _compositeRepository.ReadByCompanyAndUserIdAsync(companyId, userId);
        var templatePrintersTask = _printerPropertiesRepository.ReadByCompanyAndUserIdAsync(companyId, userId, true);
        var templateProfilesTask = _profileRepository.ReadByCompanyAndUserIdAsync(companyId, userId, true);
        var templateProfileGroupsTask = _profileGroupRepository.ReadByCompanyAndUserIdAsync(companyId, userId);
        await Task.WhenAll(
            templatePlasticsTask,
            templateCompositesTask,
            templatePrintersTask,
            templateProfilesTask,
            templateProfileGroupsTask);

        // A template counts only if approved and not tied to a project (ProjectId null). Grouping
        // by Id keeps the first of any duplicates, so ToDictionary cannot throw.
        var apTemplatePlastics = templatePlasticsTask.Result
            .Where(a => a.IsBelmetoApproved && !a.ProjectId.HasValue)
            .GroupBy(a => a.Id)
            .ToDictionary(g => g.Key, g => g.First());
        var apTemplateComposites = templateCompositesTask.Result
            .Where(a => a.IsBelmetoApproved && !a.ProjectId.HasValue)
            .GroupBy(a => a.Id)
            .ToDictionary(g => g.Key, g => g.First());
        var apTemplatePrinters = templatePrintersTask.Result
            .Where(a => a.IsBelmetoApproved && !a.ProjectId.HasValue)
            .GroupBy(a => a.Id)
            .ToDictionary(g => g.Key, g => g.First());
        var apTemplateProfiles = templateProfilesTask.Result
            .Where(a => a.IsBelmetoApproved && !a.ProjectId.HasValue)
            .GroupBy(a => a.Id)
            .ToDictionary(g => g.Key, g => g.First());
        var apTemplateProfileGroups = templateProfileGroupsTask.Result
            .Where(a => a.IsBelmetoApproved && !a.ProjectId.HasValue)
            .GroupBy(a => a.Id)
            .ToDictionary(g => g.Key, g => g.First());

        // Imported settings are the source of truth for project-local settings.
        var importedPlasticsById = (project.Plastics ?? Enumerable.Empty<Plastic>()).ToDictionary(a => a.Id, a => a);
        // Unlike the profile groups below, plastics, composites and printers are keyed without
        // grouping, so two mapped entities sharing an Id make ToDictionary throw
        // ArgumentException.
        var importedCompositesById = (project.Composites ?? Enumerable.Empty<Composite>()).ToDictionary(a => a.Id, a => a);
        var importedPrintersById = (project.Printers ?? Enumerable.Empty<PrinterProperties>()).ToDictionary(a => a.Id, a => a);
        var importedProfileGroupsById = (project.ProfileGroups ?? Enumerable.Empty<ProfileGroup>())
            .GroupBy(a => a.Id)
            .ToDictionary(g => g.Key, g => g.First());

        // Plastics from project JSON are authoritative for project-local settings.
        var projectPlastics = new List<Plastic>();
        // Walks the DTO list, not the mapped list: a DTO whose Id has no mapped plastic is
        // skipped, and a mapped plastic with no DTO is dropped when project.Plastics is replaced.
        foreach (var plasticDto in settings.Plastics ?? Enumerable.Empty<Aura.Models.DTO.Settings.PlasticDTO>())
        {
            if (!importedPlasticsById.TryGetValue(plasticDto.Id, out var importedPlastic))
            {
                continue;
            }

            // Project-scoped id: the same Id under the current company and user and this project.
            var scopedId = new Aura.API.Contract.ScopedId(importedPlastic.Id, companyId, userId, project.Id);
            // When an approved template exists, the project gets a new approved, project-scoped
            // copy of the imported plastic; the template itself is only tested for presence and is
            // never changed.
            if (apTemplatePlastics.TryGetValue(plasticDto.Id, out var apTemplate))
            {
                var inProjectFromAp = Plastic.FromAuraModel(scopedId, importedPlastic, true);
                inProjectFromAp.SourceType = Plastic.PlasticSourceType.TempProjectCache;
                inProjectFromAp.SourceProjectId = project.Id;
                projectPlastics.Add(inProjectFromAp);
            }
            else
            {
                // With no approved template, a user-level template with no project in its scope is
                // built from the imported data. It is added when absent and updated under the
                // stored Key only when the stored one is not approved; otherwise nothing is
                // written.
                var nonApTemplateScopedId = new Aura.API.Contract.ScopedId(importedPlastic.Id, companyId, userId, null);
                var nonApTemplate = Plastic.FromAuraModel(nonApTemplateScopedId, importedPlastic, false);
                nonApTemplate.SourceType = Plastic.PlasticSourceType.TempProjectCache;
                nonApTemplate.SourceProjectId = project.Id;
                var existingNonApTemplate = await _plasticRepository.ReadByIdAsync(nonApTemplateScopedId);
                if (existingNonApTemplate == null)
                {
                    await _plasticRepository.AddAsync(nonApTemplate);
                }
                else if (!existingNonApTemplate.IsBelmetoApproved)
                {
                    // Never overwrite AP-approved templates with cache data.
                    nonApTemplate.Key = existingNonApTemplate.Key;
                    await _plasticRepository.UpdateAsync(nonApTemplate);
                }

                // In this branch the mapped entity itself, not a scoped copy, stays in the project
                // after its source fields are set.
                importedPlastic.SourceType = Plastic.PlasticSourceType.TempProjectCache;
                importedPlastic.SourceProjectId = project.Id;
                projectPlastics.Add(importedPlastic);
            }
        }
        project.Plastics = projectPlastics;

        // Composites from project JSON are authoritative for project-local settings.
        var projectComposites = new List<Composite>();
        // Same rules as plastics: the DTO list decides what stays, an approved template yields an
        // approved project-scoped copy, and otherwise a user template is added or updated unless
        // an approved one is stored, with the mapped composite kept.
        foreach (var compositeDto in settings.Composites ?? Enumerable.Empty<Aura.Models.DTO.Settings.CompositeDTO>())
        {
            if (!importedCompositesById.TryGetValue(compositeDto.Id, out var importedComposite))
            {
                continue;
            }

            var scopedId = new Aura.API.Contract.ScopedId(importedComposite.Id, companyId, userId, project.Id);
            if (apTemplateComposites.TryGetValue(compositeDto.Id, out var apTemplate))
            {
                var inProjectFromAp = Composite.FromAuraModel(scopedId, importedComposite, true);
                inProjectFromAp.SourceType = Composite.CompositeSourceType.TempProjectCache;
                inProjectFromAp.SourceProjectId = project.Id;
                projectComposites.Add(inProjectFromAp);
            }
            else
            {
                var nonApTemplateScopedId = new Aura.API.Contract.ScopedId(importedComposite.Id, companyId, userId, null);
                var nonApTemplate = Composite.FromAuraModel(nonApTemplateScopedId, importedComposite, false);
                nonApTemplate.SourceType = Composite.CompositeSourceType.TempProjectCache;
                nonApTemplate.SourceProjectId = project.Id;
                var existingNonApTemplate = await _compositeRepository.ReadByIdAsync(nonApTemplateScopedId);
                if (existingNonApTemplate == null)
                {
                    await _compositeRepository.AddAsync(nonApTemplate);
                }
                else if (!existingNonApTemplate.IsBelmetoApproved)
                {
                    // Never overwrite AP-approved templates with cache data.
                    nonApTemplate.Key = existingNonApTemplate.Key;
                    await _compositeRepository.UpdateAsync(nonApTemplate);
                }

                importedComposite.SourceType = Composite.CompositeSourceType.TempProjectCache;
                importedComposite.SourceProjectId = project.Id;
                projectComposites.Add(importedComposite);
            }
        }
        project.Composites = projectComposites;

        // Printers from project JSON are authoritative for project-local settings.
        var projectPrinters = new List<PrinterProperties>();
        // Printers follow the plastic pattern, except that the user template is a DeepCopy of the
        // imported printer instead of a FromAuraModel copy, and the existence read passes an extra
        // true argument.
        foreach (var printerDto in settings.Printers ?? Enumerable.Empty<Aura.Models.DTO.Settings.PrinterDTO>())
        {
            if (!importedPrintersById.TryGetValue(printerDto.Id, out var importedPrinter))
            {
                continue;
            }

            var scopedId = new Aura.API.Contract.ScopedId(importedPrinter.Id, companyId, userId, project.Id);
            if (apTemplatePrinters.TryGetValue(printerDto.Id, out var apTemplate))
            {
                var inProjectFromAp = PrinterProperties.FromAuraModel(scopedId, importedPrinter, true);
                inProjectFromAp.SourceType = PrinterProperties.PrinterPropertiesSourceType.TempProjectCache;
                inProjectFromAp.SourceProjectId = project.Id;
                projectPrinters.Add(inProjectFromAp);
            }
            else
            {
                var nonApTemplateScopedId = new Aura.API.Contract.ScopedId(importedPrinter.Id, companyId, userId, null);
                // Preserve full printer graph (extruders/beds/start-end + print/support setting links)
                // when synchronizing project-owned cache entries.
                var nonApTemplate = importedPrinter.DeepCopy(nonApTemplateScopedId, false);
                nonApTemplate.SourceType = PrinterProperties.PrinterPropertiesSourceType.TempProjectCache;
                nonApTemplate.SourceProjectId = project.Id;
                var existingNonApTemplate = await _printerPropertiesRepository.ReadByIdAsync(nonApTemplateScopedId, true);
                if (existingNonApTemplate == null)
                {
                    await _printerPropertiesRepository.AddAsync(nonApTemplate);
                }
                else if (!existingNonApTemplate.IsBelmetoApproved)
                {
                    // Never overwrite AP-approved templates with cache data.
                    nonApTemplate.Key = existingNonApTemplate.Key;
                    await _printerPropertiesRepository.UpdateAsync(nonApTemplate);
                }

                importedPrinter.SourceType = PrinterProperties.PrinterPropertiesSourceType.TempProjectCache;
                importedPrinter.SourceProjectId = project.Id;
                projectPrinters.Add(importedPrinter);
            }
        }
        project.Printers = projectPrinters;

        // ProfileGroups from project JSON are authoritative for project-local settings.
        var projectProfileGroups = new List<ProfileGroup>();
        // Profile groups differ: both branches put a project-scoped copy, not the mapped entity,
        // into the project list, approved only when an approved template exists. The user template
        // is created from name and printer type only, and an existing non-approved one is patched
        // field by field: the name when it differs by ordinal comparison, the source when its type
        // or project id differ.
        foreach (var profileGroupDto in settings.ProfileGroups ?? Enumerable.Empty<Aura.Models.DTO.Settings.ProfileGroupDTO>())
        {
            if (!importedProfileGroupsById.TryGetValue(profileGroupDto.Id, out var importedProfileGroup))
            {
                continue;
            }

            var scopedId = new Aura.API.Contract.ScopedId(importedProfileGroup.Id, companyId, userId, project.Id);
            if (apTemplateProfileGroups.TryGetValue(profileGroupDto.Id, out var apTemplate))
            {
                var inProjectFromAp = ProfileGroup.FromAuraModel(scopedId, importedProfileGroup, true);
                inProjectFromAp.SourceType = ProfileGroupSourceType.TempProjectCache;
                inProjectFromAp.SourceProjectId = project.Id;
                projectProfileGroups.Add(inProjectFromAp);
            }
            else
            {
                var inProjectNonAp = ProfileGroup.FromAuraModel(scopedId, importedProfileGroup, false);
                inProjectNonAp.SourceType = ProfileGroupSourceType.TempProjectCache;
                inProjectNonAp.SourceProjectId = project.Id;
                projectProfileGroups.Add(inProjectNonAp);

                var nonApTemplateScopedId = new Aura.API.Contract.ScopedId(importedProfileGroup.Id, companyId, userId, null);
                var existingNonApTemplate = await _profileGroupRepository.ReadByIdAsync(nonApTemplateScopedId);
                if (existingNonApTemplate == null)
                {
                    await _profileGroupRepository.CreateAsync(
                        nonApTemplateScopedId,
                        importedProfileGroup.Name,
                        importedProfileGroup.PrinterType,
                        isBelmetoApproved: false,
                        sourceType: ProfileGroupSourceType.TempProjectCache,
                        sourceProjectId: project.Id);
                }
                else if (!existingNonApTemplate.IsBelmetoApproved)
                {
                    // Never overwrite AP-approved templates with cache data.
                    if (!string.Equals(existingNonApTemplate.Name, importedProfileGroup.Name, StringComparison.Ordinal))
                    {
                        await _profileGroupRepository.UpdateNameAsync(existingNonApTemplate, importedProfileGroup.Name);
                    }

                    // Keep project linkage on non-AP template to distinguish project cache data.
                    if (existingNonApTemplate.SourceType != ProfileGroupSourceType.TempProjectCache
                        || existingNonApTemplate.SourceProjectId != project.Id)
                    {
                        await _profileGroupRepository.UpdateSourceAsync(
                            existingNonApTemplate,
                            ProfileGroupSourceType.TempProjectCache,
                            project.Id);
                    }
                }
            }
        }

        // Re-align IDs/keys across restored settings and profiles so viewer/exported models reference the project cache.
        if (projectProfileGroups.Count > 0)
        {
            // Replaced only when at least one group was kept; with an empty or missing DTO list
            // the mapped groups stay, unlike the other lists, which are always replaced.
            project.ProfileGroups = projectProfileGroups;
        }

        // Extruders and slots are filtered to the kept printers' Ids, so entries belonging to
        // printers dropped above leave the project as well.
        var printerIds = projectPrinters.Select(p => p.Id).ToHashSet();
        project.ExtruderPs = (project.ExtruderPs ?? Enumerable.Empty<ExtruderP>())
            .Where(e => printerIds.Contains(e.PrinterId))
            .ToList();
        project.ExtruderCs = (project.ExtruderCs ?? Enumerable.Empty<ExtruderC>())
            .Where(e => printerIds.Contains(e.PrinterId))
            .ToList();
        project.Slots = (project.Slots ?? Enumerable.Empty<Slot>())
            .Where(s => printerIds.Contains(s.PrinterId))
            .ToList();

        // Each kept printer gets its extruder, slot and setting-set lists rebuilt from the project
        // lists by PrinterId. Setting sets are not filtered at project level, only attached per
        // printer.
        foreach (var printer in project.Printers)
        {
            printer.ExtruderPs = project.ExtruderPs.Where(e => e.PrinterId == printer.Id).ToList();
            printer.ExtruderCs = project.ExtruderCs.Where(e => e.PrinterId == printer.Id).ToList();
            printer.Slots = project.Slots.Where(s => s.PrinterId == printer.Id).ToList();
            printer.SettingSets = (project.SettingSets ?? Enumerable.Empty<Aura.Monolith.Domain.Entitites.SettingSet>())
                .Where(s => s.PrinterId == printer.Id)
                .ToList();
        }

        // Built after project.ProfileGroups may have been replaced, so keys come from the restored
        // groups when any were kept, else from the mapped ones; duplicate Ids keep the first key.
        var profileGroupIdToKey = (project.ProfileGroups ?? Enumerable.Empty<ProfileGroup>())
            .GroupBy(g => g.Id)
            .ToDictionary(g => g.Key, g => g.First().Key);

        // Grouped by Id with the first kept, so duplicate profile ids on the mapped project do not
        // throw here.
        var importedProfilesById = (project.Profiles ?? Enumerable.Empty<Aura.Monolith.Domain.Entities.Profile>())
            .GroupBy(p => p.Id)
            .ToDictionary(g => g.Key, g => g.First());

        var alignedProfiles = new List<Aura.Monolith.Domain.Entities.Profile>();
        // Profiles are aligned last so they can use profileGroupIdToKey; as with the other lists,
        // only DTO entries that match a mapped profile produce a result.
        foreach (var profileDto in settings.Profiles ?? Enumerable.Empty<Aura.Models.DTO.Settings.ProfileDTO>())
        {
            if (!importedProfilesById.TryGetValue(profileDto.Id, out var importedProfile))
            {
                continue;
            }

            // Although named for the template, this id carries the project Id and scopes the copy
            // kept inside the project; the user template uses a separate scope with no project.
            var nonApTemplateScopedId = new Aura.API.Contract.ScopedId(importedProfile.Id, companyId, userId, project.Id);
            // Template choice: the approved template with the same Id, else the first approved
            // template whose PrintMode matches ignoring case, else null. Example: an imported
            // profile with no Id match and PrintMode 'fast' takes the first approved profile whose
            // PrintMode is 'FAST'; with several matches the repository's order decides.
            var templateProfile = apTemplateProfiles.TryGetValue(profileDto.Id, out var exactApTemplate)
                ? exactApTemplate
                : apTemplateProfiles.Values.FirstOrDefault(p =>
                    string.Equals(p.PrintMode, importedProfile.PrintMode, StringComparison.OrdinalIgnoreCase));

            // The imported profile's own group id wins; the DTO's is used only when that is null.
            // With neither, the group fields keep whatever the copy carried.
            var mappedProfileGroupId = importedProfile.ProfileGroupId ?? profileDto.ProfileGroupId;

            Aura.Monolith.Domain.Entities.Profile nonApTemplate;
            if (templateProfile != null)
            {
                // With a template, the user template is a non-approved DeepCopy of the template
                // under the imported Id, relinked to the mapped group and, when that group is in
                // profileGroupIdToKey, to its key. It is added or updated under the same rule that
                // leaves an approved stored template untouched.
                var scopedId = new Aura.API.Contract.ScopedId(importedProfile.Id, companyId, userId, null);
                nonApTemplate = templateProfile.DeepCopy(scopedId, isAP: false);
                if (mappedProfileGroupId.HasValue)
                {
                    nonApTemplate.ProfileGroupId = mappedProfileGroupId;
                    if (profileGroupIdToKey.TryGetValue(mappedProfileGroupId.Value, out var groupKey))
                    {
                        nonApTemplate.ProfileGroupKey = groupKey;
                    }
                }
                var existingNonApTemplate = await _profileRepository.ReadByIdAsync(scopedId, true);
                if (existingNonApTemplate == null)
                {
                    await _profileRepository.AddAsync(nonApTemplate);
                }
                else if (!existingNonApTemplate.IsBelmetoApproved)
                {
                    // Never overwrite AP-approved templates with cache data.
                    nonApTemplate.Key = existingNonApTemplate.Key;
                    await _profileRepository.UpdateAsync(nonApTemplate);
                }

                // The project entry is built from the imported data, not from the template, but
                // takes its Key from a project-scoped DeepCopy of the user template; that copy
                // itself is not stored.
                var projectCopy = nonApTemplate.DeepCopy(nonApTemplateScopedId, isAP: false);
                var inProjectFromAp = Aura.Monolith.Domain.Entities.Profile.FromAuraModel(nonApTemplateScopedId, importedProfile, isAP: false);
                inProjectFromAp.Key = projectCopy.Key;
                if (mappedProfileGroupId.HasValue)
                {
                    inProjectFromAp.ProfileGroupId = mappedProfileGroupId;
                    if (profileGroupIdToKey.TryGetValue(mappedProfileGroupId.Value, out var projectGroupKey))
                    {
                        inProjectFromAp.ProfileGroupKey = projectGroupKey;
                    }
                }
                alignedProfiles.Add(inProjectFromAp);
            }
            else
            {
                // Without any template the user template comes straight from the imported profile,
                // and the project entry keeps its own Key.
                var scopedId = new Aura.API.Contract.ScopedId(importedProfile.Id, companyId, userId, null);
                nonApTemplate = Aura.Monolith.Domain.Entities.Profile.FromAuraModel(scopedId, importedProfile, isAP: false);
                var existingNonApTemplate = await _profileRepository.ReadByIdAsync(scopedId, true);
                if (existingNonApTemplate == null)
                {
                    await _profileRepository.AddAsync(nonApTemplate);
                }
                else if (!existingNonApTemplate.IsBelmetoApproved)
                {
                    // Never overwrite AP-approved templates with cache data.
                    nonApTemplate.Key = existingNonApTemplate.Key;
                    await _profileRepository.UpdateAsync(nonApTemplate);
                }

                var inProjectFromAp = Aura.Monolith.Domain.Entities.Profile.FromAuraModel(nonApTemplateScopedId, importedProfile, isAP: false);
                if (mappedProfileGroupId.HasValue)
                {
                    inProjectFromAp.ProfileGroupId = mappedProfileGroupId;
                    if (profileGroupIdToKey.TryGetValue(mappedProfileGroupId.Value, out var groupKey))
                    {
                        inProjectFromAp.ProfileGroupKey = groupKey;
                    }
                }
                alignedProfiles.Add(inProjectFromAp);
            }
        }
        // The project's profiles become exactly the aligned list, in DTO order; mapped profiles
        // not named by a DTO are dropped.
        project.Profiles = alignedProfiles;
    }

}

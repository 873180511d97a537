/*
 * Moves project part and mask STL models between entities, local file storage and a cloud download
 * endpoint, with every file keyed under a companyId/userId/projectId prefix. Writing stores each
 * part's model text as an ASCII file and replaces the part's Model with that relative path.
 * Downloading posts one request per part and mask with a bearer token and writes the returned
 * bytes to the same path layout. DownloadProjectAsync deletes any existing record for the project,
 * downloads its files and then recreates the record, while UpdateProjectPartsAsync writes mask
 * models before saving part changes. Failures come back as false or an Error result; the internal
 * file helpers throw only when both part collections are null.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Aura.Monolith.Domain.Configurations;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Services.Entities;
using NLog;
using Aura.Models.Entities.Project;
using Aura.Util.Services.Files;
using Aura.Util;

namespace Aura.Monolith.Domain.Services;

public partial class ProjectService : IProjectService
{
    /// <summary>
    /// Writes each part's model text to storage concurrently and rewrites each part.Model to its
    /// relative path, so after a call the entities hold paths instead of geometry. It returns false
    /// if any write fails, and with wipeOnFailure it deletes every listed file, including those
    /// that were written successfully.
    /// </summary>
    private async Task<bool> WriteProjectFilesAsync(System.Guid companyId, System.Guid userId, System.Guid projectId, IEnumerable<Part>? parts,
        IEnumerable<MaskPart>? maskParts, ILogger logger, bool wipeOnFailure = false)
    {
        // Both collections being null is a caller error, but an empty collection is accepted:
        // Task.WhenAll over an empty array completes at once and the method returns true.
        if (parts == null && maskParts == null)
        {
            throw new ArgumentException("Parts or maskParts must be provided");
        }
        // For example, company A, user B and project C give "A/B/C", so part P is stored at
        // "A/B/C/P/part.STL".
        var pref = $"{companyId}/{userId}/{projectId}";
        var fileNames = new List<string>();
        var uploads = new List<Task<string>>();
        if (parts != null)
        {
            foreach (var part in parts)
            {
                fileNames.Add($"{pref}/{part.Id}/part.STL");
                // This line must read part.Model before the next line overwrites it with the path.
                // Encoding.ASCII replaces any non-ASCII character with '?'.
                uploads.Add(_fileService.WriteToAsync(fileNames.Last(), new MemoryStream(Encoding.ASCII.GetBytes(part.Model)),
                    CancellationToken));
                part.Model = pref + "/" + part.Id.ToString() + "/part.STL";
            }
        }

        // WhenAll waits for every write to finish, and awaiting it rethrows the first failure,
        // which the catch below logs and turns into false.
        var upload = Task.WhenAll(uploads.ToArray());
        try
        {
            await upload;
        }
        catch (Exception e)
        {
            logger.Error("Uploading project files failed: " + e.Message);
            if (wipeOnFailure)
            {
                await _fileService.DeleteFilesAsync(fileNames);
            }

            return false;
        }

        if (!upload.IsCompleted)
        {
            logger.Warn($"Uploading project files not completed: {upload.Status}");
            if (wipeOnFailure)
            {
                await _fileService.DeleteFilesAsync(fileNames);
            }

            return false;
        }

        return true;
    }



    /// <summary>
    /// Resolves a cloud token, then downloads every part and mask file concurrently through
    /// DownloadCloudPartFileToLocalAsync. That helper reports failure as false instead of throwing,
    /// so the results are checked after the await as well as through the catch.
    /// </summary>
    private async Task<bool> DownloadProjectFilesAsync(System.Guid companyId, System.Guid userId, System.Guid projectId, IEnumerable<Part>? parts,
        IEnumerable<MaskPart>? maskParts, ILogger logger, string? cloudToken = null, bool wipeOnFailure = false)
    {
        if (parts == null && maskParts == null)
        {
            throw new ArgumentException("Parts or maskParts must be provided");
        }
        var pref = $"{companyId}/{userId}/{projectId}";
        // An explicit cloudToken takes priority; a null or blank one falls back to the token
        // stored on the first user returned by the user service.
        var token = cloudToken;
        if (string.IsNullOrWhiteSpace(token))
        {
            var userResult = await _userService.ReadFirstUserAsync();
            token = userResult.Payload?.Token;
        }
        // With no usable token from either source, the method stops before any request is sent.
        if (string.IsNullOrWhiteSpace(token))
        {
            logger.Error("Downloading project files failed: cloud token is empty");
            return false;
        }

        var fileNames = new List<string>();
        var downloads = new List<Task<bool>>();
        if (parts != null)
        {
            foreach (var part in parts)
            {
                // The file name matches the layout WriteProjectFilesAsync uses for parts, so a
                // later write or download for the same part replaces the same local file.
                fileNames.Add($"{pref}/{part.Id}/part.STL");
                downloads.Add(DownloadCloudPartFileToLocalAsync(
                    token: token,
                    projectId: projectId,
                    partId: part.Id,
                    category: "parts",
                    localFileName: fileNames.Last(),
                    logger: logger));
                // Parts get their Model rewritten to the local path, while mask parts keep
                // whatever Model value they already had.
                part.Model = pref + "/" + part.Id.ToString() + "/part.STL";
            }
        }

        if (maskParts != null)
        {
            foreach (var maskPart in maskParts)
            {
                // Masks are stored under the same prefix as "mask.STL" and are requested with the
                // "masks" category instead of "parts".
                fileNames.Add($"{pref}/{maskPart.Id}/mask.STL");
                downloads.Add(DownloadCloudPartFileToLocalAsync(
                    token: token,
                    projectId: projectId,
                    partId: maskPart.Id,
                    category: "masks",
                    localFileName: fileNames.Last(),
                    logger: logger));
                maskPart.Model = maskPart.Model;
            }
        }

        var upload = Task.WhenAll(downloads.ToArray());
        try
        {
            await upload;
        }
        catch (Exception e)
        {
            logger.Error("Uploading project files failed: " + e.Message);
            if (wipeOnFailure)
            {
                await _fileService.DeleteFilesAsync(fileNames);
            }

            return false;
        }

        // A single false from any download fails the whole batch, even though all the other files
        // may already be on disk.
        if (!upload.IsCompleted || upload.Result.Any(x => !x))
        {
            logger.Warn($"Uploading project files not completed: {upload.Status}");
            if (wipeOnFailure)
            {
                await _fileService.DeleteFilesAsync(fileNames);
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Posts the JSON body {projectId, partId, category} with a bearer Authorization header and an
    /// octet-stream Accept header. It writes the response bytes to localFileName only if the status
    /// is a success, the content type is application/octet-stream and the body is non-empty. Any
    /// exception, including cancellation, is logged and returned as false.
    /// </summary>
    private async Task<bool> DownloadCloudPartFileToLocalAsync(string token, Guid projectId, Guid partId, string category, string localFileName, ILogger logger)
    {
        try
        {
            // A new HttpClient is created for every file and disposed when the method returns.
            using var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/octet-stream"));
            var payloadJson = JsonSerializer.Serialize(new
            {
                projectId = projectId,
                partId = partId,
                category = category
            });
            using var content = new StringContent(payloadJson, Encoding.UTF8, "application/json");
            var response = await client.PostAsync(GetBaseUrl() + ResolvePartDownloadRoute(), content, CancellationToken);
            if (!response.IsSuccessStatusCode)
            {
                logger.Error($"Download cloud file failed, projectId={projectId}, partId={partId}, category={category}, status={response.StatusCode}");
                return false;
            }

            // MediaType excludes parameters such as charset, and the comparison ignores case, so
            // "Application/Octet-Stream" passes here.
            if (!string.Equals(response.Content.Headers.ContentType?.MediaType, "application/octet-stream", StringComparison.OrdinalIgnoreCase))
            {
                logger.Error($"Download cloud file failed, projectId={projectId}, partId={partId}, category={category}, invalid content-type={response.Content.Headers.ContentType?.MediaType}");
                return false;
            }

            var content_bytes = await response.Content.ReadAsByteArrayAsync(CancellationToken);
            if (content_bytes == null || content_bytes.Length == 0)
            {
                logger.Error($"Download cloud file failed, projectId={projectId}, partId={partId}, category={category}, empty content");
                return false;
            }

            await _fileService.WriteToAsync(localFileName, content_bytes, CancellationToken);
            return true;
        }
        catch (Exception e)
        {
            logger.Error($"Download cloud file failed, projectId={projectId}, partId={partId}, category={category}: {e.Message}");
            return false;
        }
    }

    /// <summary>
    /// A non-empty service URL from the cloud settings configuration service overrides the
    /// statically configured ServiceUrl.
    /// </summary>
    private string GetBaseUrl()
    {
        var serviceUrl = _cloudSettingsConfigurationService.ReadServiceUrl();
        return string.IsNullOrEmpty(serviceUrl) ? _cloudServiceSetttings.ServiceUrl : serviceUrl;
    }

    /// <summary>
    /// Uses PartDownload when it is set. Otherwise it derives the route from PartUpload; for
    /// example, "api/upload-part-file" becomes "api/download-part-file", and "files/upload" becomes
    /// "files/download". A null PartUpload gives an empty route, so the request goes to the base
    /// URL alone.
    /// </summary>
    private string ResolvePartDownloadRoute()
    {
        if (!string.IsNullOrWhiteSpace(_cloudServiceSetttings.PartDownload))
        {
            return _cloudServiceSetttings.PartDownload;
        }

        return (_cloudServiceSetttings.PartUpload ?? string.Empty)
            .Replace("upload-part-file", "download-part-file", StringComparison.OrdinalIgnoreCase)
            .Replace("upload", "download", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Loads the project to get its company and user ids, which are needed for mask file paths, and
    /// returns Error if the project cannot be read. Each mask's model is written to storage before
    /// the repository saves the parts, masks and layup rules.
    /// </summary>
    public async Task<RequestResult<bool>> UpdateProjectPartsAsync(
        Guid projectId,
       IEnumerable<Part>? parts,
       IEnumerable<MaskPart>? maskParts,
       IEnumerable<LayupRule>? layupRules )
    {

        var getProject = await _projectRepository.ReadAsync(projectId, CancellationToken);
        if (getProject.Status != DbRequestStatus.Ok || getProject.Payload == null)
        {
            return new RequestResult<bool>(DbRequestStatus.Error, false);
        }

        LogManager.GetCurrentClassLogger()
            .WithProperty("projectId", projectId)
            .Info($"Updating project parts...");

        if (maskParts != null)
        {
            foreach (var masksPart in maskParts)
            {
                await UploadMaskModelAsync(projectId, getProject.Payload.CompanyId, getProject.Payload.UserId, masksPart.Id, masksPart.Model);
            }
        }

        var updatePartsResult = await _projectRepository.UpdateProjectPartsByIdAsync(projectId, parts, maskParts, layupRules, CancellationToken);
        if (!updatePartsResult.IsOk())
        {
            return new RequestResult<bool>(DbRequestStatus.Error, false);
        }

        return new RequestResult<bool>(DbRequestStatus.Ok, true);
    }
    
    /// <summary>
    /// Writes one mask's model text to "{companyId}/{userId}/{projectId}/{maskId}/mask.STL", the
    /// same path a cloud download of that mask writes to. A failed write is reported on the console
    /// and returned as an Error result.
    /// </summary>
    private async Task<RequestResult<bool>> UploadMaskModelAsync(Guid projecId,  Guid companyId, Guid userId, Guid maskId, string model)
    {
        var pref = companyId.ToString() + "/" + userId.ToString() + "/" + projecId.ToString();
        var path = pref + "/" + maskId.ToString() + "/mask.STL";
        var uploads = _fileService.WriteToAsync(path,
            new MemoryStream(Encoding.ASCII.GetBytes(model)),
            CancellationToken);
        try
        {
            await uploads;
        }
        catch (Exception e)
        {
            Console.WriteLine("UploadMaskModelResponse " + path + ": uploading  failed: " + e.Message);
            return new RequestResult<bool>(DbRequestStatus.Error, false);
        }

        return new RequestResult<bool>(DbRequestStatus.Ok, true);
    }

    public async Task<RequestResult<bool>> UpdateLastSlicingDateTimeAsync(string projectPath, DateTime lastSlicingDateTime)
    {
        // projectPath must start with "companyId/userId/projectId", so the third segment is parsed
        // as the project id. A path with fewer than three segments, or a third segment that is not
        // a GUID, throws instead of returning an Error result.
        var projectId = Guid.Parse(projectPath.Split('/')[2]);
        LogManager.GetCurrentClassLogger()
            .WithProperty("projectId", projectId)
            .Info($"Updating project last slicing dateTime: {lastSlicingDateTime}");
        var updateResult = await _projectRepository.UpdateLastSlicingDateTimeAsync(projectId, lastSlicingDateTime, CancellationToken);
        if (!updateResult.IsOk())
        {
            return new RequestResult<bool>(DbRequestStatus.Error, false);
        }

        return updateResult;

    }

    /// <summary>
    /// Replaces the stored copy of a project with one rebuilt from the cloud. Because the delete
    /// happens first, a failed download leaves no stored record for that project.
    /// </summary>
    public async Task<RequestResult<bool>> DownloadProjectAsync(Aura.Monolith.Domain.Entities.Project project, System.Guid companyId, System.Guid userId, string? cloudToken = null)
    {
        try
        {
            var projectId = project.Id;
            var dbProject = await _projectRepository.ReadAsync(projectId, CancellationToken, true);
            if (dbProject.IsOk() && dbProject.Payload != null)
            {
                var entity = dbProject.Payload;
                await _projectRepository.DeleteAsync(entity, CancellationToken);
            }

            var logger = LogManager.GetCurrentClassLogger()
                .WithProperty("projectId", projectId);

            logger.Info($"local sync project: {projectId}");

            // Files are placed under the companyId and userId parameters, not under the project's
            // own CompanyId and UserId.
            var writeResult =
                await DownloadProjectFilesAsync(companyId, userId, projectId, project.ProjectData.Parts, project.ProjectData.MaskParts, logger, cloudToken);
            if (writeResult == false)
            {
                return new RequestResult<bool>(DbRequestStatus.Error, false);
            }

            // The project is marked non-temporary and its cache-derived profile groups are
            // promoted before the record is created.
            project.IsTemp = 0;
            await PromoteCacheDerivedProfileGroupsAsync(project.CompanyId, project.UserId, project.Id);
            var createResult = await _projectRepository.CreateAsync(project, CancellationToken);
            if (!createResult.IsOk() || createResult.Payload == null)
            {
                return new RequestResult<bool>(createResult.Status, false);
            }

            return new RequestResult<bool>(DbRequestStatus.Ok, true);
        }
        catch (Exception e)
        {
            // Any exception, including the ArgumentException raised when the project has neither
            // parts nor mask parts, is returned as an Error result carrying its message.
            return new RequestResult<bool>(DbRequestStatus.Error, false, e.Message);
        }
    }
}

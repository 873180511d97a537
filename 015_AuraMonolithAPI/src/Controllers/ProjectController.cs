using Aura.Monolith.API.Contract.Requests.Project;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Monolith.API.Controllers;

/// <summary>
/// Sends each project request of the contract that has a handler; every answer comes back as 200
/// with the handler's response, as in the settings controllers. The two imports take their file
/// from a form.
/// </summary>
[ApiController]
[Route("api/[controller]")]
public class ProjectController : ControllerBase
{
    private readonly IMediator _mediator;

    public ProjectController(IMediator mediator)
    {
        _mediator = mediator;
    }

    [HttpPost("create-project")]
    public async Task<IActionResult> CreateProject(CreateProjectRequest request) =>
        Ok(await _mediator.Send(new CreateProjectRequestInner(request, request.UserId, request.CompanyId)));

    [HttpPost("open-project")]
    public async Task<IActionResult> OpenProject(OpenProjectRequest request) =>
        Ok(await _mediator.Send(new OpenProjectRequestInner(request, request.UserId, request.CompanyId)));

    [HttpPost("save-project")]
    public async Task<IActionResult> SaveProject(SaveProjectRequest request) =>
        Ok(await _mediator.Send(new SaveProjectRequestInner(request, request.UserId, request.CompanyId)));

    [HttpPost("update-project-name")]
    public async Task<IActionResult> UpdateProjectName(UpdateProjectNameRequest request) => Ok(await _mediator.Send(request));

    [HttpPost("remove-project-cache")]
    public async Task<IActionResult> RemoveProjectCache(RemoveProjectCacheRequest request) =>
        Ok(await _mediator.Send(new RemoveProjectCacheRequestInner(request.UserId, request.CompanyId)));

    [HttpPost("read-user-projects")]
    public async Task<IActionResult> ReadUserProjects(RequestReadUserProjects request) => Ok(await _mediator.Send(request));

    [HttpPost("delete-project")]
    public async Task<IActionResult> DeleteProject(RequestDeleteProject request) => Ok(await _mediator.Send(request));

    [HttpPost("update-project-parts")]
    public async Task<IActionResult> UpdateProjectParts(UpdateProjectPartsRequest request) => Ok(await _mediator.Send(request));

    [HttpPost("update-project-sems")]
    public async Task<IActionResult> UpdateProjectSEMs(UpdateProjectSEMsRequest request) => Ok(await _mediator.Send(request));

    [HttpPost("update-project-settings-set")]
    public async Task<IActionResult> UpdateProjectSettingsSet(UpdateProjectSettingsSetRequest request) => Ok(await _mediator.Send(request));

    [HttpPost("update-project-thumbnail")]
    public async Task<IActionResult> UpdateProjectThumbnail(UpdateProjectThumbnail request) => Ok(await _mediator.Send(request));

    [HttpPost("upload-part-model")]
    public async Task<IActionResult> UploadPartModel(UploadPartModelRequest request) => Ok(await _mediator.Send(request));

    [HttpPost("read-part-model")]
    public async Task<IActionResult> ReadPartModel(ReadPartModelRequest request) => Ok(await _mediator.Send(request));

    [HttpPost("get-profile-by-mode")]
    public async Task<IActionResult> GetProfileByMode(RequestGetProfileByMode request) => Ok(await _mediator.Send(request));

    [HttpPost("get-project-templates")]
    public async Task<IActionResult> GetProjectTemplates() => Ok(await _mediator.Send(new RequestGetProjectTemplates()));

    [HttpPost("project-template-entitys")]
    public async Task<IActionResult> ProjectTemplateEntitys(RequestProjectTemplateEntitys request) => Ok(await _mediator.Send(request));

    [HttpPost("get-operate-mode-lists")]
    public async Task<IActionResult> GetOperateModeLists() => Ok(await _mediator.Send(new RequestGetOperateModeLists()));

    [HttpPost("export-project")]
    public async Task<IActionResult> ExportProject(ExportProjectRequest request) => Ok(await _mediator.Send(request));

    [HttpPost("import-project")]
    public async Task<IActionResult> ImportProject([FromForm] Guid userId, [FromForm] Guid companyId, IFormFile project) =>
        Ok(await _mediator.Send(new ImportProjectRequest(userId, companyId, project)));

    [HttpPost("export-3mf")]
    public async Task<IActionResult> Export3MF(Export3MFRequest request) => Ok(await _mediator.Send(request));

    [HttpPost("import-3mf")]
    public async Task<IActionResult> Import3MF([FromForm] Guid userId, [FromForm] Guid companyId, IFormFile file,
        [FromForm] string? projectName, [FromForm] Guid? printerId, [FromForm] List<Import3MFPartModel>? parts) =>
        Ok(await _mediator.Send(new Import3MFRequest(userId, companyId, file, projectName, printerId, parts)));

    [HttpPost("export-project-preset")]
    public async Task<IActionResult> ExportProjectPreset(ExportProjectPresetRequest request) => Ok(await _mediator.Send(request));

    [HttpPost("migrate-legacy-profiles")]
    public async Task<IActionResult> MigrateLegacyProfiles(MigrateLegacyProfilesRequest request) => Ok(await _mediator.Send(request));

    [HttpPost("migrate-project-index")]
    public async Task<IActionResult> MigrateProjectIndex(MigrateProjectIndexRequest request) => Ok(await _mediator.Send(request));

    [HttpPost("create-company-user")]
    public async Task<IActionResult> CreateCompanyUser(CreateCompanyUserRequest request) => Ok(await _mediator.Send(request));

    [HttpPost("get-db-version")]
    public async Task<IActionResult> GetDbVersion() => Ok(await _mediator.Send(new GetDbVersionRequest()));

    [HttpPost("read-cloud-projects")]
    public async Task<IActionResult> ReadCloudProjects(RequestCloudProjects request) => Ok(await _mediator.Send(request));

    [HttpPost("download-project")]
    public async Task<IActionResult> DownloadProject(RequestDownloadProject request) => Ok(await _mediator.Send(request));

    [HttpPost("sync-all-projects")]
    public async Task<IActionResult> SyncAllProjects(RequestSyncAllProjects request) => Ok(await _mediator.Send(request));

    [HttpPost("delete-sync-project")]
    public async Task<IActionResult> DeleteSyncProject(RequestDeleteSyncProject request) => Ok(await _mediator.Send(request));
}

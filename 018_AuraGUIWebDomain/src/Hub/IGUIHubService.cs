/*
 * Contract used with SignalR. The Add and Delete methods take the calling connection's
 * HubCallerContext and a company id to join or leave a progress group for generation, geometry
 * loading, upload or download. The On methods report progress for a project under a company.
 */
using Microsoft.AspNetCore.SignalR;

namespace Aura.GUI.Web.Domain.Hub;

public interface IGUIHubService
{
    Task AddToGenerationProgressGroupAsync(HubCallerContext context, Guid companyId);

    Task DeleteFromGenerationProgressGroupAsync(HubCallerContext context, Guid companyId);

    Task AddToLoadGeometryProgressGroupAsync(HubCallerContext context, Guid companyId);

    Task DeleteFromLoadGeometryProgressGroupAsync(HubCallerContext context, Guid companyId);

    /// <summary>
    /// Callers that pass only the percentage get an empty run id, sequence 0, state "Running" and
    /// zero work counts.
    /// </summary>
    Task OnGenerationProgress(
        Guid companyId,
        Guid projectId,
        double percentProgress,
        string? message = null,
        Guid runId = default,
        long sequence = 0,
        string state = "Running",
        int completedWork = 0,
        int totalWork = 0);

    Task OnGeometryLoadingProgress(
        Guid companyId,
        Guid projectId,
        int percentProgress);

    Task AddToUploadProgressGroupAsync(HubCallerContext context, Guid companyId);

    Task DeleteFromUploadProgressGroupAsync(HubCallerContext context, Guid companyId);

    Task AddToDownloadProgressGroupAsync(HubCallerContext context, Guid companyId);

    Task DeleteFromDownloadProgressGroupAsync(HubCallerContext context, Guid companyId);

    Task OnUploadProjectAsync(Guid companyId, Guid userId, Guid projectId, int percentProgress);

    Task OnDownloadProjectAsync(Guid companyId, Guid userId, Guid projectId, int percentProgress);
}

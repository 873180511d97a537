/*
 * Manages per-company SignalR groups and pushes progress messages to them. Join and leave methods
 * pass the caller's context and a HubData group name to the base AddToGroup or DeleteFromGroup.
 * The On methods build a response and send it through HubContext to every connection in the
 * matching company group. Because HubContext works outside a hub call, code outside a hub
 * invocation can report progress through this singleton.
 */
using System;
using System.Threading.Tasks;
using Aura.GUI.Web.Contract.HubClient;
using Aura.GUI.Web.Contract.Responses.Project;
using Aura.GUI.Web.Contract.Responses.Slicing;
using Aura.GUI.Web.Domain.Hub;
using Aura.Util.Hubs;
using Microsoft.AspNetCore.SignalR;

namespace Aura.GUI.Web.Infrastructure.Hub;

public class GUIHubService : BaseHubService<GUIHub, IGUIHubClient>, IGUIHubService
{
    public GUIHubService(IHubContext<GUIHub, IGUIHubClient> hubContext, GUIHubConnectionStorage hubConnectionStorage) : 
        base (hubContext, hubConnectionStorage) { }

    public async Task AddToGenerationProgressGroupAsync(HubCallerContext context, Guid companyId)
    {
        // Joining and broadcasting must use the same HubData name method; a connection in the
        // generation group does not receive geometry, upload or download messages.
        await AddToGroup(context, HubData.GetGenerationProgressGroupName(companyId));
    }

    public async Task AddToLoadGeometryProgressGroupAsync(HubCallerContext context, Guid companyId)
    {
        await AddToGroup(context, HubData.GetLoadGeometryProgressGroupName(companyId));
    }

    public async Task DeleteFromGenerationProgressGroupAsync(HubCallerContext context, Guid companyId)
    {
        await DeleteFromGroup(context, HubData.GetGenerationProgressGroupName(companyId));
    }

    public async Task DeleteFromLoadGeometryProgressGroupAsync(HubCallerContext context, Guid companyId)
    {
        await DeleteFromGroup(context, HubData.GetLoadGeometryProgressGroupName(companyId));
    }

    /// <summary>
    /// The defaults describe a running step with an empty run id, sequence 0 and no work counts, so
    /// a caller that passes only the percent sends exactly that.
    /// </summary>
    public async Task OnGenerationProgress(Guid companyId, Guid projectId, double percentProgress,
        string message = null, Guid runId = default, long sequence = 0, string state = "Running", int completedWork = 0, int totalWork = 0)
    {
        var responseGenerationProgress = new ResponseGenerationProgress(projectId, percentProgress, message, runId, sequence, state, completedWork, totalWork);
        Console.WriteLine($"OnGenerationProgress: {percentProgress}, State: {state}, Message: {message}");
        // Sending to a group with no members completes without error, so progress sent before any
        // client joins is not delivered.
        await HubContext.Clients.Group(HubData.GetGenerationProgressGroupName(companyId))
            .ReceiveGenerationProgress(responseGenerationProgress);
    }

    public async Task OnGeometryLoadingProgress(Guid companyId, Guid projectId, int percentProgress)
    {
        // Geometry progress reuses the generation response, built from just the project and
        // percent, but goes to the geometry group through LoadPartsProgress.
        var responseGenerationProgress = new ResponseGenerationProgress(projectId, percentProgress);
        Console.WriteLine($"OnGeometryLoadingProgress: {percentProgress}");
        await HubContext.Clients.Group(HubData.GetLoadGeometryProgressGroupName(companyId))
            .LoadPartsProgress(responseGenerationProgress);
    }

    public async Task AddToUploadProgressGroupAsync(HubCallerContext context, Guid companyId)
    {
        await AddToGroup(context, HubData.GetUploadProgressGroupName(companyId));
    }

    public async Task DeleteFromUploadProgressGroupAsync(HubCallerContext context, Guid companyId)
    {
        await DeleteFromGroup(context, HubData.GetUploadProgressGroupName(companyId));
    }

    public async Task AddToDownloadProgressGroupAsync(HubCallerContext context, Guid companyId)
    {
        await AddToGroup(context, HubData.GetDownloadProgressGroupName(companyId));
    }

    public async Task DeleteFromDownloadProgressGroupAsync(HubCallerContext context, Guid companyId)
    {
        await DeleteFromGroup(context, HubData.GetDownloadProgressGroupName(companyId));
    }

    public async Task OnDownloadProjectAsync(Guid companyId, Guid userId, Guid projectId, int percentProgress)
    {
        // Download progress goes to the company's download group, and every connection in that
        // group receives it.
        var responseDownloadProgress = new ResponseDownloadProgress(projectId, percentProgress);

        await HubContext.Clients.Group(HubData.GetDownloadProgressGroupName(companyId))
            .ReceiveDownloadProjectProgress(responseDownloadProgress);
    }

    public async Task OnUploadProjectAsync(Guid companyId, Guid userId, Guid projectId, int percentProgress)
    {
        var responseUploadProgress = new ResponseUploadProgress(projectId, percentProgress);

        // Upload progress follows the same path through the upload group and
        // ReceiveUploadProjectProgress.
        await HubContext.Clients.Group(HubData.GetUploadProgressGroupName(companyId))
            .ReceiveUploadProjectProgress(responseUploadProgress);
    }
}

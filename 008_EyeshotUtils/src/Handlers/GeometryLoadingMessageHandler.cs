/*
 * Handles OpenModelsRequest by delegating file loading to the geometry load service. It relays the
 * service's progress percentages to the GUI hub for the request's company and project. The tuple
 * result is then turned into a response. Every response reports 100 percent progress.
 */
using Aura.GUI.Web.Domain.Hub;
using Eyeshot.Utils.Contracts.Requests;
using Eyeshot.Utils.Contracts.Responses;
using Eyeshot.Utils.Services;
using MediatR;

namespace Eyeshot.Utils.Handlers;

public class GeometryLoadingMessageHandler : IRequestHandler<OpenModelsRequest, OpenModelsResponse>
{
    #region Ctor
    public GeometryLoadingMessageHandler(IGeometryLoadService geoLoadService, IGUIHubService guiHubService)
    {
        GeoLoadService = geoLoadService;
        GuiHubService = guiHubService;
    }

    protected virtual IGeometryLoadService GeoLoadService { get; }
    
    protected virtual IGUIHubService GuiHubService { get; }
    #endregion
    
    #region MediatR Methods
    
    public async Task<OpenModelsResponse> Handle(OpenModelsRequest request, CancellationToken cancellationToken)
    {
        // The handler subscribes before calling OpenModels, so percentages raised during
        // translation reach the hub. The async lambda is not awaited by whoever raises the event.
        GeoLoadService.LoadingPartsProgressChanged += async (_, percent) =>
        {
            await GuiHubService.OnGeometryLoadingProgress(request.CompanyId, request.ProjectId, percent);
        };
        
        var geometryLoadResults = await GeoLoadService.OpenModels(request.FilePaths, request.CurrentAccuracy, cancellationToken);

        // Success depends only on geoData being non-null, so an empty array still counts as
        // success.
        if(geometryLoadResults is { geoData: not null })
        {
            var geoData = geometryLoadResults.geoData;
            return new OpenModelsResponse(true, request.ProjectId, 100, geoData);
        }
        
        // When neither geoData nor an exception is present, the response falls through to a
        // generic "Unknown Error" message.
        if (geometryLoadResults.exception != null)
        {
            return new OpenModelsResponse(false, request.ProjectId, 100, null, geometryLoadResults.exception.Message);
        }
        
        return new OpenModelsResponse(false, request.ProjectId, 100, null, "Unknown Error");
    }
    #endregion
}

/*
 * Handles RequestCommitPlasticRetractMinimumTravelNoCrossing by forwarding the request's Id to the
 * matching PlasticService commit method. The outcome is wrapped in a BaseResponse, with the
 * exception message on failure.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.CommitPlasticHandlers;

public class CommitPlasticRetractMinimumTravelNoCrossingHandler :
    IRequestHandler<RequestCommitPlasticRetractMinimumTravelNoCrossing, BaseResponse>
{
    protected virtual PlasticService _plasticService { get; }
    
    /// <summary>
    /// Assigns nothing, so derived types constructed this way need their own override of
    /// _plasticService, or the call in Handle throws and is reported as a failure.
    /// </summary>
    protected CommitPlasticRetractMinimumTravelNoCrossingHandler()
    {
    }
    
    public CommitPlasticRetractMinimumTravelNoCrossingHandler(PlasticService plasticService)
    {
        _plasticService = plasticService;
    }

    public async Task<BaseResponse> Handle(
        RequestCommitPlasticRetractMinimumTravelNoCrossing request,
        CancellationToken cancellationToken)
    {
        try
        {
            await _plasticService.CommitRetractMinimumTravelNoCrossingAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
    
    
    /// <summary>
    /// String copy of the property's name; keep it identical to the identifier when renaming.
    /// </summary>
    public static class PrivateNames
    {
        public static string _plasticService => "_plasticService";
    }
}

/*
 * Handles RequestCommitPlasticSpoolWeight by passing the request's Id to
 * PlasticService.CommitSpoolWeightAsync. It returns a successful BaseResponse when the call
 * completes, or a failed one carrying the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.CommitPlasticHandlers;

public class CommitPlasticSpoolWeightHandler :
    IRequestHandler<RequestCommitPlasticSpoolWeight, BaseResponse>
{
    protected virtual PlasticService _plasticService { get; }
    
    /// <summary>
    /// Leaves the service property null; a derived type using it must override _plasticService for
    /// Handle to work.
    /// </summary>
    protected CommitPlasticSpoolWeightHandler()
    {
    }
    
    public CommitPlasticSpoolWeightHandler(PlasticService plasticService)
    {
        _plasticService = plasticService;
    }

    /// <summary>
    /// Every exception from the service is absorbed here and turned into a failed response instead
    /// of propagating.
    /// </summary>
    public async Task<BaseResponse> Handle(
        RequestCommitPlasticSpoolWeight request,
        CancellationToken cancellationToken)
    {
        try
        {
            await _plasticService.CommitSpoolWeightAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
    
    
    public static class PrivateNames
    {
        public static string _plasticService => "_plasticService";
    }
}

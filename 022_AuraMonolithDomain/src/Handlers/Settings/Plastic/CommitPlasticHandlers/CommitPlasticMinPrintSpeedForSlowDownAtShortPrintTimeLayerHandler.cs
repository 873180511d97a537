/*
 * MediatR handler that commits the minimum print speed used when slowing down on short layers. It
 * forwards the request's Id to the matching PlasticService method and converts the outcome into a
 * BaseResponse, with the exception message on failure.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.CommitPlasticHandlers;

public class CommitPlasticMinPrintSpeedForSlowDownAtShortPrintTimeLayerHandler :
    IRequestHandler<RequestCommitPlasticMinPrintSpeedForSlowDownAtShortPrintTimeLayer, BaseResponse>
{
    protected virtual PlasticService _plasticService { get; }
    
    /// <summary>
    /// Does not assign the service, so a derived type built this way has to override
    /// _plasticService.
    /// </summary>
    protected CommitPlasticMinPrintSpeedForSlowDownAtShortPrintTimeLayerHandler()
    {
    }
    
    public CommitPlasticMinPrintSpeedForSlowDownAtShortPrintTimeLayerHandler(PlasticService plasticService)
    {
        _plasticService = plasticService;
    }

    public async Task<BaseResponse> Handle(
        RequestCommitPlasticMinPrintSpeedForSlowDownAtShortPrintTimeLayer request,
        CancellationToken cancellationToken)
    {
        // Both a synchronous throw and a faulted task from the service land in this catch and
        // become an unsuccessful response.
        try
        {
            await _plasticService.CommitMinPrintSpeedForSlowDownAtShortPrintTimeLayerAsync(request.Id);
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

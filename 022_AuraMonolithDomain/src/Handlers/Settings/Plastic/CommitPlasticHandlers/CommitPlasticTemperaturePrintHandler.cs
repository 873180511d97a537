/*
 * Handles RequestCommitPlasticTemperaturePrint by forwarding the request's Id to
 * PlasticService.CommitTemperaturePrintAsync. The result is a BaseResponse carrying success, or
 * the exception message on failure.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.CommitPlasticHandlers;

public class CommitPlasticTemperaturePrintHandler :
    IRequestHandler<RequestCommitPlasticTemperaturePrint, BaseResponse>
{
    protected virtual PlasticService _plasticService { get; }
    
    /// <summary>
    /// Does not assign the service; a subclass must override _plasticService before Handle can call
    /// it.
    /// </summary>
    protected CommitPlasticTemperaturePrintHandler()
    {
    }
    
    public CommitPlasticTemperaturePrintHandler(PlasticService plasticService)
    {
        _plasticService = plasticService;
    }

    /// <summary>
    /// Awaiting inside the try means both synchronous and asynchronous failures of the commit end
    /// in the catch.
    /// </summary>
    public async Task<BaseResponse> Handle(
        RequestCommitPlasticTemperaturePrint request,
        CancellationToken cancellationToken)
    {
        try
        {
            await _plasticService.CommitTemperaturePrintAsync(request.Id);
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

/*
 * Handles RequestCommitPlasticZhopP by passing the request's Id to
 * PlasticService.CommitZhopPAsync. It returns success when the call completes, or a failed
 * BaseResponse carrying the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.CommitPlasticHandlers;

public class CommitPlasticZhopPHandler :
    IRequestHandler<RequestCommitPlasticZhopP, BaseResponse>
{
    protected virtual PlasticService _plasticService { get; }
    
    /// <summary>
    /// Leaves _plasticService null; only a subclass that overrides the property can use this
    /// constructor with Handle.
    /// </summary>
    protected CommitPlasticZhopPHandler()
    {
    }
    
    public CommitPlasticZhopPHandler(PlasticService plasticService)
    {
        _plasticService = plasticService;
    }

    /// <summary>
    /// Success means only that CommitZhopPAsync finished without throwing; no value is returned
    /// from the service.
    /// </summary>
    public async Task<BaseResponse> Handle(
        RequestCommitPlasticZhopP request,
        CancellationToken cancellationToken)
    {
        try
        {
            await _plasticService.CommitZhopPAsync(request.Id);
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

/*
 * Handles RequestCommitPlasticRegularFanSpeed by passing the request's Id to
 * PlasticService.CommitRegularFanSpeedAsync. Any exception is turned into an unsuccessful
 * BaseResponse carrying its message, so nothing is thrown back through the mediator.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.CommitPlasticHandlers;

public class CommitPlasticRegularFanSpeedHandler :
    IRequestHandler<RequestCommitPlasticRegularFanSpeed, BaseResponse>
{
    protected virtual PlasticService _plasticService { get; }
    
    /// <summary>
    /// Leaves _plasticService null; a subclass must override the virtual property before Handle can
    /// reach the service.
    /// </summary>
    protected CommitPlasticRegularFanSpeedHandler()
    {
    }
    
    public CommitPlasticRegularFanSpeedHandler(PlasticService plasticService)
    {
        _plasticService = plasticService;
    }

    /// <summary>
    /// Success is reported only after the awaited commit call returns without error.
    /// </summary>
    public async Task<BaseResponse> Handle(
        RequestCommitPlasticRegularFanSpeed request,
        CancellationToken cancellationToken)
    {
        try
        {
            await _plasticService.CommitRegularFanSpeedAsync(request.Id);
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

/*
 * Handles RequestFixChangesExtruderP by calling ExtruderPService.ApplyHardAsync with the request's
 * Id and wrapping the outcome in a BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderP;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderP;

public class FixChangesExtruderPHandler : IRequestHandler<RequestFixChangesExtruderP, BaseResponse>
{
    protected virtual ExtruderPService _extruderPService { get; }
    
    /// <summary>
    /// Leaves the service property null unless a subclass overrides it; Handle would then fail with
    /// a caught exception.
    /// </summary>
    protected FixChangesExtruderPHandler()
    {
    }

    public FixChangesExtruderPHandler(ExtruderPService extruderPService)
    {
        _extruderPService = extruderPService;
    }

    /// <summary>
    /// Success is reported only after ApplyHardAsync completes; a throw at any point yields
    /// BaseResponse(false, message) instead of propagating to the mediator caller.
    /// </summary>
    public async Task<BaseResponse> Handle(
        RequestFixChangesExtruderP request,
        CancellationToken cancellationToken)
    {
        try
        {
            await _extruderPService.ApplyHardAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
    
    
    public static class PrivateNames
    {
        public static string _extruderPService => "_extruderPService";
    }
}

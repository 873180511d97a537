/*
 * MediatR handler for RequestCreateExtruderPInner. It reads ParentId from the request's Outer part
 * and passes it to ExtruderPService.CreateAsync. The outcome comes back as a BaseResponse: success
 * when the call completes, or failure carrying the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderP;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderP;

public class CreateExtruderPHandler : IRequestHandler<RequestCreateExtruderPInner, BaseResponse>
{
    protected virtual ExtruderPService _extruderPService { get; }
    
    /// <summary>
    /// Leaves _extruderPService unset, so a subclass built through this constructor must override
    /// the property, or the call in Handle throws and is reported as a failed response.
    /// </summary>
    protected CreateExtruderPHandler()
    {
    }
    
    public CreateExtruderPHandler(ExtruderPService extruderPService)
    {
        _extruderPService = extruderPService;
    }

    public async Task<BaseResponse> Handle(
        RequestCreateExtruderPInner request,
        CancellationToken cancellationToken)
    {
        try
        {
            await _extruderPService.CreateAsync(request.Outer.ParentId);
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

/*
 * Handles RequestDeleteExtruderP through MediatR by passing the request's Id to
 * ExtruderPService.DeleteAsync. Any exception thrown while deleting is caught and returned as an
 * unsuccessful BaseResponse with its message, so the caller never receives a thrown error.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderP;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderP;

public class DeleteExtruderPHandler : IRequestHandler<RequestDeleteExtruderP, BaseResponse>
{
    protected virtual ExtruderPService _extruderPService { get; }
    
    protected DeleteExtruderPHandler()
    {
    }
    
    public DeleteExtruderPHandler(ExtruderPService extruderPService)
    {
        _extruderPService = extruderPService;
    }

    public async Task<BaseResponse> Handle(
        RequestDeleteExtruderP request,
        CancellationToken cancellationToken)
    {
        try
        {
            await _extruderPService.DeleteAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
    
    
    /// <summary>
    /// Returns the protected property's name as a fixed string, which must be kept equal to the
    /// identifier if the property is renamed.
    /// </summary>
    public static class PrivateNames
    {
        public static string _extruderPService => "_extruderPService";
    }
}

using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderP.RequestsUpdateExtruderP;
using MediatR;
using Aura.Monolith.Domain.Services.SettingServices;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderP.UpdateExtruderPHandlers;

/// <summary>
/// Forwards request.Id and request.Value to ExtruderPService.UpdateHasFanAsync for one ExtruderP
/// entry. It answers with BaseResponse(true) after the awaited call, or BaseResponse(false,
/// message) when any exception escapes it.
/// </summary>
public class UpdateExtruderPHasFanHandler : IRequestHandler<RequestUpdateExtruderPHasFan, BaseResponse>
{
    protected virtual ExtruderPService _extruderPService { get; }
    protected UpdateExtruderPHasFanHandler() { }
    public UpdateExtruderPHasFanHandler(ExtruderPService extruderPService) => _extruderPService = extruderPService;

    public async Task<BaseResponse> Handle(RequestUpdateExtruderPHasFan request, CancellationToken cancellationToken)
    {
        try
        {
            // The handler does no validation of its own. The service receives exactly the Id and
            // Value that came in the request.
            await _extruderPService.UpdateHasFanAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch(Exception ex)
        {
            return new(false,ex.Message);
        }
    }
    public static class PrivateNames
    {
        public static string _extruderPService => nameof(_extruderPService);
    }
}

/*
 * Calls ExtruderPService.ResetHardAsync for the ExtruderP entry identified by request.Id. The
 * handler returns BaseResponse(true) when the awaited call completes, and a failed response
 * carrying the exception message if it throws.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderP;
using MediatR;
using Aura.Monolith.Domain.Services.SettingServices;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderP;

public class ResetChangesExtruderPHandler : IRequestHandler<RequestResetChangesExtruderP, BaseResponse>
{
    protected virtual ExtruderPService _extruderPService { get; }
    protected ResetChangesExtruderPHandler() { }
    public ResetChangesExtruderPHandler(ExtruderPService extruderPService) => _extruderPService = extruderPService;

    public async Task<BaseResponse> Handle(RequestResetChangesExtruderP request, CancellationToken cancellationToken)
    {
        try
        {
            // The handler passes the Id unchanged. What a hard reset restores is decided entirely
            // inside the service.
            await _extruderPService.ResetHardAsync(request.Id);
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

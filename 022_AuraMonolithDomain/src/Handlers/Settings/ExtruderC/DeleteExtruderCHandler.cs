/*
 * Handles the MediatR request that deletes an ExtruderC entry. It passes the request Id to
 * ExtruderCService.DeleteAsync and answers with BaseResponse(true) once the awaited call finishes.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC;
using MediatR;
using Aura.Monolith.Domain.Services.SettingServices;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC;

public class DeleteExtruderCHandler : IRequestHandler<RequestDeleteExtruderC, BaseResponse>
{
    protected virtual ExtruderCService _extruderCService { get; }
    protected DeleteExtruderCHandler() { }
    public DeleteExtruderCHandler(ExtruderCService extruderCService) => _extruderCService = extruderCService;

    public async Task<BaseResponse> Handle(RequestDeleteExtruderC request, CancellationToken cancellationToken)
    {
        try
        {
            await _extruderCService.DeleteAsync(request.Id);
            return new BaseResponse(true);
        }
        catch(Exception ex)
        {
            // Every exception from the service, of any type, becomes a failed response that
            // carries only its message, so callers never see it thrown.
            return new(false,ex.Message);
        }
    }
    public static class PrivateNames
    {
        public static string _extruderCService => nameof(_extruderCService);
    }
}

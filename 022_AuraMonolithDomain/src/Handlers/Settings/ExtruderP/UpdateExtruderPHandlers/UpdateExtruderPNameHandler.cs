using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderP.RequestsUpdateExtruderP;
using MediatR;
using Aura.Monolith.Domain.Services.SettingServices;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderP.UpdateExtruderPHandlers;

/// <summary>
/// Forwards request.Id and the new request.Value to ExtruderPService.UpdateNameAsync for one
/// ExtruderP entry. It wraps the result as BaseResponse(true) on completion, or as a failed
/// response with the exception message.
/// </summary>
public class UpdateExtruderPNameHandler : IRequestHandler<RequestUpdateExtruderPName, BaseResponse>
{
    protected virtual ExtruderPService _extruderPService { get; }
    protected UpdateExtruderPNameHandler() { }
    public UpdateExtruderPNameHandler(ExtruderPService extruderPService) => _extruderPService = extruderPService;

    public async Task<BaseResponse> Handle(RequestUpdateExtruderPName request, CancellationToken cancellationToken)
    {
        try
        {
            // A null or empty Value is passed through as is; whether it is accepted depends on
            // UpdateNameAsync.
            await _extruderPService.UpdateNameAsync(request.Id, request.Value);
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

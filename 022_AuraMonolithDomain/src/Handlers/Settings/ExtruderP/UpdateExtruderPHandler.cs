/*
 * Applies a whole-record ExtruderP update. ExtruderPMapper converts the object carried in
 * request.ExtruderP into the argument that ExtruderPService.UpdateAsync accepts, and the service
 * is then awaited. The handler returns BaseResponse(true) on completion, or a failed response with
 * the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderP;
using MediatR;
using Aura.Monolith.Domain.Services.SettingServices;
using Aura.Monolith.Domain.Mappers;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderP;

public class UpdateExtruderPHandler :
    IRequestHandler<RequestUpdateExtruderP, BaseResponse>
{
    protected virtual ExtruderPService _extruderPService { get; }
    /// <summary>
    /// The mapper is used only in the inbound direction here, turning the request payload into the
    /// service's input type.
    /// </summary>
    protected virtual ExtruderPMapper _extruderPMapper { get; }
    protected UpdateExtruderPHandler() { }

    public UpdateExtruderPHandler(ExtruderPService extruderPService, ExtruderPMapper extruderPMapper)
    {
        _extruderPService = extruderPService;
        _extruderPMapper = extruderPMapper;
    }    

    public async Task<BaseResponse> Handle(RequestUpdateExtruderP request, CancellationToken cancellationToken)
    {
        try
        {
            // Mapping runs before the service call and inside the try. A mapper exception is
            // therefore reported as a failed response, and UpdateAsync is never reached.
            await _extruderPService.UpdateAsync(_extruderPMapper.Map(request.ExtruderP));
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
        public static string _extruderPMapper => nameof(_extruderPMapper);
    }
}

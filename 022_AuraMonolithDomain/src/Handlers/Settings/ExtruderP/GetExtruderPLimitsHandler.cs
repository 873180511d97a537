/*
 * Answers RequestGetExtruderPLimits with the ExtruderPLimits produced by ExtruderPService, wrapped
 * in a typed BaseResponse whose success flag tells the caller whether the payload is usable.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.Limits;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderP;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderP;

public class GetExtruderPLimitsHandler : IRequestHandler<RequestGetExtruderPLimits, BaseResponse<ExtruderPLimits>>
{
    protected virtual ExtruderPService _extruderPService { get; }
    
    protected GetExtruderPLimitsHandler()
    {
    }
    
    public GetExtruderPLimitsHandler(ExtruderPService extruderPService)
    {
        _extruderPService = extruderPService;
    }

    public async Task<BaseResponse<ExtruderPLimits>> Handle(
        RequestGetExtruderPLimits request,
        CancellationToken cancellationToken)
    {
        try
        {
            // GetExtruderPLimits is synchronous, so Task.Run moves it onto the thread pool. If the
            // token is already cancelled, the task never starts and the await throws, which the
            // catch below turns into a failed response.
            var response = await Task.Run(() => _extruderPService.GetExtruderPLimits(), cancellationToken);
            return new BaseResponse<ExtruderPLimits>(true, response);
        }
        catch (Exception exception)
        {
            // On failure the payload is null and only the exception message is returned.
            return new BaseResponse<ExtruderPLimits>(false, null, exception.Message);
        }
    }
    
    
    public static class PrivateNames
    {
        public static string _extruderPService => "_extruderPService";
    }
}

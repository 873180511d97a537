/*
 * Returns the plastic limits from PlasticService wrapped in a success response, or a failure
 * carrying the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.Limits;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic;

public class GetPlasticLimitsHandler : IRequestHandler<RequestGetPlasticLimits, BaseResponse<PlasticLimits>>
{
    /// <summary>
    /// For Moq framework only!
    /// </summary>
    protected GetPlasticLimitsHandler() { }
    
    public GetPlasticLimitsHandler(
        PlasticService plasticService)
    {
        _plasticService = plasticService;
    }
    
    public async Task<BaseResponse<PlasticLimits>> Handle(RequestGetPlasticLimits request,
        CancellationToken cancellationToken)
    {
        try
        {
            // GetPlasticLimits is synchronous, so Task.Run moves it onto the thread pool. The
            // token can only stop the task from starting: if it is already cancelled, the await
            // throws, and the catch reports that as a failure.
            var limits = await Task.Run(() => _plasticService.GetPlasticLimits(), cancellationToken);
            return new BaseResponse<PlasticLimits>(true, limits);
        }
        catch (Exception e)
        {
            return new BaseResponse<PlasticLimits>(false, errorMessage: e.Message);
        }
    }
    
    public static class PrivateNames
    {
        public static string _plasticService => "_plasticService";
    }
   
    protected virtual PlasticService _plasticService { get; }
}

/*
 * Deletes a plastic by id through PlasticService and reports the outcome as a BaseResponse without
 * data. Any exception from the service becomes a failure carrying its message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic;

public class DeletePlasticHandler  : IRequestHandler<RequestDeletePlastic, BaseResponse>
{
    /// <summary>
    /// For Moq framework only!
    /// </summary>
    protected DeletePlasticHandler() { }
    
    public DeletePlasticHandler(
        PlasticService plasticService)
    {
        _plasticService = plasticService;
    }
    public async Task<BaseResponse> Handle(RequestDeletePlastic request, CancellationToken cancellationToken)
    {
        try
        {
            // request.Id is forwarded as is. How an unknown id is treated is left to the service,
            // and any throw lands in the catch below.
            await _plasticService.DeleteAsync(request.Id);
            
            return new BaseResponse(true);
        }
        catch (Exception e)
        {
            return new BaseResponse(false, e.Message);
        }
    }
    
    public static class PrivateNames
    {
        public static string _plasticService => "_plasticService";
    }
    
    protected virtual PlasticService _plasticService { get; }
}

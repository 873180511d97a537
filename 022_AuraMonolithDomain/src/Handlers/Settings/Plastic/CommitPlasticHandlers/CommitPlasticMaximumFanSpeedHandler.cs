/*
 * Handles RequestCommitPlasticMaximumFanSpeed by passing the request's Id to
 * PlasticService.CommitMaximumFanSpeedAsync. It returns a successful BaseResponse once that call
 * completes, or a failed one holding the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.CommitPlasticHandlers;

public class CommitPlasticMaximumFanSpeedHandler :
    IRequestHandler<RequestCommitPlasticMaximumFanSpeed, BaseResponse>
{
    protected virtual PlasticService _plasticService { get; }
    
    /// <summary>
    /// Leaves _plasticService null, so a subclass using this constructor must override the property
    /// for Handle to succeed.
    /// </summary>
    protected CommitPlasticMaximumFanSpeedHandler()
    {
    }
    
    public CommitPlasticMaximumFanSpeedHandler(PlasticService plasticService)
    {
        _plasticService = plasticService;
    }

    public async Task<BaseResponse> Handle(
        RequestCommitPlasticMaximumFanSpeed request,
        CancellationToken cancellationToken)
    {
        try
        {
            await _plasticService.CommitMaximumFanSpeedAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
    
    
    public static class PrivateNames
    {
        /// <summary>
        /// Must match the property identifier exactly; renaming one without the other puts them out
        /// of step.
        /// </summary>
        public static string _plasticService => "_plasticService";
    }
}

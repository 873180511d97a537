/*
 * Handles RequestCommitPlasticName by passing the request's Id to PlasticService.CommitNameAsync.
 * Completion is reported as a successful BaseResponse, and any exception as a failed one with its
 * message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.CommitPlasticHandlers;

public class CommitPlasticNameHandler :
    IRequestHandler<RequestCommitPlasticName, BaseResponse>
{
    protected virtual PlasticService _plasticService { get; }
    
    /// <summary>
    /// Leaves the service property unassigned; only a subclass that overrides _plasticService can
    /// use this constructor safely with Handle.
    /// </summary>
    protected CommitPlasticNameHandler()
    {
    }
    
    public CommitPlasticNameHandler(PlasticService plasticService)
    {
        _plasticService = plasticService;
    }

    public async Task<BaseResponse> Handle(
        RequestCommitPlasticName request,
        CancellationToken cancellationToken)
    {
        try
        {
            await _plasticService.CommitNameAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
    
    
    /// <summary>
    /// Exposes the protected property's name as a string that must track the identifier.
    /// </summary>
    public static class PrivateNames
    {
        public static string _plasticService => "_plasticService";
    }
}

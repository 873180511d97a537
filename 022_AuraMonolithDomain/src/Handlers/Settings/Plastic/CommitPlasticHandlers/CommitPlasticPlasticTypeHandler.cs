/*
 * Handles RequestCommitPlasticPlasticType by forwarding the request's Id to
 * PlasticService.CommitPlasticTypeAsync. The result is a BaseResponse that is successful when the
 * call completes and failed, with the exception text, when it throws.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.CommitPlasticHandlers;

public class CommitPlasticPlasticTypeHandler :
    IRequestHandler<RequestCommitPlasticPlasticType, BaseResponse>
{
    protected virtual PlasticService _plasticService { get; }
    
    /// <summary>
    /// The service property stays null here, so a subclass built through this path must override
    /// it.
    /// </summary>
    protected CommitPlasticPlasticTypeHandler()
    {
    }
    
    public CommitPlasticPlasticTypeHandler(PlasticService plasticService)
    {
        _plasticService = plasticService;
    }

    /// <summary>
    /// No value is read back from the service; success only means CommitPlasticTypeAsync finished
    /// without throwing.
    /// </summary>
    public async Task<BaseResponse> Handle(
        RequestCommitPlasticPlasticType request,
        CancellationToken cancellationToken)
    {
        try
        {
            await _plasticService.CommitPlasticTypeAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
    
    
    public static class PrivateNames
    {
        public static string _plasticService => "_plasticService";
    }
}

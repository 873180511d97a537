/*
 * Handles RequestCommitPlasticRetractionSpeed by forwarding the request's Id to
 * PlasticService.CommitRetractionSpeedAsync. The outcome comes back as a BaseResponse: success
 * when the call completes, failure with the exception message when it throws.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.CommitPlasticHandlers;

public class CommitPlasticRetractionSpeedHandler :
    IRequestHandler<RequestCommitPlasticRetractionSpeed, BaseResponse>
{
    protected virtual PlasticService _plasticService { get; }
    
    /// <summary>
    /// Does not set the service, so only a subclass overriding _plasticService can rely on this
    /// constructor.
    /// </summary>
    protected CommitPlasticRetractionSpeedHandler()
    {
    }
    
    public CommitPlasticRetractionSpeedHandler(PlasticService plasticService)
    {
        _plasticService = plasticService;
    }

    /// <summary>
    /// No result is read from the service; the response reports only whether the commit finished
    /// without an exception.
    /// </summary>
    public async Task<BaseResponse> Handle(
        RequestCommitPlasticRetractionSpeed request,
        CancellationToken cancellationToken)
    {
        try
        {
            await _plasticService.CommitRetractionSpeedAsync(request.Id);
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

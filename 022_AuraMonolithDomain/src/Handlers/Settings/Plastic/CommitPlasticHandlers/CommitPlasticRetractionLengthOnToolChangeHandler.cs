/*
 * Handles RequestCommitPlasticRetractionLengthOnToolChange by forwarding the request's Id to
 * PlasticService.CommitRetractionLengthOnToolChangeAsync. It returns a BaseResponse that holds
 * either success or the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.CommitPlasticHandlers;

public class CommitPlasticRetractionLengthOnToolChangeHandler :
    IRequestHandler<RequestCommitPlasticRetractionLengthOnToolChange, BaseResponse>
{
    protected virtual PlasticService _plasticService { get; }
    
    /// <summary>
    /// The service property is not assigned here; a subclass must override _plasticService, or
    /// Handle ends in a caught exception and a failed response.
    /// </summary>
    protected CommitPlasticRetractionLengthOnToolChangeHandler()
    {
    }
    
    public CommitPlasticRetractionLengthOnToolChangeHandler(PlasticService plasticService)
    {
        _plasticService = plasticService;
    }

    /// <summary>
    /// Awaiting the service call inside the try ensures asynchronous failures are also caught and
    /// converted.
    /// </summary>
    public async Task<BaseResponse> Handle(
        RequestCommitPlasticRetractionLengthOnToolChange request,
        CancellationToken cancellationToken)
    {
        try
        {
            await _plasticService.CommitRetractionLengthOnToolChangeAsync(request.Id);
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

/*
 * Handles RequestCommitPlasticRetractionLengthOnTravel by passing the request's Id to
 * PlasticService.CommitRetractionLengthOnTravelAsync. The result is wrapped in a BaseResponse,
 * which is successful on completion and failed with the exception message otherwise.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.CommitPlasticHandlers;

public class CommitPlasticRetractionLengthOnTravelHandler :
    IRequestHandler<RequestCommitPlasticRetractionLengthOnTravel, BaseResponse>
{
    protected virtual PlasticService _plasticService { get; }
    
    /// <summary>
    /// Leaves _plasticService null unless a subclass overrides the virtual property.
    /// </summary>
    protected CommitPlasticRetractionLengthOnTravelHandler()
    {
    }
    
    public CommitPlasticRetractionLengthOnTravelHandler(PlasticService plasticService)
    {
        _plasticService = plasticService;
    }

    /// <summary>
    /// Only the request's Id is used; any error from the service becomes a failed response rather
    /// than a thrown exception.
    /// </summary>
    public async Task<BaseResponse> Handle(
        RequestCommitPlasticRetractionLengthOnTravel request,
        CancellationToken cancellationToken)
    {
        try
        {
            await _plasticService.CommitRetractionLengthOnTravelAsync(request.Id);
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

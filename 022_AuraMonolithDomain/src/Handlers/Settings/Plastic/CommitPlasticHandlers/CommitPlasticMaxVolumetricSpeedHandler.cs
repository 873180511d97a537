/*
 * Handles RequestCommitPlasticMaxVolumetricSpeed by passing its Id to
 * PlasticService.CommitMaxVolumetricSpeedAsync and reporting the outcome as a BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.CommitPlasticHandlers;

public class CommitPlasticMaxVolumetricSpeedHandler : IRequestHandler<RequestCommitPlasticMaxVolumetricSpeed, BaseResponse>
{
    /// <summary>
    /// Set only by the constructor; unlike the neighbouring commit handlers, this one has no
    /// protected parameterless constructor or overridable service property.
    /// </summary>
    private readonly PlasticService _plasticService;

    public CommitPlasticMaxVolumetricSpeedHandler(PlasticService plasticService)
    {
        _plasticService = plasticService;
    }

    public async Task<BaseResponse> Handle(RequestCommitPlasticMaxVolumetricSpeed request, CancellationToken cancellationToken)
    {
        // Exceptions are caught and returned as BaseResponse(false, message), so the mediator
        // caller gets a result rather than an exception.
        try
        {
            await _plasticService.CommitMaxVolumetricSpeedAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}

using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.CommitPlasticHandlers;

/// <summary>
/// Commits the pending change of the EnablePrintCooling setting of the Plastic with the request's Id, through the service.
/// </summary>
public class CommitPlasticEnablePrintCoolingHandler : IRequestHandler<RequestCommitPlasticEnablePrintCooling, BaseResponse>
{
    private readonly PlasticService _plasticService;

    public CommitPlasticEnablePrintCoolingHandler(PlasticService plasticService)
    {
        _plasticService = plasticService;
    }

    public async Task<BaseResponse> Handle(RequestCommitPlasticEnablePrintCooling request, CancellationToken cancellationToken)
    {
        try
        {
            await _plasticService.CommitEnablePrintCoolingAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}

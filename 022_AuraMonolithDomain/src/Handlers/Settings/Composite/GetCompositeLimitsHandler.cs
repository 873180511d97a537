/*
 * Fetches the composite limits from CompositeService and wraps them in a BaseResponse. An
 * exception produces a failure carrying its message and null data.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.Limits;
using Aura.Monolith.API.Contract.Requests.Settings.Composite;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Composite;

public class GetCompositeLimitsHandler : IRequestHandler<RequestGetCompositeLimits, BaseResponse<CompositeLimits>>
{
    protected virtual CompositeService _compositeService { get; }

    protected GetCompositeLimitsHandler()
    {
    }

    public GetCompositeLimitsHandler(
        CompositeService compositeService
    )
    {
        _compositeService = compositeService;
    }

    public async Task<BaseResponse<CompositeLimits>> Handle(RequestGetCompositeLimits request,
        CancellationToken cancellationToken)
    {
        try
        {
            // GetCompositeLimits is synchronous, so it runs on a thread-pool thread. The token
            // only stops it from starting when cancellation was already requested; it does not
            // interrupt it once running.
            var limits = await Task.Run(() => _compositeService.GetCompositeLimits(), cancellationToken);
            return new BaseResponse<CompositeLimits>(true, limits);
        }
        catch (Exception exception)
        {
            return new BaseResponse<CompositeLimits>(false, null, exception.Message);
        }
    }

    public static class PrivateNames
    {
        public static string _compositeService => "_compositeService";
    }
}

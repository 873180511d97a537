/*
 * Calls CompositeService.ApplyHardAsync for the composite with the request's id. It reports
 * success, or failure with the exception's message when that call throws.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Composite;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Composite;

public class FixChangesCompositeHandler : IRequestHandler<RequestFixChangesComposite, BaseResponse>
{
    protected virtual CompositeService _compositeService { get; }

    /// <summary>
    /// Used by subclasses; unless the virtual property is overridden, the service is null and
    /// Handle returns the caught failure.
    /// </summary>
    protected FixChangesCompositeHandler()
    {
    }

    public FixChangesCompositeHandler(
        CompositeService compositeService
    )
    {
        _compositeService = compositeService;
    }

    public async Task<BaseResponse> Handle(RequestFixChangesComposite request,
        CancellationToken cancellationToken)
    {
        try
        {
            // The cancellation token is not passed to ApplyHardAsync.
            await _compositeService.ApplyHardAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }

    public static class PrivateNames
    {
        public static string _compositeService => "_compositeService";
    }
}

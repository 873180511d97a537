/*
 * Commits the regular fan speed part of a composite setting by passing the request's Id to the
 * composite service. A completed call becomes a successful BaseResponse, and any exception becomes
 * a failed response with its message.
 */
using MediatR;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsCommitComposite;
using Aura.Monolith.Domain.Services.SettingServices;
using Aura.Monolith.Domain.Handlers.Settings.Composite;

namespace Aura.Monolith.Domain.Handlers.Settings.Composite.CommitCompositeHandlers;

public class CommitCompositeRegularFanSpeedHandler
    : IRequestHandler<RequestCommitCompositeRegularFanSpeed, BaseResponse>
{
    public static class PrivateNames
    {
        public static string _compositeService => nameof(_compositeService);
    }

    /// <summary>
    /// Typed as the concrete CompositeService rather than an interface; virtual so a derived class
    /// can supply it.
    /// </summary>
    protected virtual CompositeService _compositeService { get; }
    /// <summary>
    /// Leaves the service unset and can only be called by derived classes.
    /// </summary>
    protected CommitCompositeRegularFanSpeedHandler() { }

    public CommitCompositeRegularFanSpeedHandler(CompositeService compositeService)
    {
        _compositeService = compositeService;
    }

    public async Task<BaseResponse> Handle(RequestCommitCompositeRegularFanSpeed request, CancellationToken cancellationToken)
    {
        try
        {
            await _compositeService.CommitRegularFanSpeedAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception ex)
        {
            // The exception is not rethrown, so callers see failure only through the response.
            return new BaseResponse(false, ex.Message);
        }
    }
}
